// Stand-in for the host application's import library, which cannot be had: a file that the import leaves out.
using System;

namespace MsmsImportExport
{
    /// <summary>
    /// The file being read cannot be imported and is skipped; the other files of the import go on.
    /// </summary>
    public class SkipFileException : Exception
    {
        private SkipFileException(string message) : base(message) { }

        public static SkipFileException CreateMissingMgfException()
        {
            return new SkipFileException("The MGF file was not found, so the pepXML file is skipped.");
        }
    }
}
