/*
 * Builds the version-specific pieces that reading a pepXML file needs: a query title reader, a
 * validator and a modification table reader. The version given at construction is passed to the
 * first two and decides which search engine parsers the third registers, and under which engine
 * names.
 */
using System.Collections.Generic;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class ProteomeDiscovererTweaksFactory
    {
        private readonly ProteomeDiscovererVersion version;

        public ProteomeDiscovererTweaksFactory(ProteomeDiscovererVersion version)
        {
            this.version = version;
        }

        public IPepXmlQueryTitleReader CreateQueryTitleReader(IPepXmlFileInfo pepXmlFileInfo, IAskForMgfFile browseForMgfFilePrompt)
        {
            return new ProteomeDiscovererPepXmlQueryTitleReader(browseForMgfFilePrompt, pepXmlFileInfo, version);
        }

        public IValidatePepXmlFiles CreatePepXmlValidator()
        {
            return new ProteomeDiscovererPepXmlValidator(version);
        }

        public ProteomeDiscovererPepXmlModificationTableReader CreateModificationTableReader()
        {
            // Keys are compared with the search engine attribute of the pepXML; a default
            // Dictionary compares strings case-sensitively, so each spelling has its own key.
            var parsers = new Dictionary<string, SearchSummaryParametersParser>();

            if (version == ProteomeDiscovererVersion.OnePointFour)
            {
                // One SearchSummaryParametersParser wraps each engine's parameter parser, and
                // reusing the same instance under several keys lets the fallback's Distinct run it
                // only once.
                var mascotModificationParsers = new SearchSummaryParametersParser(new Version_1_4.MascotModificationParameterParser());
                var sequestHtModificationParser = new SearchSummaryParametersParser(new Version_1_4.SequestHtModificationParameterParser());
                var sequestModificationParsers = new SearchSummaryParametersParser(new Version_1_4.SequestModificationParameterParser());
                // Dictionary.Add throws on a duplicate key, so each engine name may appear only
                // once per branch.
                parsers.Add("Mascot", mascotModificationParsers);
                parsers.Add("MASCOT", mascotModificationParsers);
                parsers.Add("SequestHT", sequestHtModificationParser);
                parsers.Add("SEQUEST", sequestModificationParsers);
            }
            else
            {
                // The 2.0 set covers different engines: plain SEQUEST is absent, MS Amanda and
                // Byonic are added, and Sequest HT is accepted with and without a space.
                var mascotModificationParsers = new SearchSummaryParametersParser(new Version_2_0.MascotModificationParameterParser());
                var sequestHtModificationParser = new SearchSummaryParametersParser(new Version_2_0.SequestHtModificationParameterParser());
                var msAmandaModificationParser = new SearchSummaryParametersParser(new Version_2_0.MsAmandaModificationParameterParser());
                var byonicModificationParser = new SearchSummaryParametersParser(new Version_2_0.ByonicModificationParameterParser());
                parsers.Add("Mascot", mascotModificationParsers);
                parsers.Add("SequestHT", sequestHtModificationParser);
                parsers.Add("Sequest HT", sequestHtModificationParser);
                parsers.Add("MS Amanda", msAmandaModificationParser);
                parsers.Add("PMI-Byonic", byonicModificationParser);
            }

            // The mass type comes from the version: monoisotopic for 1.4 and average for 2.0.
            return new ProteomeDiscovererPepXmlModificationTableReader(parsers, version.ModificationMassType);
        }
    }
}
