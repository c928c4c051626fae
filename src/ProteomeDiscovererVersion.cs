/*
 * Defines the supported versions as two singleton instances behind a private constructor, each
 * carrying the mass type its modification masses are given in. Since no other instances can be
 * created and equality is not overloaded, the version checks made with == elsewhere compare
 * against these exact objects.
 */
using System.Linq;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public sealed class ProteomeDiscovererVersion
    {
        private static readonly ProteomeDiscovererVersion onePointFour = new ProteomeDiscovererVersion(AminoAcidMass.MassType.Monoisotopic);
        private readonly AminoAcidMass.MassType modificationMassType;

        private ProteomeDiscovererVersion(AminoAcidMass.MassType modificationMassType)
        {
            this.modificationMassType = modificationMassType;
        }

        public static ProteomeDiscovererVersion OnePointFour
        {
            get { return onePointFour; }
        }

        /// <summary>
        /// Static field initializers run in textual order before first use of the class, so both
        /// instances exist before either property is read.
        /// </summary>
        private static readonly ProteomeDiscovererVersion twoPointZero = new ProteomeDiscovererVersion(AminoAcidMass.MassType.Average);

        public static ProteomeDiscovererVersion TwoPointZero
        {
            get { return twoPointZero; }
        }

        public AminoAcidMass.MassType ModificationMassType
        {
            get { return modificationMassType; }
        }
    }
}
