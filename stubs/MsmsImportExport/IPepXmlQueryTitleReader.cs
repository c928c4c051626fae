// Stand-in for the host application's import library, which cannot be had.
using System.Collections.Generic;
using System.Xml.Linq;

namespace MsmsImportExport
{
    /// <summary>
    /// Finds the titles of the spectra that a spectrum_query element may stand for.
    /// </summary>
    public interface IPepXmlQueryTitleReader
    {
        IEnumerable<string> PossibleTitles(XElement spectrumQuery);
    }
}
