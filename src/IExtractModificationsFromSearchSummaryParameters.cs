using System.Collections.Generic;
using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
	/// <summary>
	/// Represents the ability to process all the parameters in the search
	/// summary, and determine the peptide modifications used by the search.
	/// </summary>
	public interface IExtractModificationsFromSearchSummaryParameters
	{
		/// <summary>
		/// Given all of the parameters in a Search Summary, parse them to 
		/// determine information about the modifications used by the 
		/// search.
		/// </summary>
		/// <param name="allParameters">All parameters of the search, with the key being
		/// the parameter name and the value being the parameter value.</param>
		/// <returns>The modifications defined by 
		/// the parameters.</returns>
		IEnumerable<PepXmlModification> Parse(IDictionary<string, string> allParameters);
	}
}
