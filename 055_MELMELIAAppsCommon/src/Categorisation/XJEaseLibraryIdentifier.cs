/*
 * Identifies a categorisation by a library file plus the library's id and name. The constructor
 * reduces the file to its bare name when the project file name is a valid path. It substitutes a
 * resource string for a missing library name and keeps the path, type and IO context. The display
 * name and the compacted text append the library name in parentheses, and the persisted record
 * carries both. Equality needs a matching file name and library id.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.AppsCommon.Properties;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.Categorisation
{
    [DebuggerDisplay("{DisplayName}")]
    public class XJEaseLibraryIdentifier : IIdentifier, IEquatable<IIdentifier>
    {
        public MelmeliaFile File { get; }

        /// <summary>
        /// The constructor replaces an empty library name, so the plain-file-name branch is reached
        /// only if Resources.UnknownLibraryName is itself empty.
        /// </summary>
        public string DisplayName =>
            string.IsNullOrEmpty(LibraryName)
                ? File.FileName
                : File.FileName + " (" + LibraryName + ")";

        public Guid LibraryId { get; }
        public string LibraryName { get; }

        public XJEaseLibraryIdentifier(MelmeliaFile value, Guid libraryId, string libraryName)
        {
            string fileName;

            // For example, a valid project file name such as "libs\x.bsd" becomes "x.bsd";
            // otherwise FileName is kept as it is.
            if (PathUtils.IsPathValid(value.ProjectFileName))
                fileName = Path.GetFileName(value.ProjectFileName);
            else
                fileName = value.FileName;

            File = new MelmeliaFile(fileName, value.FilePath, value.Type, value.IoContext);
            LibraryId = libraryId;
            LibraryName = string.IsNullOrEmpty(libraryName) ? Resources.UnknownLibraryName : libraryName;
        }

        public string CompactText(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            string text;

            // Only the file part is shortened and the library suffix is kept whole, so the text
            // can remain wider than widthAvailable once numChars reaches zero.
            do
            {
                var fileName = PathUtils.Compact(File.FileName, numChars);
                text = string.IsNullOrEmpty(LibraryName) ? fileName : fileName + " (" + LibraryName + ")";

                var sz = TextRenderer.MeasureText(text, font);
                var textWidth = sz.Width;
                textHeight = sz.Height;

                if (textWidth <= widthAvailable)
                    break;

                numChars--;
            }
            while (numChars > 0);

            return text;
        }

        public void Accept(IIdentifierVisitor visitor)
        {
            visitor.VisitLibraryIdentifier(this);
        }

        public LibraryCategorisationRecord ToCategorisationRecord()
        {
            // LibraryName is saved as resolved, so an unknown library is stored with the
            // Resources.UnknownLibraryName text.
            return new LibraryCategorisationRecord(File.FileName, File.Type, LibraryId, LibraryName);
        }

        ICategorisationRecord IIdentifier.ToCategorisationRecord()
        {
            return ToCategorisationRecord();
        }

        public bool Equals(IIdentifier other)
        {
            // The library name is ignored here: the same file name under PathUtils.PathsEqual and
            // the same LibraryId are enough.
            return other is XJEaseLibraryIdentifier id
                && (PathUtils.PathsEqual(File.FileName, id.File.FileName) && LibraryId == id.LibraryId);
        }
    }
}
