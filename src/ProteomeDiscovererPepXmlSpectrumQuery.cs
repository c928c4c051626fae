/*
 * Reads the precursor m/z and retention time of a pepXML spectrum query, interpreting the
 * attributes by Proteome Discoverer version, and decides which MGF entries belong to the query.
 */
using MsmsImportExport;
using System;
using System.Xml.Linq;

namespace ProteomeDiscovererPepXml
{
    public class ProteomeDiscovererPepXmlSpectrumQuery : PepXmlSpectrumQuery
    {
        private const double proteomeDiscovererMassTolerance = 0.0001;

        public TimeSpan RetentionTime { get; }
        public double Mz { get; }

        public ProteomeDiscovererPepXmlSpectrumQuery(XElement spectrumQueryElement, ProteomeDiscovererVersion version)
            : base(spectrumQueryElement)
        {
            // For version 1.4 the precursor mass attribute is treated as MH+ and the retention
            // time value as minutes; any other version reads them as a neutral mass and seconds.
            if(version == ProteomeDiscovererVersion.OnePointFour)
            {
                double mh = spectrumQueryElement.RequiredAttributeAsNumber(PepXmlFormat.PrecursorNeutralMassAttribute);
                Mz = MassCharge.FromMHPlus(mh, AssumedCharge).MZ;
                RetentionTime = TimeSpan.FromMinutes(spectrumQueryElement.RequiredAttributeAsNumber(PepXmlFormat.RetentionTimeInSecondsAttribute));
            }
            else
            {
                double precursorNeutralMass = spectrumQueryElement.RequiredAttributeAsNumber(PepXmlFormat.PrecursorNeutralMassAttribute);
                Mz = MassCharge.FromMolecularMass(precursorNeutralMass, AssumedCharge).MZ;
                RetentionTime = TimeSpan.FromSeconds(spectrumQueryElement.RequiredAttributeAsNumber(PepXmlFormat.RetentionTimeInSecondsAttribute));
            }
        }

        public override bool Matches(MseDerivedMgfEntry entry)
        {
            // MSe entries need the same charge and exactly equal retention time; m/z must differ
            // by strictly less than 0.0001, so 500.00005 against 500.0 matches but 500.0002 does
            // not.
            return entry.Charge == AssumedCharge
                && entry.RetentionTime == RetentionTime
                && Math.Abs(entry.Mz - Mz) < proteomeDiscovererMassTolerance;
        }

        public override bool Matches(MsmsDerivedMgfEntry entry)
        {
            // MS/MS entries match on charge and scan number with the same m/z tolerance, and allow
            // retention times less than one second apart.
            return entry.Charge == AssumedCharge
                && entry.ScanNumber == StartScan
                && Math.Abs(entry.Mz - Mz) < proteomeDiscovererMassTolerance
                && Math.Abs(entry.RetentionTime.TotalSeconds - RetentionTime.TotalSeconds) < 1;
        }
    }
}
