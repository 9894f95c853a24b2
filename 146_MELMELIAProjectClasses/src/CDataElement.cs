/*
 * Lets a string be written by XmlSerializer as a CDATA section. Value is skipped by the
 * serializer, while CData turns it into one CDATA node on output and reads it back from the first
 * node on input. Implicit conversions let the wrapper and string stand in for each other, mapping
 * null to null.
 */
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace MELMELIA.ProjectClasses
{
    public class CDataElement
    {
        [XmlIgnore]
        public string Value
        {
            get;
            set;
        }

        [XmlText, EditorBrowsable(EditorBrowsableState.Never)]
        public XmlNode[] CData
        {
            get
            {
                // A null Value yields no nodes, so no text is written.
                if (Value == null)
                {
                    return null;
                }

                XmlDocument doc = m_document;
                if (doc == null)
                {
                    doc = m_document = new XmlDocument();
                }
                return new XmlNode[] { doc.CreateCDataSection(Value) };
            }
            set
            {
                if (value == null)
                {
                    // Reading no nodes gives an empty string rather than null.
                    Value = "";
                    return;
                }
                Value = value[0].Value;
            }
        }

        public static implicit operator string(CDataElement element)
        {
            return element == null ? null : element.Value;
        }

        public static implicit operator CDataElement(string value)
        {
            return value == null ? null : new CDataElement() { Value = value };
        }

        public override string ToString()
        {
            return Value;
        }

        XmlDocument m_document;
    }

}
