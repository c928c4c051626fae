/*
 * Classifies and parses search parameters for the Byonic engine. One named parameter is treated as
 * a complete summary, and every other name is classified by a shared SequestHt parser instance.
 * The summary text is split into entries. Each entry is matched against one pattern, and it
 * becomes either a terminal or an amino-acid definition depending on which group matched. Entries
 * that do not match are skipped without error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MsmsImportExport;

namespace ProteomeDiscovererPepXml.Version_2_0
{
    public class ByonicModificationParameterParser : XmlBasedModificationParameterParser
    {
        private const string modificationsSummaryParameterName = "ModificationsText";

        private static readonly SequestHtModificationParameterParser fallbackParser =
            new SequestHtModificationParameterParser();

        /// <summary>
        /// Matches entries such as "Oxidation / +15.995 @ M, W" for residues, or "Acetyl / +42.011
        /// @ Protein NTerm" for a terminus. The delta must carry an explicit sign.
        /// </summary>
        private static readonly Regex singleModificationSummaryFormat = new Regex(
            @"^(?<description>[^/]+) / (?<deltamass>[\+\-][0-9\.]+)" +
            @" @ (?:(?:Protein |Any )?(?<terminus>[NC])Term|(?<aminoacids>[A-Z](?:, [A-Z])*))$",
            RegexOptions.Compiled);

        protected override ModificationParameterType GetModificationParameterTypeByEngine(string parameterName)
        {
            if (parameterName == modificationsSummaryParameterName)
            {
                return ModificationParameterType.CompleteSummary;
            }
            return fallbackParser.GetModificationParameterType(parameterName);
        }

        public override void ParseModificationsSummaryParameter(
            string parameterValue,
            IList<AminoAcidModificationDefinition> aminoAcidModifications,
            IList<TerminalModificationDefinition> terminalModifications)
        {
            // Entries are split on ';'. Those starting with '%' are skipped, and text from '|'
            // onward is cut off; an entry without '|' is kept whole.
            var modLines = parameterValue
                .Split(new [] {';'})
                .Where(x => !string.IsNullOrEmpty(x))
                .Select(x => x.Trim())
                .Where(x => x.FirstOrDefault() != '%')
                .Select(x => x.Split('|')[0].Trim())
                .ToList();
            var modRegexMatches = modLines
                .Select(x => singleModificationSummaryFormat.Match(x))
                .Where(x => x.Success);
            // An entry matches either the terminus group or the amino-acid group, never both, so
            // an empty terminus value means a residue list.
            foreach (var match in modRegexMatches.ToList())
            {
                var terminus = match.Groups["terminus"].Value;
                var description = match.Groups["description"].Value;
                var deltaMassString = match.Groups["deltamass"].Value;
                var deltaMass = ProteomeDiscovererParsing.ParseDouble(deltaMassString);

                if (!string.IsNullOrEmpty(terminus))
                {
                    // Any terminus other than C is taken as N, which the pattern limits to the two
                    // letters.
                    var byonicTerminus = terminus == "C"
                        ? AminoAcidMass.Terminus.CTerm
                        : AminoAcidMass.Terminus.NTerm;
                    terminalModifications.Add(new TerminalModificationDefinition(
                        byonicTerminus, description, deltaMass));
                }
                else
                {
                    // The residue list "M, W" becomes the array ["M", "W"], with spaces trimmed
                    // after the split.
                    var aminoAcids = match.Groups["aminoacids"].Value
                        .Split(new[] { ',' })
                        .Select(x => x.Trim()).ToArray();
                    aminoAcidModifications.Add(new AminoAcidModificationDefinition(
                        aminoAcids, description, deltaMass
                        ));
                }
            }
        }
    }
}
