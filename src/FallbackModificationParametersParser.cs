/*
 * Runs every supplied modification parser on the same parameter dictionary and keeps the list from
 * whichever parser found the most modifications. Each parser's output is materialised with ToList
 * so its count can be compared and the winning list returned as is.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class FallbackModificationParametersParser : IExtractModificationsFromSearchSummaryParameters
    {
        private readonly IEnumerable<IExtractModificationsFromSearchSummaryParameters> parsers;

        public FallbackModificationParametersParser(IEnumerable<IExtractModificationsFromSearchSummaryParameters> parsers)
        {
            this.parsers = parsers;
        }

        public IEnumerable<PepXmlModification> Parse(IDictionary<string, string> allParameters)
        {
            var longestSoFar = new List<PepXmlModification>();
            foreach (var parser in parsers)
            {
                var current = parser.Parse(allParameters).ToList();

                // Strict greater-than means the earlier parser wins a tie; with counts 2, 3, 3 the
                // second parser's list is kept. With no parsers, or only empty results, the
                // initial empty list is returned.
                if (current.Count > longestSoFar.Count)
                {
                    longestSoFar = current;
                }
            }

            return longestSoFar;
        }
    }
}
