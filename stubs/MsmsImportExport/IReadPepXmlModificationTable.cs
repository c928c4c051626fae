// Stand-in for the host application's import library, which cannot be had.
using System.Xml.Linq;

namespace MsmsImportExport
{
    /// <summary>
    /// Reads the modifications that a search_summary element declares.
    /// </summary>
    public interface IReadPepXmlModificationTable
    {
        PepXmlModificationTable ReadModifications(XElement searchSummaryElement);
    }
}
