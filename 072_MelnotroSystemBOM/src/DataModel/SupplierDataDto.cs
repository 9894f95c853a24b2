/*
 * Carries one supplier offer for a part as a flat set of XML attributes read and written by
 * XmlSerializer, with SPN and SupplierURL mapped onto C#-cased property names.
 */
namespace Melnotro.SystemBOM.DataModel
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public sealed class SupplierDataDto
    {
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "SPN")]
        public string Spn { get; set; }

        [XmlAttribute(AttributeName = "Pinned")]
        public bool Pinned { get; set; }

        /// <summary>
        /// Being uint, a negative Priority value in the XML makes deserialization fail.
        /// </summary>
        [XmlAttribute(AttributeName = "Priority")]
        public uint Priority { get; set; }

        /// <summary>
        /// XmlSerializer treats a public bool named after another member plus Specified as the
        /// switch for whether that member is written, and sets it on reading.
        /// </summary>
        [XmlAttribute(AttributeName = "StockSpecified")]
        public bool StockSpecified { get; set; }

        [XmlAttribute(AttributeName = "Stock")]
        public int Stock { get; set; }

        [XmlAttribute(AttributeName = "LastUpdateSpecified")]
        public bool LastUpdateSpecified { get; set; }

        [XmlAttribute(AttributeName = "LastUpdate")]
        public DateTime LastUpdate { get; set; }

        [XmlAttribute(AttributeName = "SupplierURL")]
        public string SupplierUrl { get; set; }

        [XmlAttribute(AttributeName = "OrderQuantity")]
        public int OrderQuantity { get; set; }

        [XmlAttribute(AttributeName = "UnitPrice")]
        public double UnitPrice { get; set; }

        [XmlAttribute(AttributeName = "OrderPrice")]
        public double OrderPrice { get; set; }

        [XmlAttribute(AttributeName = "Currency")]
        public string Currency { get; set; }

        [XmlAttribute(AttributeName = "Packaging")]
        public string Packaging { get; set; }
    }
}
