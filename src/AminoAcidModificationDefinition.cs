/*
 * Holds one residue modification as an immutable value: the residues it applies to, a description
 * and a mass change, all set once in the constructor and exposed through read-only properties.
 */
namespace ProteomeDiscovererPepXml
{
    public class AminoAcidModificationDefinition
    {
        private readonly string[] residues;
        private readonly string description;
        private readonly double deltaMass;

        /// <summary>
        /// Nothing is checked here, so a null residues array or description is stored as given.
        /// </summary>
        public AminoAcidModificationDefinition(string[] residues, string description, double deltaMass)
        {
            this.residues   = residues;
            this.description = description;
            this.deltaMass  = deltaMass;
        }

        public string[] Residues
        {
            get { return residues; }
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
