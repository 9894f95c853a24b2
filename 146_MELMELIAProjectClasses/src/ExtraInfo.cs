/*
 * Defines small XML-serializable records for chains, PDD files, devices and device files, each
 * under its own element name. Three of them implement IHasKey, using the filename or device
 * reference as the key, so they can be held in keyed collections.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses
{
    [XmlType(TypeName = "JtagChain")]
    public class ExtraChainInfo
    {
        [XmlAttribute]
        public int Index { get; set; }
        
        [XmlAttribute]
        public string Name { get; set; }
        
        /// <summary>
        /// XmlSerializer creates instances through this parameterless constructor before filling
        /// the attributes.
        /// </summary>
        public ExtraChainInfo() {}
        public ExtraChainInfo(int index, string name)
        {
            Index = index;
            Name = name;
        }
    }

    [XmlType(TypeName = "PddFile")]
    public class ExtraPddInfo : IHasKey
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_filename;

        [XmlAttribute]
        public string Filename
        {
            [DebuggerStepThrough]
            get { return m_filename; }
            set { m_filename = value; }
        }
        
        /// <summary>
        /// Kept out of the XML because it only mirrors Filename.
        /// </summary>
        [XmlIgnore]
        public string Key => Filename;
        
        public ExtraPddInfo()
        {
        }
        public ExtraPddInfo(string filename)
        {
            Filename = filename;
        }
    }

    [XmlType(TypeName = "Device")]
    public class ExtraDeviceInfo : IHasKey
    {
        [XmlAttribute]
        public string Reference { get; set; }

        [XmlIgnore]
        public string Key => Reference;

        /// <summary>
        /// Note starts as an empty string. DefaultValue("") lets the serializer omit it when empty,
        /// and an absent Note element reads back as empty.
        /// </summary>
        [DefaultValue("")]
        public string Note { get; set; } = "";
        
        public ExtraDeviceInfo()
        {
        }
        public ExtraDeviceInfo(string deviceReference)
        {
            Reference = deviceReference;
        }
    }
    
    [XmlType(TypeName = "DeviceFile")]
    public class ExtraDeviceFileInfo : IHasKey
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string m_filename;

        [XmlAttribute]
        public string Filename
        {
            [DebuggerStepThrough]
            get { return m_filename; }
            set { m_filename = value; }
        }
        
        [XmlIgnore]
        public string Key => Filename;
        
        public ExtraDeviceFileInfo()
        {
        }
        public ExtraDeviceFileInfo(string filename)
        {
            Filename = filename;
        }
    }
}
