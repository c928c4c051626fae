/*
 * Holds one modification at a peptide terminus as an immutable value: which terminus, a
 * description and the mass change, set once in the constructor and exposed read-only; it is the
 * terminal counterpart of AminoAcidModificationDefinition.
 */
using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class TerminalModificationDefinition
    {
        private readonly AminoAcidMass.Terminus terminus;
        private readonly string description;
        private readonly double deltaMass;

        /// <summary>
        /// No checks are made, so any terminus value and a null description are stored as given.
        /// </summary>
        public TerminalModificationDefinition(AminoAcidMass.Terminus terminus, string description, double deltaMass)
        {
            this.terminus = terminus;
            this.description = description;
            this.deltaMass = deltaMass;
        }

        public AminoAcidMass.Terminus Terminus
        {
            get { return terminus; }
        }

        public string Description
        {
            get { return description; }
        }

        public double DeltaMass
        {
            get { return deltaMass; }
        }
    }
}
