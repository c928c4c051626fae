// Stand-in for the host application's import library, which cannot be had: the pepXML names it reads.
using System.Xml.Linq;

namespace MsmsImportExport
{
    /// <summary>
    /// Elements of the pepXML namespace and their attributes, which have no namespace.
    /// </summary>
    public static class PepXmlFormat
    {
        private static readonly XNamespace pepXmlNamespace = "http://regis-web.systemsbiology.net/pepXML";

        public static readonly XName SearchSummaryElement = pepXmlNamespace + "search_summary";
        public static readonly XName SearchEngineAttribute = "search_engine";
        public static readonly XName SearchParameterElement = pepXmlNamespace + "parameter";
        public static readonly XName SearchParameterNameAttribute = "name";
        public static readonly XName SearchParameterValueAttribute = "value";

        public static readonly XName SpectrumQueryElement = pepXmlNamespace + "spectrum_query";
        public static readonly XName SearchHitElement = pepXmlNamespace + "search_hit";
        public static readonly XName PeptideAttribute = "peptide";
        public static readonly XName ProteinAttribute = "protein";
        public static readonly XName CalculatedNeutralPeptideMassAttribute = "calc_neutral_pep_mass";
        public static readonly XName SearchScoreElement = pepXmlNamespace + "search_score";
        public static readonly XName SearchScoreNameAttribute = "name";
        public static readonly XName SearchScoreValueAttribute = "value";

        public static readonly XName ModificationInfoElement = pepXmlNamespace + "modification_info";
        public static readonly XName ModifiedNTerminusMassAttribute = "mod_nterm_mass";
        public static readonly XName ModifiedCTerminusMassAttribute = "mod_cterm_mass";
        public static readonly XName ModifiedAminoAcidMassElement = pepXmlNamespace + "mod_aminoacid_mass";
        public static readonly XName PositionAttribute = "position";
        public static readonly XName MassAttribute = "mass";
    }
}
