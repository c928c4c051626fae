/*
 * Supplies Proteome Discoverer pepXML interpretation for one version: spectrum queries are built
 * with that version, search hits all share a validator built from it, and the custom modification
 * reader is picked by version once, at construction.
 */
using MsmsImportExport;
using System.Xml.Linq;

namespace ProteomeDiscovererPepXml
{
    public class ProteomeDiscovererPepXmlInterpreter : IInterpretPepXml
    {
        private readonly ProteomeDiscovererVersion version;
        private readonly ProteomeDiscovererPepXmlValidator valueValidator;

        public ProteomeDiscovererPepXmlInterpreter(ProteomeDiscovererVersion version)
        {
            this.version = version;
            // One validator instance is reused by every search hit this interpreter creates.
            valueValidator = new ProteomeDiscovererPepXmlValidator(version);
            CustomModificationReader = ProteomeDiscovererPepXmlModificationTableReader.ForVersion(version);
        }

        public IPepXmlSpectrumQuery InterpretSpectrumQuery(XElement spectrumQueryElement)
        {
            return new ProteomeDiscovererPepXmlSpectrumQuery(spectrumQueryElement, version);
        }

        public PepXmlSearchHit InterpretSearchHit(XElement searchHitElement, PepXmlModificationTable modificationTable)
        {
            return new ProteomeDiscovererPepXmlSearchHit(searchHitElement, modificationTable, valueValidator);
        }

        public IReadPepXmlModificationTable CustomModificationReader { get; }
    }
}
