// Stand-in for the host application's import library, which cannot be had: reading required attributes.
using System;
using System.Globalization;
using System.Xml.Linq;

namespace MsmsImportExport
{
    public static class XElementExtensions
    {
        public static XAttribute RequiredAttribute(this XElement element, XName attributeName)
        {
            var attribute = element.Attribute(attributeName);
            if (attribute == null)
            {
                throw new FormatException(String.Format(CultureInfo.CurrentCulture,
                    "The {0} element has no {1} attribute.", element.Name.LocalName, attributeName));
            }
            return attribute;
        }

        public static double RequiredAttributeAsNumber(this XElement element, XName attributeName)
        {
            return double.Parse(element.RequiredAttribute(attributeName).Value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
