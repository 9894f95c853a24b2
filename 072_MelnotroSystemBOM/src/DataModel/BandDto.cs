/*
 * XML band record whose index and caption are both read and written as attributes.
 */
using System;
using System.Xml.Serialization;
namespace Melnotro.SystemBOM.DataModel
{
    [Serializable]
    public sealed class BandDto
    {
        [XmlAttribute(AttributeName = "Index")]
        public int Index { get; set; }

        [XmlAttribute(AttributeName = "Caption")]
        public string Caption { get; set; }
    }
}
