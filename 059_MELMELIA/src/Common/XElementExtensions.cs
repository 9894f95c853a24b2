using System.Xml.Linq;

namespace MELMELIA.Common
{
    public static class XElementExtensions
    {
        /// <summary>
        /// Get the value of an attribute within a single element, as a string.
        /// </summary>
        /// <param name="element">XML element to search within</param>
        /// <param name="attributeName">The name of the attribute</param>
        /// <param name="defaultValue">A default value to return if the attribute is not present</param>
        public static string GetAttributeValue(this XElement element, string attributeName, string defaultValue = null)
        {
            var attribute = element.Attribute(attributeName);
            // An attribute that is present but empty returns "", not the default.
            return attribute != null ? attribute.Value : defaultValue;
        }
    }
}
