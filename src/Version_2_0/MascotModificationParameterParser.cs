/*
 * Classifies parameter names of the form prefix plus digits. Names containing "Terminal" are
 * terminal modifications, other matches are amino-acid modifications, and anything else is
 * unrecognised.
 */
using System.Text.RegularExpressions;

namespace ProteomeDiscovererPepXml.Version_2_0
{
    public class MascotModificationParameterParser : XmlBasedModificationParameterParser
    {
        private static readonly Regex modificationNameFormat =
            new Regex("^(?<type>DynModification_|DynTerminalModification_|Static_|Static_Terminal)[0-9]+$",
                RegexOptions.Compiled);

        protected override ModificationParameterType GetModificationParameterTypeByEngine(string parameterName)
        {
            var match = modificationNameFormat.Match(parameterName);
            if (!match.Success)
            {
                return ModificationParameterType.Unrecognised;
            }

            // For example, "DynTerminalModification_1" and "Static_Terminal2" give Terminal, while
            // "DynModification_3" and "Static_4" give AminoAcid.
            return match.Groups["type"].Value.Contains("Terminal")
                ? ModificationParameterType.Terminal
                : ModificationParameterType.AminoAcid;
        }
    }
}
