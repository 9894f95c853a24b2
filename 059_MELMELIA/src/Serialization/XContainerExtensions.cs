/*
 * Deserializes an XDocument or XElement into T by reading it through an XmlReader with a new
 * XmlSerializer for T.
 */
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace MELMELIA.Serialization
{
    public static class XContainerExtensions
    {
        public static T Deserialize<T>(this XContainer xcontainer)
        {
            using (XmlReader reader = xcontainer.CreateReader())
            {
                var serializer = new XmlSerializer(typeof(T));
                return (T) serializer.Deserialize(reader);
            }
        }
    }
}
