/*
 * Recognises modification parameter names such as "DynModification_1", "DynTerminalModification_2"
 * or "Static_3". Only the DynTerminalModification names count as terminal.
 */
using System.Text.RegularExpressions;

namespace ProteomeDiscovererPepXml.Version_1_4
{
	public class MascotModificationParameterParser : HumanReadableModificationParameterParser
	{
		private static readonly Regex modificationNameFormat = new Regex("^(?<type>DynModification|DynTerminalModification|Static)_[0-9]+$",
			RegexOptions.Compiled);

		protected override Regex ModificationNameFormat => modificationNameFormat;
	}
}
