/*
 * Parses numbers with the invariant culture, so "1.5" reads the same whatever the machine's
 * locale; badly formed input throws from the framework Parse methods.
 */
using System.Globalization;

namespace ProteomeDiscovererPepXml
{
    internal static class ProteomeDiscovererParsing
    {
        public static double ParseDouble(string value)
        {
            return double.Parse(value, CultureInfo.InvariantCulture);
        }

        public static int ParseInt(string value)
        {
            return int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
