/*
 * Builds the modification table for a pepXML search summary element. ReadModifications gathers
 * every search parameter into a name-to-value dictionary, picks the parser registered for the
 * value of the search engine attribute, and adds each modification that parser yields to a table
 * tagged with the version's mass type. If no parser is registered for the engine name, a fallback
 * runs every distinct registered parser and keeps the largest result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using JetBrains.Annotations;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class ProteomeDiscovererPepXmlModificationTableReader : IReadPepXmlModificationTable
    {
        private readonly IDictionary<string, SearchSummaryParametersParser> parsers;
        private readonly AminoAcidMass.MassType modificationMassType;
        private readonly FallbackModificationParametersParser fallbackParser;

        public ProteomeDiscovererPepXmlModificationTableReader(IDictionary<string, SearchSummaryParametersParser> parsers, AminoAcidMass.MassType modificationMassType)
        {
            this.parsers               = parsers;
            this.modificationMassType  = modificationMassType;
            // Distinct collapses entries that compare equal, such as one parser instance
            // registered under two engine names, so the fallback does not run it twice.
            this.fallbackParser        = new FallbackModificationParametersParser(parsers.Values.Distinct());
        }

        public PepXmlModificationTable ReadModifications(XElement searchSummaryElement)
        {
            var modificationTable = new PepXmlModificationTable(modificationMassType);
            var searchEngine = searchSummaryElement.RequiredAttribute(PepXmlFormat.SearchEngineAttribute).Value;
            // ToDictionary throws if two search parameter elements share a name, and each element
            // must carry both a name and a value attribute.
            var allParameters = searchSummaryElement.Elements(PepXmlFormat.SearchParameterElement)
                                                    .ToDictionary(el => el.RequiredAttribute(PepXmlFormat.SearchParameterNameAttribute).Value, el => el.RequiredAttribute(PepXmlFormat.SearchParameterValueAttribute).Value);


            var pepXmlModifications = GetParameterParserForSearchEngine(searchEngine).Parse(allParameters).ToList();
            pepXmlModifications.ForEach(modificationTable.Add);

            return modificationTable;
        }

        private IExtractModificationsFromSearchSummaryParameters GetParameterParserForSearchEngine(string searchEngine)
        {
            SearchSummaryParametersParser parser;
            // Lookup goes by the dictionary's own comparer; with the factory's default dictionary
            // it is exact and case-sensitive, which is why several spellings of one engine are
            // registered.
            if (parsers.TryGetValue(searchEngine, out parser))
            {
                return parser;
            }
            else
            {
                return fallbackParser;
            }
        }
    }
}
