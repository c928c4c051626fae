/*
 * Links pepXML search hits to entries in an MGF file named after the pepXML file: SetContext finds
 * the MGF entries matching a query and hit and stores them, then CreateSearchHits builds hits from
 * that stored match, so SetContext must run first.
 */
using MsmsImportExport;
using System.Collections.Generic;
using System.IO;

namespace ProteomeDiscovererPepXml
{
    public class ProteomeDiscovererPepXmlSearchHitCreator : ICreatePeptideSearchHits
    {
        private readonly MgfFileCache mgfFiles;
        private IMapPeptideIdentificationsToDataInProgenesis matchedMgfEntries;
        private readonly string mgfFileName;

        public ProteomeDiscovererPepXmlSearchHitCreator(IAskForMgfFile mgfFileSelector, IPepXmlFileInfo pepXmlFileInfo)
        {
            mgfFiles = new MgfFileCache(mgfFileSelector);
            // Fixed per pepXML file, so every SetContext call looks up the same MGF name.
            mgfFileName = GetDefaultMgfFileName(pepXmlFileInfo);
        }

        public void SetContext(IPepXmlSpectrumQuery spectrumQuery, IPepXmlSearchHit searchHit)
        {
            IMgfFile mgfFile = mgfFiles.GetFile(mgfFileName);
            if(mgfFile == null) throw SkipFileException.CreateMissingMgfException();

            matchedMgfEntries = mgfFile.GetMatchingMgfEntries(spectrumQuery, searchHit);
        }

        public IEnumerable<PeptideSearchHit> CreateSearchHits(ProteinInformation protein, PeptideInformation peptide, double score)
        {
            return matchedMgfEntries.CreateSearchHitsFor(protein, peptide, score);
        }

        private static string GetDefaultMgfFileName(IPepXmlFileInfo pepXmlFileInfo)
        {
            // For example "sample.pep.xml" loses ".xml" to give "sample.pep", whose extension is
            // then swapped to yield "sample.mgf"; any directory part is dropped.
            return Path.ChangeExtension(Path.GetFileNameWithoutExtension(pepXmlFileInfo.Name), ".mgf");
        }
    }
}
