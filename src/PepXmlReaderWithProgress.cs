/*
 * Reads the peptide search hits from one pepXML file and also serves as the progress sink that
 * reading reports into. Read opens the file, asks a factory tied to the chosen version for a query
 * title reader, a validator and a modification table reader, and passes them with a list of score
 * names to PepXmlReader, handing itself over as the progress recorder. Setting Progress stores the
 * new value and raises ProgressUpdated only when the value moves up into a new whole percent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class PepXmlReaderWithProgress : IReadSearchResultsFile, IRecordProgress
    {
        private readonly IPepXmlFileInfo pepXmlFileInfo;
        private readonly IAskForMgfFile browseForMgfFilePrompt;
        private readonly ProteomeDiscovererTweaksFactory tweaksFactory;
        private double progress;

        public event EventHandler ProgressUpdated;

        public PepXmlReaderWithProgress(ProteomeDiscovererVersion version, IPepXmlFileInfo pepXmlFileInfo, IAskForMgfFile browseForMgfFilePrompt)
        {
            tweaksFactory = new ProteomeDiscovererTweaksFactory(version);
            this.pepXmlFileInfo = pepXmlFileInfo;
            this.browseForMgfFilePrompt = browseForMgfFilePrompt;
            progress = 0;
        }

        public IEnumerable<PeptideSearchHit> Read(CancellationToken cancellationState)
        {
            using (var stream = pepXmlFileInfo.OpenForReading())
            {
                using (var reader = new StreamReader(stream))
                {
                    IPepXmlQueryTitleReader queryTitleReader = tweaksFactory.CreateQueryTitleReader(pepXmlFileInfo, browseForMgfFilePrompt);
                    IValidatePepXmlFiles pepXmlValidator = tweaksFactory.CreatePepXmlValidator();
                    ProteomeDiscovererPepXmlModificationTableReader modificationTableReader = tweaksFactory.CreateModificationTableReader();
                    // The score names are given to PepXmlReader in this fixed order and cover the
                    // spellings used by different search engines.
                    var pepXmlReader = new PepXmlReader(reader, new[] { "ions score", "ionscore", "xcorr" }, queryTitleReader, pepXmlValidator, modificationTableReader);

                    // This object is passed as the IRecordProgress, so progress reported by
                    // ReadHits arrives through the Progress setter below.
                    return pepXmlReader.ReadHits(this, cancellationState);
                }
            }
        }

        public void Dispose()
        {
            // Nothing external to dispose of
        }

        public double Progress
        {
            get { return progress; }
            set
            {
                // Assigning the same value again changes nothing and raises no event.
                if (progress != value)
                {
                    // The comparison uses the old value, so it must run before the field is
                    // overwritten.
                    bool raiseUpdate = AreProgressValuesSignificantlyDifferent(progress, value);
                    progress = value;

                    if (raiseUpdate && ProgressUpdated != null)
                    {
                        ProgressUpdated(this, EventArgs.Empty);
                    }
                }
            }
        }

        private static bool AreProgressValuesSignificantlyDifferent(double oldValue, double newValue)
        {
            // Both values are scaled to percent and rounded: 0.004 to 0.006 gives 0 and 1, so an
            // event is raised; 0.006 to 0.009 gives 1 and 1, so none is. A decrease never raises
            // one.
            return Math.Round(newValue * 100) > Math.Round(oldValue * 100);
        }
    }
}
