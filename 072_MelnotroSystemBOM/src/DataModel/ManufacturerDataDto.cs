/*
 * XML shape of one manufacturer entry: a MANUFACTURERDATA element that carries the scalar fields
 * as attributes and holds a nested SUPPLIERS list of SUPPLIERDATA elements.
 */
using System;
using System.Xml.Serialization;
namespace Melnotro.SystemBOM.DataModel
{
    [Serializable]
    [XmlRoot(ElementName = "MANUFACTURERDATA")]
    public sealed class ManufacturerDataDto
    {
        [XmlAttribute(AttributeName = "Name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "MPN")]
        public string Mpn { get; set; }

        [XmlAttribute(AttributeName = "Rank")]
        public uint Rank { get; set; }

        /// <summary>
        /// XmlSerializer reads and writes this enum as its member name.
        /// </summary>
        [XmlAttribute(AttributeName = "LifecycleStatus")]
        public LifecycleStatusId LifecycleStatus { get; set; }

        [XmlAttribute(AttributeName = "ManufacturerURL")]
        public string ManufacturerUrl { get; set; }

        [XmlAttribute(AttributeName = "PhotoURL")]
        public string PhotoUrl { get; set; }

        [XmlAttribute(AttributeName = "Packaging")]
        public string Packaging { get; set; }

        /// <summary>
        /// When the array is null, no SUPPLIERS element is written.
        /// </summary>
        [XmlArray(ElementName = "SUPPLIERS")]
        [XmlArrayItem(ElementName = "SUPPLIERDATA")]
        public SupplierDataDto[] Suppliers { get; set; }
    }
}
