// Stand-in for the host application's import library, which cannot be had: a modification of the search.
namespace MsmsImportExport
{
    /// <summary>
    /// A modification declared in a pepXML search summary.
    /// </summary>
    public class PepXmlModification
    {
        private readonly PepXmlModificationId id;
        private readonly double deltaMass;
        private readonly double modifiedMass;
        private readonly string description;

        public PepXmlModification(PepXmlModificationId id, double deltaMass, double modifiedMass, string description)
        {
            this.id = id;
            this.deltaMass = deltaMass;
            this.modifiedMass = modifiedMass;
            this.description = description;
        }

        public PepXmlModificationId Id
        {
            get { return id; }
        }

        public double DeltaMass
        {
            get { return deltaMass; }
        }

        public double ModifiedMass
        {
            get { return modifiedMass; }
        }

        public string Description
        {
            get { return description; }
        }
    }
}
