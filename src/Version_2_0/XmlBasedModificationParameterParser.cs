/*
 * Base for parsers whose modification values are XML elements. Subclasses only classify parameter
 * names, while this class parses values through the element parser and reports masses as average.
 * Unlike the human-readable base, a failed value never returns null: it throws, naming an
 * older-format file when the value fits the human-readable pattern and an unrecognised file
 * otherwise.
 */
using System;
using ProteomeDiscovererPepXml.Version_1_4;
using System.Collections.Generic;
using MsmsImportExport;

namespace ProteomeDiscovererPepXml.Version_2_0
{
	public abstract class XmlBasedModificationParameterParser : IndividualModificationParametersParserBase
	{
		public override void ParseModificationsSummaryParameter(string parameterValue, IList<AminoAcidModificationDefinition> aminoAcidModifications,
			IList<TerminalModificationDefinition> terminalModifications)
		{
			throw new NotSupportedException();
		}

		public override AminoAcidModificationDefinition ParseAminoAcidModificationParameter(string parameterValue)
		{
			// The element parser returns null for malformed XML, unsupported versions or unmatched
			// termini, which leads to the diagnosis steps below.
			var modification = ModificationElementParser.ParseAsAminoAcidModification(parameterValue);
			if (modification != null)
				return modification;

			// The human-readable parse only chooses which exception to throw; its result is
			// discarded.
			if (HumanReadableModificationParameterValueParser.ParseAminoAcidModificationParameter(parameterValue) != null)
				throw InvalidModificationParameterValueFormatException.ForUnexpectedlyOldPepXml(ModificationParameterType.AminoAcid, parameterValue);

			throw InvalidModificationParameterValueFormatException.ForUnrecognizedPepXml(ModificationParameterType.AminoAcid, parameterValue);
		}

		public override TerminalModificationDefinition ParseTerminalModificationParameter(string parameterValue)
		{
			var modification = ModificationElementParser.ParseAsTerminalModification(parameterValue);
			if (modification != null)
				return modification;

			if (HumanReadableModificationParameterValueParser.ParseTerminalModificationParameter(parameterValue) != null)
				throw InvalidModificationParameterValueFormatException.ForUnexpectedlyOldPepXml(ModificationParameterType.Terminal, parameterValue);

			throw InvalidModificationParameterValueFormatException.ForUnrecognizedPepXml(ModificationParameterType.Terminal, parameterValue);
		}

		/// <summary>
		/// Average matches the DeltaAverageMass attribute the element parser reads.
		/// </summary>
		public override AminoAcidMass.MassType ModificationMassType => AminoAcidMass.MassType.Average;
	}
}
