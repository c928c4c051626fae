/*
 * Exposes two protein ID import entry points through MEF, one for each version, which differ only
 * in their metadata and in the version they pass to ImportFrom. ImportFrom lets the user choose
 * one or more pepXML files, then runs a MultiFileReader that creates one PepXmlReaderWithProgress
 * per file while a progress display is shown, and returns the hits it collected.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

using MsmsImportExport;

using System.ComponentModel.Composition;
using System.Windows.Forms;


namespace ProteomeDiscovererPepXml
{
    public static class ReaderApi
    {
        [Export("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2")]
        [ExportMetadata("Title", "Proteome Discoverer v1.4 (pepXML)")]
        [ExportMetadata("Identifier", "F3C1D956-5CC6-4BB5-BA71-389E5ECA07F5")]
        [ExportMetadata("MsmsExportMethod", "MgfFileBuiltIn")]
        [UsedImplicitly]
        public static IEnumerable<IDictionary<string, object>> ImportPepXmlFromVersion1_4()
        {
            return ImportFrom(ProteomeDiscovererVersion.OnePointFour);
        }

        [Export("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2")]
        [ExportMetadata("Title", "Proteome Discoverer v2.x (pepXML)")]
        [ExportMetadata("Identifier", "FAD92B6A-F0B8-4E4C-BE24-116FA2DB1280")]
        [ExportMetadata("MsmsExportMethod", "MgfFileBuiltIn")]
        [UsedImplicitly]
        public static IEnumerable<IDictionary<string, object>> ImportPepXmlFromVersion2_0()
        {
            return ImportFrom(ProteomeDiscovererVersion.TwoPointZero);
        }

        private static IEnumerable<IDictionary<string, object>> ImportFrom(ProteomeDiscovererVersion version)
        {
            using (var openFileDialog = new OpenFileDialog
            {
                Filter                   = @"PepXml files (*.pep.xml)|*.pep.xml|(*.xml)|*.xml|All files (*.*)|*.*",
                Multiselect              = true,
                SupportMultiDottedExtensions = true,
                Title                    = @"Import Search Results"
            })
            {
                // Cancelling returns null rather than an empty sequence, so callers must handle
                // the two cases separately.
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    // Cancelled
                    return null;
                }

                using (var progress = new ReaderProgress())
                {
                    // The MGF prompt given to each reader goes through this invoker, which is
                    // built on the progress object.
                    var invoker  = new InvokeOnControlThread(progress);

                    // The lambda is called once per selected file, so each file gets its own
                    // reader, file info and MGF prompt, while all of them share the one invoker
                    // and the chosen version.
                    var reader = new MultiFileReader(file => new PepXmlReaderWithProgress(version, new PepXmlFileInfo(file), new UseFindMgfFileDialog(invoker)), openFileDialog.FileNames);
                    progress.Run(reader);

                    // Hits is read once Run has returned, while the progress object has not yet
                    // been disposed.
                    return reader.Hits;
                }
            }
        }
    }
}
