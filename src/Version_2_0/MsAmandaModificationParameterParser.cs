/*
 * Classifies parameter names by pattern. An optional N or C after Dyn or Stat marks a terminal
 * modification, another match is an amino-acid modification, and anything else is unrecognised.
 */
using System.Text.RegularExpressions;

namespace ProteomeDiscovererPepXml.Version_2_0
{
    public class MsAmandaModificationParameterParser : XmlBasedModificationParameterParser
    {
        private static readonly Regex modificationNameFormat =
            new Regex(@"^(?:Dyn|Stat)(?<terminus>[NC])?Mod(?:Peptide|Protein)?(?:_?[0-9]*)?$",
                RegexOptions.Compiled);

        protected override ModificationParameterType GetModificationParameterTypeByEngine(string parameterName)
        {
            var match = modificationNameFormat.Match(parameterName);
            if (!match.Success)
            {
                return ModificationParameterType.Unrecognised;
            }

            // For example, "DynNModPeptide_1" gives Terminal because the terminus group captured
            // N, while "StatMod2" gives AminoAcid.
            return match.Groups["terminus"].Success
                ? ModificationParameterType.Terminal
                : ModificationParameterType.AminoAcid;
        }
    }
}
