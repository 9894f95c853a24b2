/*
 * Identifies a BOM column by a name and a BomDataType, with ready-made instances for the standard
 * types whose names come from GetOutputFormat. Two fields are equal only when both type and name
 * match, case-sensitively; hashing uses the name alone, which stays consistent with that equality.
 * Through IXmlSerializable the pair is written as Name and DataType child elements, and ReadXml
 * reads them back in that order.
 */
namespace MELMELIA.NetClasses
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using MELMELIA.Common;

    public class BomField : IEquatable<BomField>, IXmlSerializable
    {
        private const string NameElement = "Name";
        private const string DataTypeElement = "DataType";

        [XmlIgnore]
        public static readonly BomField None = new BomField(BomDataType.None);

        [XmlIgnore]
        public static readonly BomField Reference = new BomField(BomDataType.Reference);

        [XmlIgnore]
        public static readonly BomField Value = new BomField(BomDataType.Value);

        [XmlIgnore]
        public static readonly BomField Description = new BomField(BomDataType.Description);

        [XmlIgnore]
        public static readonly BomField Footprint = new BomField(BomDataType.Footprint);

        [XmlIgnore]
        public static readonly BomField PartNumber = new BomField(BomDataType.PartNumber);

        [XmlIgnore]
        public static readonly BomField Unfitted = new BomField(BomDataType.Unfitted);

        public string Name { get; private set; }

        public BomDataType DataType { get; private set; }

        /// <summary>
        /// The parameterless form gives XML serialization an instance to fill, starting as "None"
        /// with no data type.
        /// </summary>
        public BomField()
            : this("None", BomDataType.None)
        {
        }

        public BomField(string name)
            : this(name, BomDataType.None)
        {
        }

        public BomField(BomDataType dataType)
            : this(OutputFormatEnumExtensions.GetOutputFormat(dataType), dataType)
        {
        }

        public BomField(BomField field)
            : this(field?.Name, field?.DataType ?? BomDataType.None)
        {
        }

        /// <summary>
        /// Every constructor path runs the guard on the name; ReadXml sets Name directly and does
        /// not go through it.
        /// </summary>
        private BomField(string name, BomDataType dataType)
        {
            Guard.AgainstNullOrEmptyString(name, nameof(name));
            this.Name = name;
            this.DataType = dataType;
        }

        public override bool Equals(object obj) => this.Equals(obj as BomField);

        public override int GetHashCode() => this.Name.GetHashCode();

        public override string ToString() => this.Name;

        public bool Equals(BomField other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (other == null)
            {
                return false;
            }

            if (this.DataType != other.DataType)
            {
                return false;
            }

            // Culture-invariant and case-sensitive, whereas BomFieldDataCollection looks names up
            // ignoring case.
            if (!string.Equals(this.Name, other.Name, StringComparison.InvariantCulture))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles null on either side: two nulls are equal, and a null left side is never equal to
        /// an instance.
        /// </summary>
        public static bool operator ==(BomField a, BomField b)
        {
            if (!(a is null))
            {
                return a.Equals(b);
            }

            return b is null;
        }

        public static bool operator !=(BomField a, BomField b)
        {
            return !(a == b);
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Starts on the wrapper element or on its Name child. An empty element leaves the current
        /// value, as does DataType text that doesn't parse as a BomDataType; the wrapper's end tag
        /// is read last.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (!reader.IsStartElement(NameElement))
            {
                reader.ReadToDescendant(NameElement);
            }

            if (reader.IsStartElement(NameElement) && !reader.IsEmptyElement)
            {
                this.Name = reader.ReadElementContentAsString(NameElement, string.Empty);
            }

            if (!reader.IsStartElement(DataTypeElement))
            {
                reader.ReadToNextSibling(DataTypeElement);
            }

            var dataTypeString = string.Empty;
            if (reader.IsStartElement(DataTypeElement) && !reader.IsEmptyElement)
            {
                dataTypeString = reader.ReadElementContentAsString(DataTypeElement, string.Empty);
            }

            if (Enum.TryParse(dataTypeString, out BomDataType parsed))
            {
                this.DataType = parsed;
            }

            reader.ReadEndElement();
        }

        /// <summary>
        /// Writes Name before DataType, the order in which ReadXml reads them.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteElementString(NameElement, this.Name);
            writer.WriteElementString(DataTypeElement, this.DataType.ToString());
        }
    }
}
