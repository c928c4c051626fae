/*
 * Categories a search-summary parameter can be sorted into for modification extraction.
 */
namespace ProteomeDiscovererPepXml
{
	public enum ModificationParameterType
	{
		Unrecognised,
		AminoAcid,
		Terminal,
		CompleteSummary
	}
}
