using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.IO;

using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.Identifiers
{
    /// <summary>
    /// An <see cref="IIdentifier"/> that refers to an XJEase library file.
    /// </summary>
    [XmlRoot("LibraryFileIdentifier")]
	public class XJEaseLibraryIdentifier : IdentifierBase
	{
        /// <summary>
        /// The name to display to the user in selection tabs.
        /// </summary>
        [XmlIgnore]
        public override string DisplayName
        {
            // Uses the bare FileName, for example "core.lib" gives "core.lib (Library)".
            get { return File.FileName + " (Library)"; }
        }

        [XmlIgnore]
        public override MelmeliaFile File
        {
            get { return base.File; }
            set
            {
                // Library files are stored by name only: a valid project path is cut down to its
                // file name, otherwise FileName is used as it is. A null value throws.
                string fileName;
                if (PathUtils.IsFileNameValid(value.ProjectFileName))
                    fileName = Path.GetFileName(value.ProjectFileName);
                else
                    fileName = value.FileName;

                // Always builds a new MelmeliaFile instead of keeping the one passed in.
                base.File = new MelmeliaFile(fileName, value.FilePath, value.Type, value.ProjectIoContext);
            }
        }

        /// <summary>
        /// Same shrinking loop as FileIdentifier, but the " (Library)" suffix is not compacted, so
        /// the text may never fit narrow widths.
        /// </summary>
        public override string CompactText(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            string text = string.Empty;

            do
            {
                //Get string
                text = string.Format("{0} (Library)", PathUtils.Compact(File.FileName, numChars));

                //Measure it
                Size size = TextRenderer.MeasureText(text, font);
                int width = size.Width;
                textHeight = size.Height;

                //Is it good enough?
                if (width <= widthAvailable)
                    break;

                //Remove a character from the count and go again
                numChars--;
            } while (numChars > 0);

            return text;
        }

        #region IIdentifierVisitable Members

        /// <summary>
        /// Calls the appropriate type-handling method on the <see cref="IIdentifierVisitor"/>. Used to get around the
        /// lack of multiple dispatch in .Net.
        /// </summary>
        /// <param name="visitor">The <see cref="IIdentifierVisitor"/> to call back into once the type has been determined.</param>
        public override void Accept(IIdentifierVisitor visitor)
		{
			visitor.VisitLibraryIdentifier(this);
		}

		#endregion

        //Constructors
        /// <summary>
        /// Constructor - from XML deserializer only.
        /// </summary>
        public XJEaseLibraryIdentifier()
		{
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="file">
        /// The full library filepath.
        /// </param>
        public XJEaseLibraryIdentifier(MelmeliaFile file)
		{
			this.File = file;
		}

		//Methods
        public void SetFile(string filename, MelmeliaFileType type, BaseIoContext projectIo)
        {
            File = new MelmeliaFile(filename, type, projectIo);
        }

        #region IRichEquatable<IIdentifier> members

        /// <summary>
        /// Returns a value indicating whether this instance is equal to another identifier.
        /// </summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>true if this instance and other are equal; otherwise, false.</returns>
        public override bool Equals(IIdentifier other)
		{
			//May return a null, meaning it's definitely not the same type!
			XJEaseLibraryIdentifier id = other as XJEaseLibraryIdentifier;

			// Equality goes by file name only through PathsEqual, so libraries with the same name
			// in different folders compare equal.
			if(id == null)
				return false;

			//Check file within identifier
			return PathUtils.PathsEqual(this.File.FileName, id.File.FileName);
		}

		#endregion
	}
}
