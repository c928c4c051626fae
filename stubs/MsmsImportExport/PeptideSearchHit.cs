// Stand-in for the host application's import library, which cannot be had: one imported identification.
using System.Collections.Generic;

namespace MsmsImportExport
{
    /// <summary>
    /// A peptide identified in the spectrum with the given title.
    /// </summary>
    public class PeptideSearchHit
    {
        private readonly string title;
        private readonly string sequence;
        private readonly string protein;
        private readonly double score;
        private readonly double neutralMass;
        private readonly IEnumerable<PeptideModificationWithMass> modifications;

        public PeptideSearchHit(string title, string sequence, string protein, double score, double neutralMass, IEnumerable<PeptideModificationWithMass> modifications)
        {
            this.title = title;
            this.sequence = sequence;
            this.protein = protein;
            this.score = score;
            this.neutralMass = neutralMass;
            this.modifications = modifications;
        }

        public string Title
        {
            get { return title; }
        }

        public string Sequence
        {
            get { return sequence; }
        }

        public string Protein
        {
            get { return protein; }
        }

        public double Score
        {
            get { return score; }
        }

        public double NeutralMass
        {
            get { return neutralMass; }
        }

        public IEnumerable<PeptideModificationWithMass> Modifications
        {
            get { return modifications; }
        }
    }
}
