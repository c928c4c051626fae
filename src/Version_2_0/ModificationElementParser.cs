/*
 * Reads modification parameter values written as a single XML element into amino-acid or terminal
 * definitions, decoding HTML entities first. A value that is not well-formed XML yields null,
 * which lets callers test it against other formats. For a parsed element, the Name attribute gives
 * the description and DeltaAverageMass gives the delta mass.
 */
using System;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using MsmsImportExport;

namespace ProteomeDiscovererPepXml.Version_2_0
{
	public static class ModificationElementParser
	{
		/// <summary>
		/// Matches terminus text such as "Protein_N_Terminus", "Any-C-Terminus" or "N-Terminus",
		/// and captures only the N or C letter. The pattern is unanchored, so it can also match
		/// inside a longer value.
		/// </summary>
		private static readonly Regex terminusValueRegex = new Regex("((Protein|Any)[_\\-])?(?<terminus>[NC])([_\\-]Terminus)",
			RegexOptions.Compiled);

		public static AminoAcidModificationDefinition ParseAsAminoAcidModification(string parameterValue)
		{
			var element = ParseXElement(parameterValue);
			if (element == null)
				return null;

			// The element must carry an AminoAcids attribute. A comma-space list such as "C, M"
			// becomes ["C", "M"].
			var aminoAcids = element.Attribute("AminoAcids").Value.Split(new string[] { ", " }, StringSplitOptions.None);
			var description = GetDescription(element);
			var deltaMass = GetDeltaMass(element);

			return new AminoAcidModificationDefinition(aminoAcids, description, deltaMass);
		}

		public static TerminalModificationDefinition ParseAsTerminalModification(string parameterValue)
		{
			var element = ParseXElement(parameterValue);
			if (element == null)
				return null;

			var version = ProteomeDiscovererParsing.ParseInt(element.Attribute("Version").Value);

			string attributeName;
			// Version 1 elements name the terminus in a Terminus attribute and version 2 elements
			// in AminoAcids. Any other version returns null instead of guessing.
			switch (version)
			{
				case 1:
					attributeName = "Terminus";
					break;
				case 2:
					attributeName = "AminoAcids";
					break;
				default:
					return null;
			}

			var match = terminusValueRegex.Match(element.Attribute(attributeName).Value);
			if (!match.Success)
				return null;

			var terminus = (match.Groups["terminus"].Value == "C" ? AminoAcidMass.Terminus.C : AminoAcidMass.Terminus.N);
			var description = GetDescription(element);
			var deltaMass = GetDeltaMass(element);

			return new TerminalModificationDefinition(terminus, description, deltaMass);
		}

		private static XElement ParseXElement(string parameterValue)
		{
			// Values may arrive HTML-escaped, e.g. "&lt;Modification ...&gt;", so they are decoded
			// before parsing.
			var parameterValueDecoded = WebUtility.HtmlDecode(parameterValue);

			try
			{
				return XElement.Parse(parameterValueDecoded);
			}
			catch (XmlException)
			{
				// Malformed XML returns null rather than throwing, so a null result means "not
				// element format" to the callers.
				return null;
			}
		}

		private static string GetDescription(XElement element)
		{
			return element.Attribute("Name").Value;
		}

		private static double GetDeltaMass(XElement element)
		{
			// The average delta mass is read, which matches the Average mass type reported by the
			// XML-based parser.
			return double.Parse(element.Attribute("DeltaAverageMass").Value, CultureInfo.InvariantCulture);
		}
	}
}
