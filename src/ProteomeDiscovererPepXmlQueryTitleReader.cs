/*
 * Finds the MGF spectrum titles that could belong to a pepXML spectrum query. Scan number, charge,
 * precursor mass and retention time are read from the query's attributes, with mass and time
 * interpreted according to the version, and every entry of the MGF file named after the pepXML
 * file is tested against those details. Each matching entry contributes its Sequest-convention
 * title. The MGF file is obtained through a MascotGenericFormatFiles built around the prompt that
 * can ask the user for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using JetBrains.Annotations;

using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class ProteomeDiscovererPepXmlQueryTitleReader : IPepXmlQueryTitleReader
    {
        private static readonly XName startScanAttribute = "start_scan";
        private static readonly XName precursorNeutralMassAttribute = "precursor_neutral_mass";
        private static readonly XName assumedChargeAttribute = "assumed_charge";
        private static readonly XName retentionTimeInSecondsAttribute = "retention_time_sec";
        private readonly ProteomeDiscovererVersion version;
        private readonly string mgfFileName;
        private readonly MascotGenericFormatFiles mgfFiles;

        public ProteomeDiscovererPepXmlQueryTitleReader(IAskForMgfFile mgfFinder, IPepXmlFileInfo pepXmlFileInfo, ProteomeDiscovererVersion version)
        {
            this.version = version;
            // For "sample.pep.xml" the name without extension is "sample.pep", and changing its
            // extension gives "sample.mgf"; "run.xml" likewise becomes "run.mgf".
            mgfFileName = Path.ChangeExtension(Path.GetFileNameWithoutExtension(pepXmlFileInfo.Name), ".mgf");
            mgfFiles = new MascotGenericFormatFiles(mgfFinder);
        }

        public IEnumerable<string> PossibleTitles(XElement spectrumQuery)
        {
            // Attribute reading runs outside the try, so any exception it raises reaches the
            // caller rather than producing an empty result.
            var queryDetails = ExtractQueryMatchingDetails(spectrumQuery, version);

            try
            {
                var mgfFile = mgfFiles.File(mgfFileName);

                if (mgfFile == null)
                {
                    // A null from the lookup, meaning no MGF file was obtained, is turned into an
                    // exception instead of an empty list of titles.
                    throw SkipFileException.CreateMissingMgfException();
                }

                // The query runs only when the caller enumerates it, and AsParallel without
                // AsOrdered means matching titles can come back in any order.
                return mgfFile.Entries
                              .AsParallel()
                              // For each scan in each MGF file, we check if precursor pair (mass/charge, and retention time) matches up with what we're looking for
                              .Where(entry => entry.Matches(queryDetails.MassCharge.MZ, queryDetails.Charge, queryDetails.StartScan, queryDetails.RetentionTime))
                              .Select(entry => entry.SequestConventionTitle);
            }
            catch (InvalidOperationException)
            {
                // An InvalidOperationException thrown while obtaining the MGF file or building the
                // query gives an empty list of titles instead of an error.
                return Enumerable.Empty<string>();
            }
        }

        private static QueryMatchingDetails ExtractQueryMatchingDetails(XElement spectrumQuery, ProteomeDiscovererVersion version)
        {
            // The casts to int drop any fractional part, so an attribute value of 2.0 becomes 2.
            int startScanNumber = (int)spectrumQuery.RequiredAttributeAsNumber(startScanAttribute);
            int chargeState = (int)spectrumQuery.RequiredAttributeAsNumber(assumedChargeAttribute);
            double precursorMass = spectrumQuery.RequiredAttributeAsNumber(precursorNeutralMassAttribute);

            MassCharge precursorMassCharge;
            TimeSpan retentionTime;

            // For version 1.4 the mass is treated as an MH+ value and the retention time attribute
            // as minutes, so 30.5 means 30.5 minutes; other versions treat the mass as a neutral
            // molecular mass and the same 30.5 as seconds.
            if (version == ProteomeDiscovererVersion.OnePointFour)
            {
                precursorMassCharge = MassCharge.FromMHPlus(precursorMass, chargeState);
                retentionTime = TimeSpan.FromMinutes(spectrumQuery.RequiredAttributeAsNumber(retentionTimeInSecondsAttribute));
            }
            else
            {
                precursorMassCharge = MassCharge.FromMolecularMass(precursorMass, chargeState);
                retentionTime = TimeSpan.FromSeconds(spectrumQuery.RequiredAttributeAsNumber(retentionTimeInSecondsAttribute));
            }
            return new QueryMatchingDetails(startScanNumber, precursorMassCharge, chargeState, retentionTime);
        }

        /// <summary>
        /// Immutable bundle of the four values each MGF entry is compared against; the charge is
        /// kept on its own as well as being used in the mass-to-charge conversion.
        /// </summary>
        private class QueryMatchingDetails
        {
            private readonly int startScan;
            private readonly MassCharge massCharge;
            private readonly int charge;
            private readonly TimeSpan retentionTime;

            public QueryMatchingDetails(int startScan, MassCharge massCharge, int charge, TimeSpan retentionTime)
            {
                this.massCharge = massCharge;
                this.retentionTime = retentionTime;
                this.startScan = startScan;
                this.charge = charge;
            }

            public int StartScan
            {
                get { return startScan; }
            }

            public int Charge
            {
                get { return charge; }
            }

            public MassCharge MassCharge
            {
                get { return massCharge; }
            }

            public TimeSpan RetentionTime
            {
                get { return retentionTime; }
            }
        }
    }
}
