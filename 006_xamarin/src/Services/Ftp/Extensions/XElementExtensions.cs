/*
 * Returns an element's attribute value as a string, or null when the attribute is absent, instead
 * of reading Value from a missing attribute.
 */
using System.Xml.Linq;

namespace QuavaRel.DiagnosticApp.Core.Services.Ftp.Extensions
{
    public static class XElementExtensions
    {
        public static string GetAttributeValue(this XElement element, XName name)
        {
            var attribute = element.Attribute(name);
            return attribute == null ? null : attribute.Value;
        }
    }
}
