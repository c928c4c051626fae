// Stand-in for the host application's import library, which cannot be had: a modification of one peptide.
namespace MsmsImportExport
{
    /// <summary>
    /// A modification at a position of a peptide (-1 the N terminus, the length the C terminus), with the
    /// mass of the modified site.
    /// </summary>
    public class PeptideModificationWithMass
    {
        private readonly string name;
        private readonly int position;
        private readonly double mass;

        public PeptideModificationWithMass(string name, int position, double mass)
        {
            this.name = name;
            this.position = position;
            this.mass = mass;
        }

        public string Name
        {
            get { return name; }
        }

        public int Position
        {
            get { return position; }
        }

        public double Mass
        {
            get { return mass; }
        }
    }
}
