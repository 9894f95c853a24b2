using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Melnotro.SystemBOM.DataModel
{
    /// <summary>
    /// Serializes a row by hand: each parameter becomes an attribute of the row element, and
    /// manufacturers become a nested element list.
    /// </summary>
    [Serializable]
    public sealed class RowDto : IXmlSerializable
    {
        /// <summary>
        /// Parameter names match without regard to case, so attributes that differ only in case
        /// overwrite one another on read.
        /// </summary>
        public Dictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        [XmlArray(ElementName = "MANUFACTURERS")]
        [XmlArrayItem(ElementName = "MANUFACTURERDATA")]
        public ManufacturerDataDto[] Manufacturers { get; set; }

        /// <summary>
        /// This is built once and reused, because constructing an XmlSerializer is costly.
        /// </summary>
        private static readonly XmlSerializer ManufacturerSerializer = new XmlSerializer(typeof(ManufacturerDataDto));

        /// <summary>
        /// This method is reserved and should not be used. When implementing the IXmlSerializable interface, you should return null from this method, and instead, if specifying a custom schema is required, apply the <see cref="T:System.Xml.Serialization.XmlSchemaProviderAttribute"/> to the class.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Xml.Schema.XmlSchema"/> that describes the XML representation of the object that is produced by the <see cref="M:System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter)"/> method and consumed by the <see cref="M:System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader)"/> method.
        /// </returns>
        public XmlSchema GetSchema() => null;

        /// <summary>
        /// Generates an object from its XML representation.
        /// </summary>
        /// <param name="reader">The <see cref="T:System.Xml.XmlReader"/> stream from which the object is deserialized. </param>
        public void ReadXml(XmlReader reader)
        {
            // Attributes
            if (reader.MoveToFirstAttribute())
            {
                // Every attribute is taken as a parameter, and a later duplicate name replaces the
                // earlier value.
                do
                {
                    Parameters[reader.Name] = reader.Value;
                }
                while (reader.MoveToNextAttribute());
            }
            // The reader has to be back on the element before ReadContent can check IsEmptyElement
            // and the depth.
            reader.MoveToElement();

            // Elements
            reader.ReadContent(elementName =>
            {
                // ToArray forces the lazy collection to be read now, while the reader sits on this
                // element. Other child elements are passed over.
                if (elementName == "MANUFACTURERS")
                    Manufacturers = reader.ReadCollection<ManufacturerDataDto>("MANUFACTURERDATA", ManufacturerSerializer).ToArray();
            });
        }

        /// <summary>
        /// Converts an object into its XML representation.
        /// </summary>
        /// <param name="writer">The <see cref="T:System.Xml.XmlWriter"/> stream to which the object is serialized. </param>
        public void WriteXml(XmlWriter writer)
        {
            // Attributes
            foreach (KeyValuePair<string, string> p in Parameters)
                writer.WriteAttributeString(p.Key, p.Value);

            // Elements
            if (Manufacturers?.Length > 0)
            {
                // The wrapper is written only when there is at least one manufacturer, so both
                // null and empty come back as null.
                writer.WriteStartElement("MANUFACTURERS");
                foreach (ManufacturerDataDto m in Manufacturers)
                    ManufacturerSerializer.Serialize(writer, m);
                writer.WriteEndElement();
            }
        }
    }
}
