/*
 * Presents a file on disk through IPepXmlFileInfo, giving its name and a stream that opens it for
 * reading.
 */
using System.IO;

using JetBrains.Annotations;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class PepXmlFileInfo : IPepXmlFileInfo
    {
        private readonly FileInfo fileInfo;

        public PepXmlFileInfo([NotNull] FileInfo fileInfo)
        {
            this.fileInfo = fileInfo;
        }

        public string Name
        {
            get { return fileInfo.Name; }
        }

        public Stream OpenForReading()
        {
            // FileShare.Read lets other readers open the file at the same time but refuses writers
            // while this stream is open; the caller owns and disposes the stream.
            return fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.Read);
        }
    }
}
