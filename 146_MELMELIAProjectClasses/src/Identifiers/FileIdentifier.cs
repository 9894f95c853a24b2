using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using MELMELIA.Common;

namespace MELMELIA.ProjectClasses.Identifiers
{
    /// <summary>
    /// An <see cref="IIdentifier"/> that refers to a file in the project.
    /// </summary>
    [XmlRoot("FileIdentifier")]
	public class FileIdentifier : IdentifierBase
	{
        /// <summary>
        /// Path only
        /// </summary>
        [XmlIgnore]
        public override string DisplayName
        {
            // Throws if File has not been set or restored yet.
            get { return File.ProjectFileName; }
        }

        /// <summary>
        /// Constructor - from XML deserializer only.
        /// </summary>
        public FileIdentifier()
		{

		}

        public FileIdentifier(MelmeliaFile file)
		{
            this.File = file;
		}

        /// <summary>
        /// Shrinks the compacted name one character at a time until it fits the pixel width or the
        /// count reaches zero. If nothing fits, the last, shortest attempt is still returned.
        /// </summary>
        public override string CompactText(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            string text = string.Empty;

            // A do loop, so textHeight is always assigned, even when numChars starts at zero or
            // below.
            do
            {
                //Get string
                //  File identifiers are compacted by project file name
                text = PathUtils.Compact(File.ProjectFileName, numChars);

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
			visitor.VisitFileIdentifier(this);
		}

		#endregion

        #region IRichEquatable<IIdentifier> members

        /// <summary>
        /// Returns a value indicating whether this instance is equal to another identifier Equals method.
        /// </summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>true if this instance and other are equal; otherwise, false.</returns>
        public override bool Equals(IIdentifier other)
		{
			//May return a null, meaning it's definitely not the same type!
			FileIdentifier id = other as FileIdentifier;

			if(id == null)
				return false;

			// Compares the files themselves; null files are not handled here.
			return this.File.Equals(id.File);
		}

		#endregion
	}
}
