// Stand-in for the host application's import library, which cannot be had: a Mascot generic format (MGF) peak list.
using System.Collections.Generic;
using System.IO;

namespace MsmsImportExport
{
    /// <summary>
    /// The spectra of an MGF file, each between BEGIN IONS and END IONS.
    /// </summary>
    public class MascotGenericFormatFile
    {
        private readonly List<MascotGenericFormatEntry> entries;

        private MascotGenericFormatFile(List<MascotGenericFormatEntry> entries)
        {
            this.entries = entries;
        }

        public IEnumerable<MascotGenericFormatEntry> Entries
        {
            get { return entries; }
        }

        internal static MascotGenericFormatFile Read(FileInfo file)
        {
            var entries = new List<MascotGenericFormatEntry>();
            Dictionary<string, string> fields = null;

            foreach (var line in File.ReadLines(file.FullName))
            {
                var trimmedLine = line.Trim();
                if (trimmedLine == "BEGIN IONS")
                {
                    fields = new Dictionary<string, string>();
                }
                else if (trimmedLine == "END IONS" && fields != null)
                {
                    entries.Add(MascotGenericFormatEntry.FromFields(fields));
                    fields = null;
                }
                else if (fields != null)
                {
                    // Peak lines have no '='.
                    var separator = trimmedLine.IndexOf('=');
                    if (separator > 0)
                    {
                        fields[trimmedLine.Substring(0, separator)] = trimmedLine.Substring(separator + 1);
                    }
                }
            }
            return new MascotGenericFormatFile(entries);
        }
    }
}
