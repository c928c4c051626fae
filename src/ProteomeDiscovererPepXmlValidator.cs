/*
 * Corrects the masses and modification assignments read from a pepXML file, using the version
 * setting fixed at construction. The version decides whether neutral masses are recomputed and
 * which mass type every residue and terminus lookup uses. ValidateAminoAcidModifications groups
 * the raw modifications by position. A position with one entry goes through the
 * single-modification path, one with two entries goes through a path that tries both orders of the
 * pair, and more than two is rejected. Ambiguous residues X, B and Z are resolved by subtracting
 * the residue's MassUsedByProteomeDiscoverer from the reported mass and looking up which allowed
 * residue has that mass.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class ProteomeDiscovererPepXmlValidator : IValidatePepXmlFiles
    {
        /// <summary>
        /// Set once in the constructor; it controls the neutral-mass branch and supplies
        /// ModificationMassType to every mass lookup below.
        /// </summary>
        private readonly ProteomeDiscovererVersion proteomeDiscovererVersion;

        public ProteomeDiscovererPepXmlValidator(ProteomeDiscovererVersion proteomeDiscovererVersion)
        {
            this.proteomeDiscovererVersion = proteomeDiscovererVersion;
        }

        public double ValidateNeutralMass(
            string peptideSequence,
            IEnumerable<PeptideModificationWithMass> modifications,
            double neutralMassFromPepXml)
        {
            // Only the OnePointFour version has its neutral mass recomputed from the sequence and
            // the validated modifications; every other version gets the pepXML value back
            // unchanged.
            if (proteomeDiscovererVersion != ProteomeDiscovererVersion.OnePointFour)
            {
                return neutralMassFromPepXml;
            }
            return AminoAcidMass.MonoisotopicProteinMass(peptideSequence, modifications);
        }

        public double ValidateModifiedTerminusMass(
            AminoAcidMass.Terminus terminus,
            double massFromPepXml)
        {
            // The result is the pepXML value plus the terminus mass for this version's mass type,
            // so the caller receives a full terminus mass.
            return massFromPepXml + AminoAcidMass.TerminusMass(terminus,
                proteomeDiscovererVersion.ModificationMassType);
        }

        public IEnumerable<PeptideModificationWithMass> ValidateAminoAcidModifications(
            string peptideSequence,
            IEnumerable<RawPepXmlAminoAcidModification> modificationsFromPepXml,
            PepXmlModificationTable modificationTable)
        {
            // ToList runs the grouping at once, but Select stays lazy, so the per-position
            // validation and its exceptions happen only when the caller enumerates the result.
            // GroupBy keeps positions in the order they first appear.
            return modificationsFromPepXml.GroupBy(mod => mod.Position)
                .ToList()
                .Select(modificationsForPosition =>
                    ValidateModificationForPosition(modificationsForPosition, peptideSequence, modificationTable, proteomeDiscovererVersion.ModificationMassType));
        }

        private static PeptideModificationWithMass ValidateModificationForPosition(
            IGrouping<int, RawPepXmlAminoAcidModification> modificationsForPosition,
            string peptideSequence,
            PepXmlModificationTable modificationTable,
            AminoAcidMass.MassType aminoAcidMassType)
        {
            // The number of raw entries sharing a position picks the path. For example, two
            // entries both at position 3 go to ValidateDualModifications.
            switch (modificationsForPosition.Count())
            {
                case 1:
                    return ValidateSingleModification(
                        modificationsForPosition.Single(), modificationTable, peptideSequence, aminoAcidMassType);
                case 2:
                    return ValidateDualModifications(
                        modificationsForPosition, modificationTable, peptideSequence, aminoAcidMassType);
                default:
                    throw new InvalidOperationException(
                        "Unable to interpret a peptide ID with more than 2 modifications at the same position.");
            }
        }

        private static PeptideModificationWithMass ValidateSingleModification(
            RawPepXmlAminoAcidModification modification,
            PepXmlModificationTable modificationTable,
            string peptideSequence,
            AminoAcidMass.MassType aminoAcidMassType)
        {
            var position = modification.Position;
            // Positions outside the sequence, such as -1 or the sequence length, skip the residue
            // checks and go straight to the modification table.
            if (0 <= position && position < peptideSequence.Length)
            {
                var peptideResidue = AminoAcid.FromSymbol(peptideSequence[position], aminoAcidMassType);
                if (peptideResidue.IsAmbiguous)
                {
                    // Only X consults the X substitution table first. B and Z go directly to
                    // residue deduction.
                    if (peptideResidue.Symbol == 'X')
                    {
                        var xSubstitution = modificationTable.GetSubstitutionForX(modification.ModifiedMass);
                        if (xSubstitution != null)
                        {
                            var modificationName = xSubstitution.Description;
                            // Two known descriptions are renamed; any other description is used as
                            // it stands.
                            switch (modificationName)
                            {
                                case "MascotXValue":
                                    modificationName = "Substituted Averagine";
                                    break;
                                case "MappingL":
                                    modificationName = "Substituted L";
                                    break;
                            }
                            return new PeptideModificationWithMass(
                                modificationName,
                                position,
                                modification.ModifiedMass);
                        }
                    }

                    AminoAcid actualAminoAcid;
                    // If deduction succeeds, the entry is reported as the deduced residue with no
                    // modification, and it carries that residue's mass for the current mass type
                    // instead of the reported mass.
                    if (TryDeduceActualAminoAcid(peptideResidue, modification, aminoAcidMassType, out actualAminoAcid))
                    {
                        return new PeptideModificationWithMass(
                            "Unmodified " + actualAminoAcid.Symbol,
                            position,
                            actualAminoAcid.MassUsedByProteomeDiscoverer);
                    }

                    // An ambiguous residue that neither the X table nor deduction can resolve
                    // stops processing of the whole peptide.
                    throw new InvalidOperationException(
                        String.Format(CultureInfo.CurrentCulture,
                            "Unable to disambiguate {0} at position {1} in sequence {2}.",
                            peptideResidue.Symbol, position, peptideSequence));
                }
            }
            // Unambiguous residues and out-of-range positions are resolved only by the table
            // lookup on the reported mass.
            return modificationTable.CreateModificationWithMass(
                modification.ModifiedMass, position, peptideSequence);
        }

        private static PeptideModificationWithMass ValidateDualModifications(
            IGrouping<int, RawPepXmlAminoAcidModification> modificationsForPosition,
            PepXmlModificationTable modificationTable,
            string peptideSequence,
            AminoAcidMass.MassType aminoAcidMassType)
        {
            var position = modificationsForPosition.Key;

            // Positions below zero or equal to the sequence length are treated as termini, where
            // paired entries are refused.
            if (position < 0 || position == peptideSequence.Length)
            {
                throw new InvalidOperationException(
                    "Multiple modifications on peptide termini are not supported.");
            }

            var ambiguousResidue = AminoAcid.FromSymbol(peptideSequence[position], aminoAcidMassType);

            // Two entries at one position are accepted only when one of them can stand for the
            // identity of an ambiguous residue.
            if (!ambiguousResidue.IsAmbiguous)
            {
                throw new InvalidOperationException(
                    "Multiple modifications on unambiguous amino acids are not supported.");
            }

            var modifications = modificationsForPosition.ToArray();

            // Both orders are tried: each entry in turn is taken as the one that names the
            // residue, and the other is taken as the modification. Readings that fail come back as
            // null and are dropped.
            var options = new List<InterpretedModificationPair>(new[]
            {
                InterpretModifications(
                    ambiguousResidue, modifications[0], modifications[1], modificationTable, aminoAcidMassType),
                InterpretModifications(
                    ambiguousResidue, modifications[1], modifications[0], modificationTable, aminoAcidMassType)
            }.Where(x => x != null));

            // Exactly one consistent reading is accepted. If neither reading fits, or both do, it
            // cannot be decided which entry is which, so an exception is thrown.
            switch (options.Count())
            {
                case 0:
                    throw new InvalidOperationException(
                        String.Format(CultureInfo.CurrentCulture,
                            "Unable to interpret the modifications on {0} at position {1} in sequence {2}.",
                            ambiguousResidue.Symbol, position, peptideSequence));
                case 1:
                    var interpretation = options.Single();
                    // The name joins the residue symbol and the description with '+', for example
                    // "D+Oxidation". The mass comes from the table entry, not from the raw pepXML
                    // value.
                    return new PeptideModificationWithMass(
                        String.Join("+", interpretation.AminoAcid.Symbol, interpretation.Modification.Description),
                        position,
                        interpretation.Modification.ModifiedMass);
                default:
                    throw new InvalidOperationException(
                        String.Format(CultureInfo.CurrentCulture,
                            "Unable to resolve ambiguity in the modifications on {0} at position {1} in sequence {2}.",
                            ambiguousResidue.Symbol, position, peptideSequence));
            }
        }

        private static InterpretedModificationPair InterpretModifications(
            AminoAcid aminoAcidFromSequence,
            RawPepXmlAminoAcidModification supposedAminoAcid,
            RawPepXmlAminoAcidModification supposedModification,
            PepXmlModificationTable modificationTable,
            AminoAcidMass.MassType aminoAcidMassType)
        {
            AminoAcid actualAminoAcid;
            // The first entry must correspond to a residue that the ambiguous symbol allows, or
            // this reading is rejected.
            if (!TryDeduceActualAminoAcid(aminoAcidFromSequence, supposedAminoAcid, aminoAcidMassType, out actualAminoAcid))
            {
                return null;
            }

            // Calculate offset due to use of the residue mass that PD used, while keeping precision
            var modificationDeltaMass = supposedModification.ModifiedMass - aminoAcidFromSequence.MassUsedByProteomeDiscoverer;

            var actualModification = modificationTable.GetModification(actualAminoAcid.Symbol, modificationDeltaMass);
            if (actualModification == null)
            {
                return null;
            }

            return new InterpretedModificationPair(actualAminoAcid, actualModification);
        }

        /// <summary>
        /// Subtracts the ambiguous residue's mass from the reported mass and asks AminoAcidMass for
        /// a residue with that mass. The match counts only if it is one of the allowed
        /// substitutions. For X, whose mass is 0, the reported mass itself is looked up.
        /// </summary>
        private static bool TryDeduceActualAminoAcid(
            AminoAcid ambiguousAminoAcid,
            RawPepXmlAminoAcidModification modification,
            AminoAcidMass.MassType aminoAcidMassType,
            out AminoAcid actualAminoAcid)
        {
            var symbol = default(string);

            if (AminoAcidMass.TryGetResidueByMass(
                modification.ModifiedMass - ambiguousAminoAcid.MassUsedByProteomeDiscoverer,
                aminoAcidMassType,
                ref symbol))
            {
                // Only the first character of the returned symbol is used to test and build the
                // residue.
                var symbolChar = symbol[0];
                if (ambiguousAminoAcid.IsAllowedSubstitution(symbolChar))
                {
                    actualAminoAcid = AminoAcid.FromSymbol(symbolChar, aminoAcidMassType);
                    return true;
                }
            }

            actualAminoAcid = null;
            return false;
        }

        /// <summary>
        /// One shared instance is kept per symbol and mass type in a concurrent dictionary.
        /// GetOrAdd may run the factory more than once under contention, but all callers receive
        /// the single stored instance.
        /// </summary>
        private class AminoAcid
        {
            private static readonly ConcurrentDictionary<FlyweightKey, AminoAcid> flyweightInstances =
                new ConcurrentDictionary<FlyweightKey, AminoAcid>();

            private readonly char symbol;
            private readonly double massUsedByProteomeDiscoverer;
            private readonly char[] allowedSubstitutions;

            private AminoAcid(char symbol, AminoAcidMass.MassType massType)
            {
                this.symbol = symbol;
                switch (symbol)
                {
                    case 'X':
                        // A mass of 0 makes deduction look up the full reported mass. Any of the
                        // twenty listed letters may substitute for X.
                        massUsedByProteomeDiscoverer = 0;
                        allowedSubstitutions = "ACDEFGHIKLMNPQRSTVWY".ToCharArray();
                        break;
                    case 'B':
                        massUsedByProteomeDiscoverer = AminoAcidMass.ResidueMass(symbol, massType);
                        // B may stand only for N or D, and Z only for Q or E. Their own residue
                        // mass is what deduction subtracts.
                        allowedSubstitutions = new[] { 'N', 'D' };
                        break;
                    case 'Z':
                        massUsedByProteomeDiscoverer = AminoAcidMass.ResidueMass(symbol, massType);
                        allowedSubstitutions = new[] { 'Q', 'E' };
                        break;
                    default:
                        massUsedByProteomeDiscoverer = AminoAcidMass.ResidueMass(symbol, massType);
                        // An empty substitution list is what makes IsAmbiguous false for every
                        // other symbol.
                        allowedSubstitutions = new char[] { };
                        break;
                }
            }

            public char Symbol
            {
                get { return symbol; }
            }

            public double MassUsedByProteomeDiscoverer
            {
                get { return massUsedByProteomeDiscoverer; }
            }

            public bool IsAmbiguous
            {
                get { return allowedSubstitutions.Length > 0; }
            }

            public bool IsAllowedSubstitution(char aminoAcidSymbol)
            {
                return allowedSubstitutions.Contains(aminoAcidSymbol);
            }

            public static AminoAcid FromSymbol(char symbol, AminoAcidMass.MassType massType)
            {
                var key = new FlyweightKey(symbol, massType);
                return flyweightInstances.GetOrAdd(key, k => new AminoAcid(k.Symbol, k.MassType));
            }

            /// <summary>
            /// Value-equality key for the cache. Equality and hashing both use the symbol and the
            /// mass type, so the same symbol under different mass types gets separate instances.
            /// </summary>
            private struct FlyweightKey
            {
                private readonly char symbol;
                private readonly AminoAcidMass.MassType massType;

                public FlyweightKey(char symbol, AminoAcidMass.MassType massType)
                {
                    this.symbol = symbol;
                    this.massType = massType;
                }

                public char Symbol
                {
                    get { return symbol; }
                }

                public AminoAcidMass.MassType MassType
                {
                    get { return massType; }
                }

                private bool Equals(FlyweightKey other)
                {
                    return symbol == other.symbol && massType == other.massType;
                }

                public override bool Equals(object obj)
                {
                    if (ReferenceEquals(null, obj)) return false;
                    return obj is FlyweightKey && Equals((FlyweightKey) obj);
                }

                public override int GetHashCode()
                {
                    unchecked
                    {
                        // Multiplying by 397 inside unchecked lets the hash wrap around instead of
                        // overflowing before the mass type is mixed in.
                        return (symbol.GetHashCode()*397) ^ (int) massType;
                    }
                }
            }
        }

        /// <summary>
        /// Holds a deduced residue together with the table modification that fits the paired
        /// entry's delta. It is produced only when both lookups succeed.
        /// </summary>
        private class InterpretedModificationPair
        {
            private readonly AminoAcid interpretedAminoAcid;
            private readonly PepXmlModification interpretedModification;

            public InterpretedModificationPair(
                AminoAcid interpretedAminoAcid, PepXmlModification interpretedModification)
            {
                this.interpretedAminoAcid = interpretedAminoAcid;
                this.interpretedModification = interpretedModification;
            }

            public AminoAcid AminoAcid
            {
                get { return interpretedAminoAcid; }
            }

            public PepXmlModification Modification
            {
                get { return interpretedModification; }
            }
        }
    }
}
