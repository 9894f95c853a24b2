/*
 * XML-serialized extra data for one board, keyed by its Name. The constructors fill every settable
 * collection and info object, so a board built in code starts with empty lists rather than nulls.
 * Clone builds a new board through the same constructor.
 */
namespace MELMELIA.ProjectClasses.Developer
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using System.ComponentModel;

    using MELMELIA.Collections;

    using MELMELIA.ProjectClasses.SchematicViewer;

    [XmlType("Board")]
    public class ExtraBoardInfo : IHasKey
    {
        [XmlAttribute]
        public string Name { get; set; }

        public string Description { get; set; }

        [XmlElement("Devices")]
        public SerializableList<ExtraDeviceInfo> Devices { get; set; }

        [XmlElement("Connections")]
        public SerializableList<ExtraConnectionInfo> Connections { get; set; }

        /// <summary>
        /// There is no setter, so the serializer adds items into this existing list when reading.
        /// </summary>
        [XmlArray("UnprobeableDevices")]
        public List<string> UnprobeableDevices { get; } = new List<string>();

        public BomInfo BomInfo { get; set; }

        public bool GeneratedNetlist { get; set; }

        public SerializableList<string> SchematicFiles { get; set; }

        public SchematicInfo SchematicInfo { get; set; }

        public SerializableList<ExtraConstantPinInfo> ConstantPins { get; set; }

        /// <summary>
        /// The serializer omits this element when it is false.
        /// </summary>
        [DefaultValue(false)]
        public bool UnprobeableDevicesSet { get; set; }

        [XmlIgnore]
        public string Key { get { return Name; } }

        /// <summary>
        /// Needed by XmlSerializer. Name starts as null, so Key is null until Name is set.
        /// </summary>
        public ExtraBoardInfo() 
            : this(null, "")
        {}

        public ExtraBoardInfo(string name) 
            : this(name, "")
        {}

        public ExtraBoardInfo(string name, string desc)
        {
            this.Name = name;
            this.Description = desc;
            this.Devices = new SerializableList<ExtraDeviceInfo>();
            this.Connections = new SerializableList<ExtraConnectionInfo>();
            this.BomInfo = new BomInfo();
            this.SchematicFiles = new SerializableList<string>();
            this.SchematicInfo = new SchematicInfo();
            this.ConstantPins = new SerializableList<ExtraConstantPinInfo>();
        }

        public ExtraBoardInfo Clone()
        {
            // Devices, Connections and ConstantPins get new lists built from the current ones, and
            // BomInfo is assigned as is. SchematicFiles and SchematicInfo keep the constructor's
            // fresh values, UnprobeableDevices is empty, and GeneratedNetlist and
            // UnprobeableDevicesSet are false.
            return new ExtraBoardInfo(Name, Description) { 
                Devices = new SerializableList<ExtraDeviceInfo>(Devices),
                Connections = new SerializableList<ExtraConnectionInfo>(Connections),
                BomInfo = BomInfo,
                ConstantPins = new SerializableList<ExtraConstantPinInfo>(ConstantPins)
            };
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
