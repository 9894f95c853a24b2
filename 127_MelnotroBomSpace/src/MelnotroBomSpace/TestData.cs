/*
 * Maps the XML attributes Key and Separator onto Parameter.Name and Value for XmlSerializer, and
 * holds shared static arrays.
 */
using System.Xml.Serialization;

namespace MelnotroBomSpace
{
    public class Parameter
    {
        [XmlAttribute("Key")]
        public string Name { get; set; }

        [XmlAttribute("Separator")]
        public string Value { get; set; }
    }

    class MelnotroConstants
    {
        public static int[] ReadersComponentKind = { 6, 0 };
        public static Parameter[] bom_parameters;
    }
}
