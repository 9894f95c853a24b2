namespace Melnotro.SystemBOM.DataModel
{
    using System;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Root of the exchanged file; element names come from ElementName, so renaming a constant
    /// changes the file format.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = ElementName.Grid)]
    public sealed class SystemBomDto
    {
        [XmlAttribute(AttributeName = "ExportVersion")]
        public string ExportVersion { get; set; }

        /// <summary>
        /// Unsigned, so a negative quantity in the file fails to load.
        /// </summary>
        [XmlAttribute(AttributeName = "ProductionQuantity")]
        public uint ProductionQuantity { get; set; }

        [XmlAttribute(AttributeName = "Currency")]
        public string Currency { get; set; }

        [XmlAttribute(AttributeName = "MultiVariant")]
        public bool MultiVariant { get; set; }

        [XmlAttribute(AttributeName = "ActualPriceTotal")]
        public double ActualPriceTotal { get; set; }

        [XmlAttribute(AttributeName = "ActualPricePerBoard")]
        public double ActualPricePerBoard { get; set; }

        [XmlAttribute(AttributeName = "TargetPriceTotal")]
        public double TargetPriceTotal { get; set; }

        [XmlAttribute(AttributeName = "TargetPricePerBoard")]
        public double TargetPricePerBoard { get; set; }

        /// <summary>
        /// An absent BANDS element leaves the array null, while an empty one gives a zero-length
        /// array; callers must handle both.
        /// </summary>
        [XmlArray(ElementName = ElementName.Bands)]
        [XmlArrayItem(ElementName = ElementName.Band)]
        public BandDto[] Bands { get; set; }

        [XmlArray(ElementName = ElementName.Columns)]
        [XmlArrayItem(ElementName = ElementName.Column)]
        public ColumnDto[] Columns { get; set; }

        [XmlArray(ElementName = ElementName.Rows)]
        [XmlArrayItem(ElementName = ElementName.Row)]
        public RowDto[] Rows { get; set; }

        /// <summary>
        /// Loads a SystemBOM from a stream.
        /// </summary>
        /// <param name="stream">The stream containing the data.</param>
        /// <returns>A SystemBOM data model.</returns>
        public static SystemBomDto Load(Stream stream)
        {
            // A fresh serializer per call; the framework caches the generated assembly for this
            // constructor, so repeated loads do not keep generating code.
            var serializer = new XmlSerializer(typeof(SystemBomDto));
            // Throws InvalidOperationException when the root element is not GRID or an attribute
            // value cannot be parsed, such as a non-numeric price.
            return (SystemBomDto)serializer.Deserialize(stream);
        }

        /// <summary>
        /// Loads a SystemBOM from a text reader.
        /// </summary>
        /// <param name="reader">The text reader containing the data.</param>
        /// <returns>A SystemBOM data model.</returns>
        public static SystemBomDto Load(TextReader reader)
        {
            var serializer = new XmlSerializer(typeof(SystemBomDto));
            return (SystemBomDto)serializer.Deserialize(reader);
        }

        /// <summary>
        /// Saves a SystemBOM to a stream.
        /// </summary>
        /// <param name="stream">A stream for storing the data.</param>
        public void Save(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(SystemBomDto));
            // Writes with the serializer's default encoding and namespaces; the stream is left
            // open.
            serializer.Serialize(stream, this);
        }
    }
}
