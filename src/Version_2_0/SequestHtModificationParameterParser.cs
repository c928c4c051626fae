/*
 * Classifies names such as "DynamicModification", "StaticModification2" or
 * "DynamicModificationNProtein1". A terminus letter followed by Peptide or Protein after
 * "Modification" marks a terminal modification, and the trailing number is optional.
 */
using System.Text.RegularExpressions;

namespace ProteomeDiscovererPepXml.Version_2_0
{
	public class SequestHtModificationParameterParser : XmlBasedModificationParameterParser
	{
		private static readonly Regex modificationNameFormat = new Regex("^(?:Dynamic|Static)Modification(?:(?<terminus>[NC])(?:Peptide|Protein))?[0-9]*$",
			RegexOptions.Compiled);

		protected override ModificationParameterType GetModificationParameterTypeByEngine(string parameterName)
		{
			var match = modificationNameFormat.Match(parameterName);
			if (!match.Success)
				return ModificationParameterType.Unrecognised;

			// For example, "StaticModificationCPeptide" is Terminal and "DynamicModification3" is
			// AminoAcid.
			return match.Groups["terminus"].Success ? ModificationParameterType.Terminal : ModificationParameterType.AminoAcid;
		}
	}
}
