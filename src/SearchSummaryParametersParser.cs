/*
 * Builds the list of modification definitions from a search summary's parameter dictionary,
 * relying on an injected parser for the engine-specific parts. Each parameter name is classified,
 * and unrecognised ones are dropped. The first non-empty complete-summary parameter is parsed
 * first. Only when that yields no definitions are the individual terminal and amino-acid
 * parameters parsed one by one. All definitions are then converted lazily into PepXmlModification
 * values, with residue or terminus masses added, and amino-acid entries come before terminal ones
 * in the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class SearchSummaryParametersParser : IExtractModificationsFromSearchSummaryParameters
    {
        private readonly IParseIndividualModificationParameters parameterParser;

        public SearchSummaryParametersParser([NotNull] IParseIndividualModificationParameters parameterParser)
        {
            this.parameterParser = parameterParser;
        }

        public IEnumerable<PepXmlModification> Parse(IDictionary<string,string> allParameters)
        {
            var typedParameters = new List<Tuple<ModificationParameterType, string>>();
            foreach (var param in allParameters)
            {
                // Classification depends only on the parameter name; the value is kept beside its
                // type for later parsing.
                var paramType = parameterParser.GetModificationParameterType(param.Key);
                var paramValue = param.Value;
                typedParameters.Add(new Tuple<ModificationParameterType, string>(paramType, paramValue));
            }
            typedParameters.RemoveAll(x => x.Item1 == ModificationParameterType.Unrecognised);

            var terminalDefs = new List<TerminalModificationDefinition>();
            var aminoAcidDefs = new List<AminoAcidModificationDefinition>();

            // "First" follows the dictionary's enumeration order, so if several summary parameters
            // are non-empty, only one is used.
            var summary = typedParameters
                .Where(x => x.Item1 == ModificationParameterType.CompleteSummary)
                .FirstOrDefault(x => !String.IsNullOrEmpty(x.Item2));
            if (summary != null)
            {
                parameterParser.ParseModificationsSummaryParameter(summary.Item2, aminoAcidDefs, terminalDefs);
            }

            // Individual parameters are a fallback. If the summary yields any definition, the
            // individual parameters are ignored entirely, even if they contain more definitions.
            if (!terminalDefs.Any() && !aminoAcidDefs.Any())
            {
                terminalDefs.AddRange(
                    typedParameters
                    .Where(x => x.Item1 == ModificationParameterType.Terminal)
                    .Where(x => !String.IsNullOrEmpty(x.Item2))
                    .Select(param => parameterParser.ParseTerminalModificationParameter(param.Item2))
                    .Where(x => x != null));

                aminoAcidDefs.AddRange(
                    typedParameters
                    .Where(x => x.Item1 == ModificationParameterType.AminoAcid)
                    .Where(x => !String.IsNullOrEmpty(x.Item2))
                    .Select(param => parameterParser.ParseAminoAcidModificationParameter(param.Item2))
                    .Where(x => x != null));
            }

            // Both projections are deferred, so the conversion, and the exception for an unknown
            // terminus, happen only when the caller enumerates the result.
            IEnumerable<PepXmlModification> processedTerminalDefs = terminalDefs
                .Select(mod => ConvertToPepXmlModification(mod, parameterParser.ModificationMassType));
            IEnumerable<PepXmlModification> processedAminoAcidDefs = aminoAcidDefs
                .SelectMany(mod => ConvertToPepXmlModifications(mod, parameterParser.ModificationMassType));

            return processedAminoAcidDefs.Concat(processedTerminalDefs);
        }

        /// <summary>
        /// Produces one modification per listed residue, and only the first character of each
        /// residue string is used. For example, M with delta d gets mass ResidueMass(M)+d, while X
        /// gets d alone because it has no residue mass of its own.
        /// </summary>
        private static IEnumerable<PepXmlModification> ConvertToPepXmlModifications(
            AminoAcidModificationDefinition aminoAcidModification,
            AminoAcidMass.MassType modificationMassType)
        {
            return
                aminoAcidModification.Residues.Select(
                    residue =>
                    {
                        var residueMassAndDelta = residue[0] == 'X'
                            ? aminoAcidModification.DeltaMass
                            : AminoAcidMass.ResidueMass(residue[0], modificationMassType) + aminoAcidModification.DeltaMass;
                        return new PepXmlModification(
                            PepXmlModificationId.AminoAcidModificationId(residue[0], residueMassAndDelta),
                            aminoAcidModification.DeltaMass,
                            residueMassAndDelta, 
                            aminoAcidModification.Description);
                    }
                );
        }

        private static PepXmlModification ConvertToPepXmlModification(
            TerminalModificationDefinition terminalModification, AminoAcidMass.MassType modificationMassType)
        {
            // The terminus mass for the parser's mass type is added to the delta, in the same way
            // residue masses are added for amino acids.
            switch (terminalModification.Terminus)
            {
                case AminoAcidMass.Terminus.NTerm:
                    var nMassAndDelta = terminalModification.DeltaMass +
                                     AminoAcidMass.TerminusMass(AminoAcidMass.Terminus.NTerm, modificationMassType);
                    return new PepXmlModification(
                        PepXmlModificationId.NTerminusId(nMassAndDelta),
                        terminalModification.DeltaMass,
                        nMassAndDelta, terminalModification.Description);
                case AminoAcidMass.Terminus.CTerm:
                    var cMassAndDelta = terminalModification.DeltaMass +
                                     AminoAcidMass.TerminusMass(AminoAcidMass.Terminus.CTerm, modificationMassType);
                    return new PepXmlModification(
                        PepXmlModificationId.CTerminusId(cMassAndDelta),
                        terminalModification.DeltaMass,
                        cMassAndDelta,
                        terminalModification.Description);
                default:
                    // Any terminus value other than N or C is rejected.
                    throw new Exception("Unrecognised terminus");
            }
        }
    }
}
