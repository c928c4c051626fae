// Stand-in for the host application's import library, which cannot be had: streams a pepXML file into search hits.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace MsmsImportExport
{
    /// <summary>
    /// Reads a pepXML file one search_summary and one spectrum_query at a time; what differs between the
    /// producers of pepXML comes from the title reader, the validator and the modification table reader.
    /// </summary>
    public class PepXmlReader
    {
        private readonly TextReader textReader;
        private readonly string[] scoreNames;
        private readonly IPepXmlQueryTitleReader queryTitleReader;
        private readonly IValidatePepXmlFiles validator;
        private readonly IReadPepXmlModificationTable modificationTableReader;

        public PepXmlReader(TextReader textReader, string[] scoreNames, IPepXmlQueryTitleReader queryTitleReader, IValidatePepXmlFiles validator, IReadPepXmlModificationTable modificationTableReader)
        {
            this.textReader = textReader;
            this.scoreNames = scoreNames;
            this.queryTitleReader = queryTitleReader;
            this.validator = validator;
            this.modificationTableReader = modificationTableReader;
        }

        /// <summary>
        /// Reads the whole file before it returns; the caller closes the text reader.
        /// </summary>
        public IEnumerable<PeptideSearchHit> ReadHits(IRecordProgress progress, CancellationToken cancellationToken)
        {
            var hits = new List<PeptideSearchHit>();
            var streamReader = textReader as StreamReader;
            PepXmlModificationTable modificationTable = null;

            using (var xmlReader = XmlReader.Create(textReader))
            {
                xmlReader.MoveToContent();
                while (!xmlReader.EOF)
                {
                    if (IsStartOf(xmlReader, PepXmlFormat.SearchSummaryElement))
                    {
                        modificationTable = modificationTableReader.ReadModifications((XElement)XNode.ReadFrom(xmlReader));
                    }
                    else if (IsStartOf(xmlReader, PepXmlFormat.SpectrumQueryElement))
                    {
                        hits.AddRange(ReadSpectrumQuery((XElement)XNode.ReadFrom(xmlReader), modificationTable));
                        if (streamReader != null)
                        {
                            progress.Progress = (double)streamReader.BaseStream.Position / streamReader.BaseStream.Length;
                        }
                        cancellationToken.ThrowIfCancellationRequested();
                    }
                    else
                    {
                        xmlReader.Read();
                    }
                }
            }
            return hits;
        }

        private static bool IsStartOf(XmlReader xmlReader, XName elementName)
        {
            return xmlReader.NodeType == XmlNodeType.Element && xmlReader.LocalName == elementName.LocalName && xmlReader.NamespaceURI == elementName.NamespaceName;
        }

        /// <summary>
        /// One hit for each title the query may stand for and each search_hit that has one of the scores.
        /// </summary>
        private IEnumerable<PeptideSearchHit> ReadSpectrumQuery(XElement spectrumQuery, PepXmlModificationTable modificationTable)
        {
            var titles = queryTitleReader.PossibleTitles(spectrumQuery).ToList();
            var hits = new List<PeptideSearchHit>();

            foreach (var searchHit in spectrumQuery.Descendants(PepXmlFormat.SearchHitElement))
            {
                var score = searchHit.Elements(PepXmlFormat.SearchScoreElement)
                                     .FirstOrDefault(element => scoreNames.Contains(element.RequiredAttribute(PepXmlFormat.SearchScoreNameAttribute).Value));
                if (score == null)
                {
                    continue;
                }

                var sequence = searchHit.RequiredAttribute(PepXmlFormat.PeptideAttribute).Value;
                var modifications = ReadModifications(searchHit.Element(PepXmlFormat.ModificationInfoElement), sequence, modificationTable);
                var neutralMass = validator.ValidateNeutralMass(sequence, modifications, searchHit.RequiredAttributeAsNumber(PepXmlFormat.CalculatedNeutralPeptideMassAttribute));
                var protein = searchHit.RequiredAttribute(PepXmlFormat.ProteinAttribute).Value;
                var scoreValue = score.RequiredAttributeAsNumber(PepXmlFormat.SearchScoreValueAttribute);

                hits.AddRange(titles.Select(title => new PeptideSearchHit(title, sequence, protein, scoreValue, neutralMass, modifications)));
            }
            return hits;
        }

        private List<PeptideModificationWithMass> ReadModifications(XElement modificationInfo, string sequence, PepXmlModificationTable modificationTable)
        {
            var modifications = new List<PeptideModificationWithMass>();
            if (modificationInfo == null)
            {
                return modifications;
            }

            // pepXML counts positions from 1.
            var aminoAcidModifications = modificationInfo.Elements(PepXmlFormat.ModifiedAminoAcidMassElement)
                .Select(element => new RawPepXmlAminoAcidModification(
                    (int)element.RequiredAttributeAsNumber(PepXmlFormat.PositionAttribute) - 1,
                    element.RequiredAttributeAsNumber(PepXmlFormat.MassAttribute)));
            modifications.AddRange(validator.ValidateAminoAcidModifications(sequence, aminoAcidModifications, modificationTable));

            AddTerminalModification(modifications, modificationInfo, PepXmlFormat.ModifiedNTerminusMassAttribute, AminoAcidMass.Terminus.N, -1, sequence, modificationTable);
            AddTerminalModification(modifications, modificationInfo, PepXmlFormat.ModifiedCTerminusMassAttribute, AminoAcidMass.Terminus.C, sequence.Length, sequence, modificationTable);
            return modifications;
        }

        private void AddTerminalModification(List<PeptideModificationWithMass> modifications, XElement modificationInfo, XName massAttribute,
            AminoAcidMass.Terminus terminus, int position, string sequence, PepXmlModificationTable modificationTable)
        {
            if (modificationInfo.Attribute(massAttribute) != null)
            {
                var mass = validator.ValidateModifiedTerminusMass(terminus, modificationInfo.RequiredAttributeAsNumber(massAttribute));
                modifications.Add(modificationTable.CreateModificationWithMass(mass, position, sequence));
            }
        }
    }
}
