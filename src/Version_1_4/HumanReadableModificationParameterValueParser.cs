/*
 * Static parsers for modification values of the form "description / signed mass Da (targets)".
 * Each turns a value into a definition, or returns null when the value does not match the whole
 * pattern.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using MsmsImportExport;

namespace ProteomeDiscovererPepXml.Version_1_4
{
	public static class HumanReadableModificationParameterValueParser
	{
		/// <summary>
		/// Requires a signed delta and one or more capital residue letters separated by ", ". For
		/// example "Oxidation / +15.995 Da (M)" gives desc "Oxidation", delta "+15.995" and
		/// residues "M".
		/// </summary>
		private static readonly Regex aminoAcidModificationValueFormat = new Regex(
			"^(?<desc>[^/]+) / (?<delta>[-+][0-9\\.]+) Da \\((?<residues>[A-Z](, [A-Z])*)\\)$",
			RegexOptions.Compiled);

		/// <summary>
		/// Accepts "Any" or "Protein" before the terminus but keeps only the N or C letter. For
		/// example "Acetyl / +42.011 Da (Protein N-Terminus)" yields the N terminus.
		/// </summary>
		private static readonly Regex terminalModificationValueFormat = new Regex(
			"^(?<desc>[^/]+) / (?<delta>[-+][0-9\\.]+) Da \\((?:Any|Protein) (?<terminus>[CN])-Terminus\\)$", RegexOptions.Compiled);

		public static AminoAcidModificationDefinition ParseAminoAcidModificationParameter(string parameterValue)
		{
			var match = aminoAcidModificationValueFormat.Match(parameterValue);
			if (!match.Success)
				return null;

			// A list such as "C, M" splits into ["C", "M"], matching the ", " separator the regex
			// enforces.
			var residues = match.Groups["residues"].Value.Split(new string[] { ", " }, StringSplitOptions.None);
			var deltaMass = ProteomeDiscovererParsing.ParseDouble(match.Groups["delta"].Value);
			var description = match.Groups["desc"].Value;

			return new AminoAcidModificationDefinition(residues, description, deltaMass);
		}

		public static TerminalModificationDefinition ParseTerminalModificationParameter(string parameterValue)
		{
			var match = terminalModificationValueFormat.Match(parameterValue);
			if (!match.Success)
				return null;

			var terminus = (match.Groups["terminus"].Value == "C" ? AminoAcidMass.Terminus.C : AminoAcidMass.Terminus.N);
			// Invariant culture keeps "." as the decimal separator whatever the machine's locale.
			var deltaMass = double.Parse(match.Groups["delta"].Value, CultureInfo.InvariantCulture);
			var description = match.Groups["desc"].Value;

			return new TerminalModificationDefinition(terminus, description, deltaMass);
		}
	}
}
