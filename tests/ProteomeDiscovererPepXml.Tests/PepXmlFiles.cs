using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml.Tests
{
    /// <summary>
    /// Writes pepXML files, each with one spectrum query, and their MGF files to a folder of its own, and
    /// reads them as the plug-in does for each file that the user picks. Asked for an MGF file, it answers
    /// with the one of that name in the folder, if there is one.
    /// </summary>
    public sealed class PepXmlFiles : IAskForMgfFile, IDisposable
    {
        /// <summary>
        /// Read as v1.4 (precursor MH+, retention time in minutes), the query matches the first spectrum;
        /// read as v2.x (neutral mass, seconds), the second.
        /// </summary>
        private const string query = "<spectrum_query start_scan='10' assumed_charge='2' precursor_neutral_mass='999.4927235' retention_time_sec='1.5'>";
        private const string mgf = "BEGIN IONS\nTITLE=v1.4 spectrum\nPEPMASS=500.25 1000\nCHARGE=2+\nRTINSECONDS=90.4\nSCANS=10\n100.1 10\nEND IONS\n"
                                 + "BEGIN IONS\nTITLE=v2 spectrum\nPEPMASS=500.75364\nCHARGE=2+\nRTINSECONDS=1.8\nSCANS=10\nEND IONS\n";

        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly List<string> askedFor = new List<string>();

        public PepXmlFiles()
        {
            Directory.CreateDirectory(folder);
        }

        public IEnumerable<string> AskedFor
        {
            get { return askedFor; }
        }

        public string Write(string name, string engine, string parameters, string searchHits, bool withMgf = true)
        {
            var path = Path.Combine(folder, name + ".pep.xml");
            File.WriteAllText(path, "<msms_pipeline_analysis xmlns='http://regis-web.systemsbiology.net/pepXML'><msms_run_summary>"
                + "<search_summary search_engine='" + engine + "'>" + parameters + "</search_summary>"
                + query + "<search_result>" + searchHits + "</search_result></spectrum_query></msms_run_summary></msms_pipeline_analysis>");
            if (withMgf)
            {
                File.WriteAllText(Path.Combine(folder, name + ".mgf"), mgf);
            }
            return path;
        }

        public List<PeptideSearchHit> Read(ProteomeDiscovererVersion version, string path)
        {
            using (var reader = new PepXmlReaderWithProgress(version, new PepXmlFileInfo(new FileInfo(path)), this))
            {
                return reader.Read(CancellationToken.None).ToList();
            }
        }

        public FileInfo FindMgfFile(string mgfFileName)
        {
            askedFor.Add(mgfFileName);
            var file = new FileInfo(Path.Combine(folder, mgfFileName));
            return file.Exists ? file : null;
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        public static string Parameter(string name, string value)
        {
            return "<parameter name='" + name + "' value=\"" + value + "\"/>";
        }

        /// <summary>
        /// A search hit scored 45.2 under the given score name; positions in modifications count from 1.
        /// </summary>
        public static string Hit(string peptide, string scoreName, string modificationInfo)
        {
            return "<search_hit peptide='" + peptide + "' protein='P1' calc_neutral_pep_mass='1000.5'>" + modificationInfo
                + "<search_score name='" + scoreName + "' value='45.2'/></search_hit>";
        }

        public static string Modifications(string terminusMasses, params double[] positionsAndMasses)
        {
            var aminoAcidMasses = Enumerable.Range(0, positionsAndMasses.Length / 2)
                .Select(index => String.Format(CultureInfo.InvariantCulture, "<mod_aminoacid_mass position='{0}' mass='{1}'/>", positionsAndMasses[2 * index], positionsAndMasses[2 * index + 1]));
            return "<modification_info " + terminusMasses + ">" + String.Concat(aminoAcidMasses) + "</modification_info>";
        }
    }
}
