/*
 * Serializable record of a categorised library file, stored as a LibraryFile element with
 * filename, file type and library id attributes. ToIdentifier turns it back into an
 * XJEaseLibraryIdentifier through a RootIoContext.
 */
using MELMELIA.IO;
using System;
using System.Xml.Serialization;

using MELMELIA.AppsCommon.Categorisation;
using MELMELIA.ProjectClasses;
using MELMELIA.AppsCommon.Properties;

namespace MELMELIA.AppsCommon.Settings
{
    [XmlRoot(ElementName)]
    public class LibraryCategorisationRecord : ICategorisationRecord
    {
        public const string ElementName = "LibraryFile";

        [XmlAttribute("Filename")]
        public string Filename { get; set; }

        [XmlAttribute("Type")]
        public MelmeliaFileType FileType { get; set; }

        /// <summary>
        /// Defaults to LibraryIds.Melmelia, which is kept when the stored XML has no LibraryId
        /// attribute.
        /// </summary>
        [XmlAttribute("LibraryId")]
        public Guid LibraryId { get; set; } = LibraryIds.Melmelia;

        /// <summary>
        /// Has no XML attribute marker, so XmlSerializer writes it as a child element. It keeps the
        /// UnknownLibraryName resource text when none is stored.
        /// </summary>
        public string LibraryName { get; set; } = Resources.UnknownLibraryName;

        public LibraryCategorisationRecord()
        {
        }

        public XJEaseLibraryIdentifier ToIdentifier(RootIoContext ioContext)
        {
            // The library id and name are passed along unchanged, with the file created from
            // Filename and FileType.
            return new XJEaseLibraryIdentifier(ioContext.CreateFile(Filename, FileType), LibraryId, LibraryName);
        }

        IIdentifier ICategorisationRecord.ToIdentifier(RootIoContext ioContext) => ToIdentifier(ioContext);

        public LibraryCategorisationRecord(string filename, MelmeliaFileType type, Guid libraryId, string libraryName)
        {
            Filename = filename;
            FileType = type;
            LibraryId = libraryId;
            LibraryName = libraryName;
        }

        /// <summary>
        /// Leaves the library id and name out of the text.
        /// </summary>
        public override string ToString() => $"{Filename} ({FileType})";
    }
}
