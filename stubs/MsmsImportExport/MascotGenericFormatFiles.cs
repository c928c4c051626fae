// Stand-in for the host application's import library, which cannot be had: the MGF files of an import.
using System.Collections.Generic;

namespace MsmsImportExport
{
    /// <summary>
    /// Asks for each MGF file once and keeps what it read, or that none was given.
    /// </summary>
    public class MascotGenericFormatFiles
    {
        private readonly IAskForMgfFile mgfFinder;
        private readonly Dictionary<string, MascotGenericFormatFile> files = new Dictionary<string, MascotGenericFormatFile>();

        public MascotGenericFormatFiles(IAskForMgfFile mgfFinder)
        {
            this.mgfFinder = mgfFinder;
        }

        /// <summary>
        /// The MGF file of that name, or null when none was given.
        /// </summary>
        public MascotGenericFormatFile File(string mgfFileName)
        {
            MascotGenericFormatFile file;
            if (!files.TryGetValue(mgfFileName, out file))
            {
                var fileInfo = mgfFinder.FindMgfFile(mgfFileName);
                file = fileInfo == null ? null : MascotGenericFormatFile.Read(fileInfo);
                files.Add(mgfFileName, file);
            }
            return file;
        }
    }
}
