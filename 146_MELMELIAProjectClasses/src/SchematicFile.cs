/*
 * Keeps one project file together with an ordered list of schematic pages, where page numbers act
 * as keys so a page with an existing number replaces the old one in place. Pages come in through
 * the constructors or the add methods, and ToPdfInfo turns them into per-page rotation entries for
 * the viewer. Equality and hashing cover the file and the pages in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses
{
    public class SchematicFile : IEquatable<SchematicFile>, IProjectFile
    {
        public IEnumerable<SchematicPage> Pages => m_pages;

        public MelmeliaFile File { get; }

        private readonly List<SchematicPage> m_pages = new List<SchematicPage>();

        public SchematicFile(MelmeliaFile file)
        {
            File = file;
        }

        /// <summary>
        /// The copy shares the source's file reference and page objects but gets its own list.
        /// </summary>
        public SchematicFile(SchematicFile other)
        {
            File = other.File;
            AddPages(other.Pages);
        }

        public void AddPage(SchematicPage page)
        {
            // Adding pages 1 and 2, then page 2 rotated 90, overwrites index 1, so the page keeps
            // its position.
            int index = m_pages.FindIndex(p => p.PageNumber == page.PageNumber);
            if (index < 0)
            {
                m_pages.Add(page);
            }
            else
            {
                m_pages[index] = page;
            }
        }

        public void AddPages(IEnumerable<SchematicPage> pages)
        {
            // When the list is empty the pages are appended as given, without the page-number
            // check; otherwise each goes through AddPage so same-numbered pages replace existing
            // ones.
            if (m_pages.Count == 0)
            {
                m_pages.AddRange(pages);
            }
            else
            {
                foreach (var page in pages)
                {
                    AddPage(page);
                }
            }
        }

        public SchematicViewer.PdfInfo ToPdfInfo()
        {
            var info = new SchematicViewer.PdfInfo(File);
            // Rotations become quarter-turn counts, so a page at _180 is sent with Rotation 2.
            info.PageRotations.AddRange(Pages.Select(p => new SchematicViewer.PageRotation { Page = p.PageNumber, Rotation = PageRotationToInt(p.Rotated) }));
            return info;
        }

        public bool Equals(SchematicFile other)
        {
            if (other == null)
            {
                return false;
            }

            // SequenceEqual compares pages in order with SchematicPage.Equals, so the same pages
            // in a different order are not equal.
            return this.File.Equals(other.File) && this.Pages.SequenceEqual(other.Pages);
        }

        public override bool Equals(object obj) => Equals(obj as SchematicFile);

        public override int GetHashCode()
        {
            // The file and then each page are hashed in list order, matching the order-sensitive
            // Equals.
            var toHash = new HashCode();
            toHash.Add(File);
            foreach (var page in m_pages)
            {
                toHash.Add(page);
            }
            return toHash.ToHashCode();
        }

        public void Accept(ProjectFileVisitor visitor) => visitor.Visit(this);

        internal static int PageRotationToInt(SchematicPage.Rotation rotation)
        {
            switch (rotation)
            {
                case SchematicPage.Rotation.None:
                    return 0;
                case SchematicPage.Rotation._90:
                    return 1;
                case SchematicPage.Rotation._180:
                    return 2;
                case SchematicPage.Rotation._270:
                    return 3;
                // Any other value is treated like None.
                default:
                    return 0;
            }
        }

        public override string ToString() => File.ToString();
    }
}
