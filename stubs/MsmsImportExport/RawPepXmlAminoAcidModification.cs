// Stand-in for the host application's import library, which cannot be had: a modified residue as the file gives it.
namespace MsmsImportExport
{
    /// <summary>
    /// One mod_aminoacid_mass entry of a search hit, with a 0-based position.
    /// </summary>
    public class RawPepXmlAminoAcidModification
    {
        private readonly int position;
        private readonly double modifiedMass;

        public RawPepXmlAminoAcidModification(int position, double modifiedMass)
        {
            this.position = position;
            this.modifiedMass = modifiedMass;
        }

        public int Position
        {
            get { return position; }
        }

        public double ModifiedMass
        {
            get { return modifiedMass; }
        }
    }
}
