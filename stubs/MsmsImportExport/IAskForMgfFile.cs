// Stand-in for the host application's import library, which cannot be had.
using System.IO;

namespace MsmsImportExport
{
    /// <summary>
    /// Asks where an MGF file is; null when none is given.
    /// </summary>
    public interface IAskForMgfFile
    {
        FileInfo FindMgfFile(string mgfFileName);
    }
}
