// Stand-in for the host application's import library, which cannot be had: m/z from a mass and a charge.
namespace MsmsImportExport
{
    /// <summary>
    /// The m/z of an ion with the given charge, made from its neutral mass or its MH+ mass.
    /// </summary>
    public class MassCharge
    {
        private const double protonMass = 1.007276467;
        private readonly double mz;

        private MassCharge(double mz)
        {
            this.mz = mz;
        }

        public static MassCharge FromMolecularMass(double neutralMass, int charge)
        {
            return new MassCharge((neutralMass + charge * protonMass) / charge);
        }

        public static MassCharge FromMHPlus(double mhPlus, int charge)
        {
            return FromMolecularMass(mhPlus - protonMass, charge);
        }

        public double MZ
        {
            get { return mz; }
        }
    }
}
