/*
 * Serializable record of a categorised file, stored as a File element with Filename and Type
 * attributes. ToIdentifier turns it back into a FileIdentifier by creating the file through a
 * RootIoContext.
 */
using MELMELIA.IO;
using System.Xml.Serialization;

using MELMELIA.AppsCommon.Categorisation;

namespace MELMELIA.AppsCommon.Settings
{
    [XmlRoot(ElementName)]
    public class FileCategorisationRecord : ICategorisationRecord
    {
        public const string ElementName = "File";

        [XmlAttribute("Filename")]
        public string Filename { get; set; }

        [XmlAttribute("Type")]
        public MelmeliaFileType FileType { get; set; }

        /// <summary>
        /// Parameterless constructor that XmlSerializer needs to create instances while reading.
        /// </summary>
        public FileCategorisationRecord()
        {
        }

        public FileCategorisationRecord(string filename, MelmeliaFileType type)
        {
            Filename = filename;
            FileType = type;
        }

        public FileIdentifier ToIdentifier(RootIoContext ioContext) => new FileIdentifier(ioContext.CreateFile(Filename, FileType));

        /// <summary>
        /// The explicit interface member forwards to the typed ToIdentifier, so callers that only
        /// know ICategorisationRecord get the same FileIdentifier.
        /// </summary>
        IIdentifier ICategorisationRecord.ToIdentifier(RootIoContext ioContext) => ToIdentifier(ioContext);

        public override string ToString() => $"{Filename} ({FileType})";
    }
}
