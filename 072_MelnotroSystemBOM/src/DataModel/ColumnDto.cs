/*
 * XML description of one BOM column with every field as an attribute: Name is the key that rows
 * use for the value, Caption is the original parameter name, Alias is an optional alternate label,
 * and the rest place the column by band, row, column index and width.
 */
using System;
using System.Xml.Serialization;
namespace Melnotro.SystemBOM.DataModel
{
    [Serializable]
    public sealed class ColumnDto
    {
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "Caption")]
        public string Caption { get; set; }

        [XmlAttribute(AttributeName = "Alias")]
        public string Alias { get; set; }

        [XmlAttribute(AttributeName = "Index")]
        public int Index { get; set; }

        [XmlAttribute(AttributeName = "BandIndex")]
        public int BandIndex { get; set; }

        [XmlAttribute(AttributeName = "RowIndex")]
        public int RowIndex { get; set; }

        [XmlAttribute(AttributeName = "ColIndex")]
        public int ColIndex { get; set; }

        [XmlAttribute(AttributeName = "Width")]
        public int Width { get; set; }
    }
}
