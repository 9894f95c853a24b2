/*
 * Holds the list of PDF schematic files, each with its own per-page rotation entries. Clone
 * methods rebuild the lists, so adding to or removing from a clone's lists leaves the source's
 * lists unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Utilities;


namespace MELMELIA.ProjectClasses.SchematicViewer
{
    public class PdfInfo
    {
        private PdfInfo()
        {
        }

        private PdfInfo(PdfInfo other)
        {
            Path = other.Path;
            PageRotations = new SerializableList<PageRotation>(other.PageRotations);
        }

        public PdfInfo(string path)
        {
            Path = path;
            PageRotations = new SerializableList<PageRotation>();
        }

        public string Path { get; set; }
        public SerializableList<PageRotation> PageRotations { get; set; }

        public void UpdatePageRotation(int page, int rotation)
        {
            // Removes every entry for the page before appending one, so each page keeps one
            // rotation. Setting page 3 to 90 and then to 180 leaves only (3, 180), at the end of
            // the list.
            PageRotations.RemoveAll(pr => pr.Page == page);
            PageRotations.Add(new PageRotation()
            {
                Page = page,
                Rotation = rotation
            });
        }

        public PdfInfo Clone() => new PdfInfo(this);

        public override string ToString()
        {
            return Path;
        }
    }


    [XmlType("Schematic")]
    public class SchematicInfo
    {
        public SchematicInfo()
        {
            PdfInformation = new SerializableList<PdfInfo>();
        }

        public SchematicInfo(SchematicInfo other) : this()
        {
            // Replaces the empty list made by this() with clones of each PdfInfo.
            PdfInformation = new SerializableList<PdfInfo>(other.PdfInformation.Select(info => info.Clone()));
        }

        public SerializableList<PdfInfo> PdfInformation { get; set; }

        /// <summary>
        /// The given PdfInfo objects go into a new list without being cloned, so later changes to
        /// those objects show up here.
        /// </summary>
        public void UpdatePdfInformation(IEnumerable<PdfInfo> info)
        {
            PdfInformation = new SerializableList<PdfInfo>(info);
        }
        
        public SchematicInfo Clone()
        {
            return new SchematicInfo(this);
        }
    }
}
