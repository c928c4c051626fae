// Stand-in for the host application's import library, which cannot be had: the modifications of a search.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MsmsImportExport
{
    /// <summary>
    /// The modifications declared by a search, looked up by site and mass; masses match within 0.01.
    /// </summary>
    public class PepXmlModificationTable
    {
        private const double massTolerance = 0.01;
        private readonly AminoAcidMass.MassType massType;
        private readonly List<PepXmlModification> modifications = new List<PepXmlModification>();

        public PepXmlModificationTable(AminoAcidMass.MassType massType)
        {
            this.massType = massType;
        }

        public void Add(PepXmlModification modification)
        {
            modifications.Add(modification);
        }

        public PepXmlModification GetSubstitutionForX(double modifiedMass)
        {
            return Find('X', modifiedMass);
        }

        public PepXmlModification GetModification(char residue, double deltaMass)
        {
            return modifications.FirstOrDefault(modification => modification.Id.Site == residue && Math.Abs(modification.DeltaMass - deltaMass) < massTolerance);
        }

        /// <summary>
        /// The site is sequence[position], the N terminus for -1 or the C terminus for the sequence length.
        /// </summary>
        public PeptideModificationWithMass CreateModificationWithMass(double modifiedMass, int position, string sequence)
        {
            var site = position == -1 ? PepXmlModificationId.NTerminusSite
                : position == sequence.Length ? PepXmlModificationId.CTerminusSite
                : sequence[position];
            var modification = Find(site, modifiedMass);
            if (modification == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
                    "No modification of {0} mass {1} is declared for {2} at position {3} in sequence {4}.",
                    massType, modifiedMass, site, position, sequence));
            }
            return new PeptideModificationWithMass(modification.Description, position, modifiedMass);
        }

        private PepXmlModification Find(char site, double modifiedMass)
        {
            return modifications.FirstOrDefault(modification => modification.Id.Site == site && Math.Abs(modification.Id.ModifiedMass - modifiedMass) < massTolerance);
        }
    }
}
