// Stand-in for the host application's import library, which cannot be had: one spectrum of an MGF file.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MsmsImportExport
{
    /// <summary>
    /// An MS/MS spectrum of an MGF file with its precursor m/z, charge, scan and retention time.
    /// </summary>
    public class MascotGenericFormatEntry
    {
        private const double mzTolerance = 0.0001;
        private readonly string title;
        private readonly double mz;
        private readonly double charge;
        private readonly double scan;
        private readonly double retentionTimeInSeconds;

        private MascotGenericFormatEntry(string title, double mz, double charge, double scan, double retentionTimeInSeconds)
        {
            this.title = title;
            this.mz = mz;
            this.charge = charge;
            this.scan = scan;
            this.retentionTimeInSeconds = retentionTimeInSeconds;
        }

        /// <summary>
        /// The TITLE of the spectrum.
        /// </summary>
        public string SequestConventionTitle
        {
            get { return title; }
        }

        /// <summary>
        /// Same charge and scan, m/z within 0.0001 and retention time within, not including, one second.
        /// </summary>
        public bool Matches(double mz, int charge, int startScan, TimeSpan retentionTime)
        {
            return this.charge == charge
                && scan == startScan
                && Math.Abs(this.mz - mz) < mzTolerance
                && Math.Abs(retentionTimeInSeconds - retentionTime.TotalSeconds) < 1;
        }

        /// <summary>
        /// A missing number is NaN, so that the entry matches nothing.
        /// </summary>
        internal static MascotGenericFormatEntry FromFields(IDictionary<string, string> fields)
        {
            string title;
            fields.TryGetValue("TITLE", out title);
            return new MascotGenericFormatEntry(
                title,
                Number(fields, "PEPMASS"),
                Number(fields, "CHARGE"),
                Number(fields, "SCANS"),
                Number(fields, "RTINSECONDS"));
        }

        /// <summary>
        /// The first number of the field: PEPMASS may be followed by an intensity, CHARGE by its sign.
        /// </summary>
        private static double Number(IDictionary<string, string> fields, string name)
        {
            string value;
            if (!fields.TryGetValue(name, out value))
            {
                return double.NaN;
            }
            var firstNumber = value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[0].TrimEnd('+');
            return double.Parse(firstNumber, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
