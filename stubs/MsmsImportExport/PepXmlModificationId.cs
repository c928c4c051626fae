// Stand-in for the host application's import library, which cannot be had: where a modification sits.
namespace MsmsImportExport
{
    /// <summary>
    /// The site of a modification, a residue or one of the termini, with its modified mass.
    /// </summary>
    public class PepXmlModificationId
    {
        internal const char NTerminusSite = 'n';
        internal const char CTerminusSite = 'c';

        private readonly char site;
        private readonly double modifiedMass;

        private PepXmlModificationId(char site, double modifiedMass)
        {
            this.site = site;
            this.modifiedMass = modifiedMass;
        }

        public static PepXmlModificationId AminoAcidModificationId(char residue, double modifiedMass)
        {
            return new PepXmlModificationId(residue, modifiedMass);
        }

        public static PepXmlModificationId NTerminusId(double modifiedMass)
        {
            return new PepXmlModificationId(NTerminusSite, modifiedMass);
        }

        public static PepXmlModificationId CTerminusId(double modifiedMass)
        {
            return new PepXmlModificationId(CTerminusSite, modifiedMass);
        }

        internal char Site
        {
            get { return site; }
        }

        internal double ModifiedMass
        {
            get { return modifiedMass; }
        }
    }
}
