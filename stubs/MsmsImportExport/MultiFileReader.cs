// Stand-in for the host application's import library, which cannot be had: reads the files of one import.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace MsmsImportExport
{
    /// <summary>
    /// Reads each chosen file with a reader of its own and gathers their hits, as the host's import
    /// table takes them.
    /// </summary>
    public class MultiFileReader
    {
        private readonly Func<FileInfo, IReadSearchResultsFile> createReader;
        private readonly IList<string> fileNames;
        private readonly List<string> skippedFiles = new List<string>();
        private List<IDictionary<string, object>> hits = new List<IDictionary<string, object>>();
        private double progress;

        public event EventHandler ProgressUpdated;

        public MultiFileReader(Func<FileInfo, IReadSearchResultsFile> createReader, IEnumerable<string> fileNames)
        {
            this.createReader = createReader;
            this.fileNames = fileNames.ToList();
        }

        /// <summary>
        /// One dictionary for each hit, keyed by PeptideSearchHit's property names: empty until every
        /// file has been read, null when the read was cancelled.
        /// </summary>
        public IEnumerable<IDictionary<string, object>> Hits
        {
            get { return hits; }
        }

        /// <summary>
        /// The files that were skipped, each with the reason.
        /// </summary>
        public IEnumerable<string> SkippedFiles
        {
            get { return skippedFiles; }
        }

        /// <summary>
        /// The part of all files read so far, from 0 to 1.
        /// </summary>
        public double Progress
        {
            get { return progress; }
        }

        public void Read(CancellationToken cancellationToken)
        {
            var hitsRead = new List<IDictionary<string, object>>();
            try
            {
                for (int index = 0; index < fileNames.Count; index++)
                {
                    var file = new FileInfo(fileNames[index]);
                    var filesDone = index;
                    using (var reader = createReader(file))
                    {
                        reader.ProgressUpdated += (sender, e) => ReportProgress((filesDone + reader.Progress) / fileNames.Count);
                        try
                        {
                            hitsRead.AddRange(reader.Read(cancellationToken).Select(ToDictionary));
                        }
                        catch (SkipFileException exception)
                        {
                            skippedFiles.Add(file.Name + ": " + exception.Message);
                        }
                    }
                    ReportProgress((index + 1.0) / fileNames.Count);
                }
            }
            catch (OperationCanceledException)
            {
                hits = null;
                throw;
            }
            hits = hitsRead;
        }

        private void ReportProgress(double value)
        {
            progress = value;
            var handler = ProgressUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private static IDictionary<string, object> ToDictionary(PeptideSearchHit hit)
        {
            return new Dictionary<string, object>
            {
                { "Title", hit.Title },
                { "Sequence", hit.Sequence },
                { "Protein", hit.Protein },
                { "Score", hit.Score },
                { "NeutralMass", hit.NeutralMass },
                { "Modifications", String.Join("; ", hit.Modifications.Select(modification => String.Format(CultureInfo.InvariantCulture,
                    "{0}@{1}={2}", modification.Name, modification.Position, modification.Mass))) }
            };
        }
    }
}
