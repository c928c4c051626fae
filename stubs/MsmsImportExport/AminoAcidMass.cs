// Stand-in for the host application's import library, which cannot be had: residue and terminus masses.
using System;
using System.Collections.Generic;

namespace MsmsImportExport
{
    /// <summary>
    /// Monoisotopic and average masses of the 20 amino acid residues and of the peptide termini.
    /// </summary>
    public static class AminoAcidMass
    {
        public enum MassType
        {
            Monoisotopic,
            Average
        }

        /// <summary>
        /// N and NTerm, C and CTerm are the same terminus under two names.
        /// </summary>
        public enum Terminus
        {
            N,
            C,
            NTerm = N,
            CTerm = C
        }

        private const string residues = "ACDEFGHIKLMNPQRSTVWY";
        private const double residueMassTolerance = 0.01;

        private static readonly double[] monoisotopicResidueMasses =
        {
            71.03711, 103.00919, 115.02694, 129.04259, 147.06841, 57.02146, 137.05891, 113.08406, 128.09496, 113.08406,
            131.04049, 114.04293, 97.05276, 128.05858, 156.10111, 87.03203, 101.04768, 99.06841, 186.07931, 163.06333
        };

        private static readonly double[] averageResidueMasses =
        {
            71.0788, 103.1388, 115.0886, 129.1155, 147.1766, 57.0519, 137.1411, 113.1594, 128.1741, 113.1594,
            131.1926, 114.1038, 97.1167, 128.1307, 156.1875, 87.0782, 101.1051, 99.1326, 186.2132, 163.1760
        };

        /// <summary>
        /// B stands for N or D and Z for Q or E, so each is given the mean of its two residues.
        /// </summary>
        public static double ResidueMass(char residue, MassType massType)
        {
            switch (residue)
            {
                case 'B':
                    return (ResidueMass('N', massType) + ResidueMass('D', massType)) / 2;
                case 'Z':
                    return (ResidueMass('Q', massType) + ResidueMass('E', massType)) / 2;
            }

            var index = residues.IndexOf(residue);
            if (index < 0)
            {
                throw new ArgumentException("No mass is known for the residue " + residue + ".", "residue");
            }
            return Masses(massType)[index];
        }

        /// <summary>
        /// The N terminus of a peptide is H, the C terminus OH.
        /// </summary>
        public static double TerminusMass(Terminus terminus, MassType massType)
        {
            if (terminus == Terminus.N)
            {
                return massType == MassType.Monoisotopic ? 1.007825 : 1.00794;
            }
            return massType == MassType.Monoisotopic ? 17.00274 : 17.00734;
        }

        /// <summary>
        /// The neutral monoisotopic mass of a sequence, where a modification at a position (-1 for the
        /// N terminus, the sequence length for the C terminus) gives the mass of that site.
        /// </summary>
        public static double MonoisotopicProteinMass(string sequence, IEnumerable<PeptideModificationWithMass> modifications)
        {
            var modifiedMasses = new Dictionary<int, double>();
            foreach (var modification in modifications)
            {
                modifiedMasses[modification.Position] = modification.Mass;
            }

            double mass;
            var total = modifiedMasses.TryGetValue(-1, out mass) ? mass : TerminusMass(Terminus.N, MassType.Monoisotopic);
            for (int position = 0; position < sequence.Length; position++)
            {
                total += modifiedMasses.TryGetValue(position, out mass) ? mass : ResidueMass(sequence[position], MassType.Monoisotopic);
            }
            return total + (modifiedMasses.TryGetValue(sequence.Length, out mass) ? mass : TerminusMass(Terminus.C, MassType.Monoisotopic));
        }

        /// <summary>
        /// Finds the residue whose mass is within 0.01 of the given mass; I is found before L.
        /// </summary>
        public static bool TryGetResidueByMass(double mass, MassType massType, ref string symbol)
        {
            var masses = Masses(massType);
            for (int index = 0; index < residues.Length; index++)
            {
                if (Math.Abs(masses[index] - mass) < residueMassTolerance)
                {
                    symbol = residues[index].ToString();
                    return true;
                }
            }
            return false;
        }

        private static double[] Masses(MassType massType)
        {
            return massType == MassType.Monoisotopic ? monoisotopicResidueMasses : averageResidueMasses;
        }
    }
}
