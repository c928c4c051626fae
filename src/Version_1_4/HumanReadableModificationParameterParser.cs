/*
 * Base for parsers whose modification values are plain text such as "Oxidation / +15.995 Da (M)".
 * A subclass supplies only a regex over parameter names, and that regex's "type" group decides
 * whether a parameter holds a terminal or an amino-acid modification. Values go through the
 * human-readable value parser. When that fails but the value does parse as an XML modification
 * element, an exception names a newer-format file instead of returning null. Modification masses
 * are reported as monoisotopic.
 */
using System;
using System.Collections.Generic;
using MsmsImportExport;
using System.Text.RegularExpressions;
using ProteomeDiscovererPepXml.Version_2_0;

namespace ProteomeDiscovererPepXml.Version_1_4
{
	public abstract class HumanReadableModificationParameterParser : IndividualModificationParametersParserBase
	{
		/// <summary>Format for checking whether the name of a parameter in the Search Summary is one that defines a modification.</summary>
		protected abstract Regex ModificationNameFormat { get; }

		protected override ModificationParameterType GetModificationParameterTypeByEngine(string parameterName)
		{
			var match = ModificationNameFormat.Match(parameterName);
			if (!match.Success)
				return ModificationParameterType.Unrecognised;

			// Any captured type text containing "Terminal" gives Terminal, so
			// "DynTerminalModification_1" or "StatTerminalMod_2" is Terminal while "Static_3" is
			// AminoAcid.
			return match.Groups["type"].Value.Contains("Terminal") ? ModificationParameterType.Terminal : ModificationParameterType.AminoAcid;
		}

		public override void ParseModificationsSummaryParameter(string parameterValue, IList<AminoAcidModificationDefinition> aminoAcidModifications,
			IList<TerminalModificationDefinition> terminalModifications)
		{
			throw new NotSupportedException();
		}

		public override AminoAcidModificationDefinition ParseAminoAcidModificationParameter(string parameterValue)
		{
			var modification = HumanReadableModificationParameterValueParser.ParseAminoAcidModificationParameter(parameterValue);
			// A value that neither format accepts still returns null; only a value in XML element
			// format raises the newer-file exception.
			if (modification == null && ModificationElementParser.ParseAsAminoAcidModification(parameterValue) != null)
				throw InvalidModificationParameterValueFormatException.ForUnexpectedlyNewPepXml(ModificationParameterType.AminoAcid, parameterValue);

			return modification;
		}

		public override TerminalModificationDefinition ParseTerminalModificationParameter(string parameterValue)
		{
			var modification = HumanReadableModificationParameterValueParser.ParseTerminalModificationParameter(parameterValue);
			// Same rule as the amino-acid case: null when neither format fits, an exception when
			// only the XML element format fits.
			if (modification == null && ModificationElementParser.ParseAsTerminalModification(parameterValue) != null)
				throw InvalidModificationParameterValueFormatException.ForUnexpectedlyNewPepXml(ModificationParameterType.Terminal, parameterValue);

			return modification;
		}

		/// <summary>
		/// Monoisotopic is reported here, while the XML-based parser reports Average because its
		/// element values carry average delta masses.
		/// </summary>
		public override AminoAcidMass.MassType ModificationMassType => AminoAcidMass.MassType.Monoisotopic;
	}
}
