/*
 * Recognises names such as "DynamicModification1" or "StaticTerminalModification2". Only the
 * DynamicTerminal and StaticTerminal prefixes are classified as terminal modifications.
 */
using System.Text.RegularExpressions;

namespace ProteomeDiscovererPepXml.Version_1_4
{
	public class SequestHtModificationParameterParser : HumanReadableModificationParameterParser
	{
		private static readonly Regex modificationNameFormat = new Regex("^(?<type>Dynamic|Static|DynamicTerminal|StaticTerminal)Modification[0-9]+$",
			RegexOptions.Compiled);

		protected override Regex ModificationNameFormat => modificationNameFormat;
	}
}
