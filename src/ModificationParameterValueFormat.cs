/*
 * Ways a modification parameter value can be written, plus an unrecognised case.
 */
namespace ProteomeDiscovererPepXml
{
	public enum ModificationParameterValueFormat
	{
		HumanReadable,
		ModificationElement,
		Unrecognized,
	}
}
