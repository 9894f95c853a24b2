/*
 * Serializable record of a categorised logic device, stored as a Logic element with a Filename
 * attribute and DeviceType, Footprint and Namespace child elements. ToIdentifier rebuilds a
 * LogicIdentifier from these fields. It creates the file as a logic file and maps the namespace
 * text either to a built-in namespace or to a custom one.
 */
using System.ComponentModel;
using System.Xml.Serialization;

using MELMELIA.ProjectClasses.Logic;
using MELMELIA.IO;
using System;

using MELMELIA.AppsCommon.Categorisation;

namespace MELMELIA.AppsCommon.Settings
{
    [XmlRoot(ElementName)]
    public class LogicCategorisationRecord : ICategorisationRecord
    {
        public const string ElementName = "Logic";

        [XmlAttribute("Filename")]
        public string Filename { get; set; }

        /// <summary>
        /// Fixed to Logic and ignored by XML serialization, so no type is read or written for this
        /// record.
        /// </summary>
        [XmlIgnore]
        public MelmeliaFileType FileType { get { return MelmeliaFileType.Logic; } }

        [XmlElement("DeviceType")]
        public string DeviceType { get; set; }

        /// <summary>
        /// DefaultValue("") makes XmlSerializer omit the element when Footprint is empty.
        /// </summary>
        [XmlElement("Footprint"), DefaultValue("")]
        public string Footprint { get; set; }

        [XmlElement("Namespace")]
        public string Namespace { get; set; }

        public LogicCategorisationRecord()
        {
        }

        public LogicCategorisationRecord(string filename, string deviceType, string footprint, string ns)
        {
            Filename = filename;
            DeviceType = deviceType;
            // A null footprint or namespace becomes an empty string; deviceType is stored as
            // given.
            Footprint = footprint ?? "";
            Namespace = ns ?? "";
        }

        public LogicIdentifier ToIdentifier(RootIoContext ioContext)
        {
            var file = ioContext.CreateFile(Filename, MelmeliaFileType.Logic);
            // Also guards against null, since a record read from XML without a Footprint element
            // leaves the property null.
            var footPrint = new LogicFootPrint(Footprint ?? "");
            var ns = GetLogicNamespace();

            return new LogicIdentifier(file, DeviceType, footPrint, ns);
        }

        IIdentifier ICategorisationRecord.ToIdentifier(RootIoContext ioContext) => ToIdentifier(ioContext);

        /// <summary>
        /// For example, file a with device type b gives "a/b".
        /// </summary>
        public override string ToString() => Filename + "/" + DeviceType;

        private LDDFileNamespace GetLogicNamespace()
        {
            // Text that parses as a BuiltInNamespace member uses that member's default namespace;
            // Enum.TryParse also accepts numeric text. Anything else, null included, becomes a
            // custom LDDFileNamespace.
            if (Enum.TryParse<LDDFileNamespace.BuiltInNamespace>(Namespace, out var namespaceEnum))
            {
                return LDDFileNamespace.CreateDefault(namespaceEnum);
            }

            return new LDDFileNamespace(Namespace ?? "");
        }
    }
}
