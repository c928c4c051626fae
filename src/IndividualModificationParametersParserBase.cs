/*
 * Classifies modification parameter names in two stages: the engine-specific subclass is asked
 * first, and only if it returns Unrecognised does the shared rule apply, under which the name
 * "Static_X" counts as an amino-acid parameter. Subclasses supply that engine lookup, the parsing
 * of summary, amino-acid and terminal parameter values, and the mass type in which their
 * modification masses are given.
 */
using System.Collections.Generic;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public abstract class IndividualModificationParametersParserBase : IParseIndividualModificationParameters
    {
        public ModificationParameterType GetModificationParameterType(string parameterName)
        {
            var matchingEngineType = GetModificationParameterTypeByEngine(parameterName);
            // Because the subclass answer comes first, a subclass can give "Static_X" a different
            // type and the shared rule is then never reached.
            if (matchingEngineType != ModificationParameterType.Unrecognised)
            {
                return matchingEngineType;
            }

            if (parameterName == "Static_X")
            {
                return ModificationParameterType.AminoAcid;
            }

            return ModificationParameterType.Unrecognised;
        }

        protected abstract ModificationParameterType GetModificationParameterTypeByEngine(string parameterName);
        /// <summary>
        /// Fills the two caller-supplied lists instead of returning values, so one summary value
        /// can yield amino-acid and terminal definitions together.
        /// </summary>
        public abstract void ParseModificationsSummaryParameter(string parameterValue, IList<AminoAcidModificationDefinition> aminoAcidModifications, IList<TerminalModificationDefinition> terminalModifications);
        public abstract AminoAcidModificationDefinition ParseAminoAcidModificationParameter(string parameterValue);
        public abstract TerminalModificationDefinition ParseTerminalModificationParameter(string parameterValue);
        public abstract AminoAcidMass.MassType ModificationMassType { get; }
    }
}
