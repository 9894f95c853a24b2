using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MELMELIA.Serialization;

namespace MELMELIA.ProjectClasses
{
    // This class provides serialization features that allow for element and attributes that are not explicitly
    // mapped to properties. This can be used for future proofing.
    public class FutureProofSerializationBase : ICanSerialize
    {
        private XmlAttribute[] m_unknownAttributes;

        [XmlAnyAttribute]
        public XmlAttribute[] UnknownAttributes
        {
            get
            {
                return m_unknownAttributes;
            }
            set
            {
                if (value == null)
                {
                    m_unknownAttributes = null;
                }
                else
                {
                    // Attributes with the xsi prefix are dropped because the serializer writes
                    // those itself; keeping them would duplicate them on save.
                    m_unknownAttributes = value.Where(a => a.Prefix != "xsi").ToArray();
                }
            }
        }

        [XmlAnyElement]
        public XmlElement[] UnknownElements { get; set; }
    }
}
