/*
 * Recognises names such as "DynMod_1" or "StatTerminalMod_2". The DynTerminal and StatTerminal
 * prefixes are classified as terminal, and Dyn and Stat as amino-acid.
 */
using System.Text.RegularExpressions;

namespace ProteomeDiscovererPepXml.Version_1_4
{
	public class SequestModificationParameterParser : HumanReadableModificationParameterParser
	{
		private static readonly Regex modificationNameFormat = new Regex("^(?<type>Dyn|Stat|DynTerminal|StatTerminal)Mod_[0-9]+$",
			RegexOptions.Compiled);

		protected override Regex ModificationNameFormat => modificationNameFormat;
	}
}
