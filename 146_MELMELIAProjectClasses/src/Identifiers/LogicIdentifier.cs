using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

using MELMELIA.Common;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses.Identifiers
{
    /// <summary>
    /// An <see cref="IIdentifier"/> that refers to logic within a file, with an optional footprint.
    /// </summary>
    [XmlRoot("LogicIdentifier")]
    public class LogicIdentifier : IdentifierBase, System.IEquatable<LogicIdentifier>
	{
        //Properties
        #region Identifier.LogicKey

        /// <summary>
        /// Optional logic key, for use with file-based logic
        /// </summary>
        [XmlElement("LogicKey")]
        public string LogicKey { get; set; }
		#endregion

        #region Identifier.FootPrint

        /// <summary>
        /// Optional footprint data. Determines the designator to display.
        /// </summary>
        [XmlElement("FootPrint")]
        public LogicFootPrint FootPrint { get; set; }
        #endregion

        /// <summary>
        /// Namespace membership of serialised items
        /// </summary>
        [System.Xml.Serialization.XmlElement("Namespace")]
        public LDDFileNamespace Namespace { get; set; }

        /// <summary>
        /// Constructor - from XML deserializer only.
        /// </summary>
        public LogicIdentifier()
		{
			
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="file">Project file</param>
        /// <param name="logicKey">Optional logic key within the file</param>
        /// <param name="footprint">Optional footprint</param>
        /// <param name="ns">Optional namespace</param>
        public LogicIdentifier(MelmeliaFile file,string logicKey, LogicFootPrint footprint, LDDFileNamespace ns)
		{
			// File, LogicKey and FootPrint may be null here, but DisplayName and CompactText
			// dereference File, and CompactText dereferences LogicKey.
			this.File = file;
			this.LogicKey = logicKey;
			this.FootPrint = footprint;
			this.Namespace = ns;
		}

        public override bool Equals(object obj)
        {
            return Equals(obj as LogicIdentifier);
        }

        public override bool Equals(IIdentifier other)
        {
            return Equals(other as LogicIdentifier);
        }

        /// <summary>
        /// Two identifiers that both have a null File are equal whatever their key or footprint,
        /// so GetHashCode leaves key and footprint out in that case.
        /// </summary>
        public bool Equals(LogicIdentifier other)
        {
            if (other == null) { return false; }

            if (this.File != null && other.File != null)
            {
                if (!this.File.Equals(other.File))
                    return false;

                // LogicKey and FootPrint may be null on either instance.
                if (!object.Equals(this.LogicKey, other.LogicKey))
                    return false;

                if (!object.Equals(this.FootPrint, other.FootPrint))
                    return false;
            }
            else if (this.File != null || other.File != null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// XOR of the parts; null parts add nothing, key and footprint count only when File is set,
        /// and equal values always give equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 0;

            if (File != null)
                hash ^= File.GetHashCode();

            if (File != null && LogicKey != null)
                hash ^= LogicKey.GetHashCode();

            if (File != null && FootPrint != null)
                hash ^= FootPrint.GetHashCode();

            return hash;
        }

        /// <summary>
        /// Designator-LogicKey-FileName
        /// </summary>
        [XmlIgnore]
        public override string DisplayName
        {
            // For example, designator "U1", key "K" and file "a.xml" give "U1-K-a.xml"; with an
            // empty designator the result is "K-a.xml".
            get { return string.Format("{0}{1}-{2}", this.FootPrint != null && this.FootPrint.Designator != "" ? this.FootPrint.Designator + "-" : "", this.LogicKey, this.File.ProjectFileName); }
        }

        public override string CompactText(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            // A missing footprint or a null or empty designator takes the shorter layout.
            if (FootPrint == null || string.IsNullOrEmpty(FootPrint.Designator))
                return CompactDefaultFootPrint(widthAvailable, numChars, font, out textHeight);
            else
                return CompactFootPrint(widthAvailable, numChars, font, out textHeight);
        }

        public override void Accept(IIdentifierVisitor visitor)
		{
			visitor.VisitLogicIdentifier(this);
		}

        //Private methods
        private string CompactFootPrint(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            string text = string.Empty;

            do
            {
                //Get string
                //  Logic identifiers are compacted by filename and footprint
                int stringWidthAvailable = numChars - LogicKey.Length - FootPrint.Designator.Length - 2;

                // Clamped so Compact never gets a negative length.
                if (stringWidthAvailable < 0)
                    stringWidthAvailable = 0;

                //compacted string
                text = string.Format("{0}-{1}-{2}", LogicKey, FootPrint.Designator, PathUtils.Compact(File.ProjectFileName, stringWidthAvailable));

                //Measure it
                Size size = TextRenderer.MeasureText(text, font);
                int width = size.Width;
                textHeight = size.Height;

                //Is it good enough?
                if (width <= widthAvailable)
                    break;

                //Remove a character from the count and go again
                numChars--;
            } while (numChars > LogicKey.Length + FootPrint.Designator.Length + 2);

            // The loop stops once only the fixed parts would remain, so the result can still be
            // wider than widthAvailable.
            return text;
        }

        /// <summary>
        /// Represent logic which has no footprint designator
        /// </summary>
        private string CompactDefaultFootPrint(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            string text = string.Empty;

            do
            {
                //Get string
                //  Logic identifiers are compacted by filename and footprint
                int stringWidthAvailable = numChars - LogicKey.Length - 1;

                if (stringWidthAvailable < 0)
                    stringWidthAvailable = 0;

                text = string.Format("{0}-{1}", LogicKey, PathUtils.Compact(File.ProjectFileName, stringWidthAvailable));

                //Measure it
                Size size = TextRenderer.MeasureText(text, font);
                int width = size.Width;
                textHeight = size.Height;

                //Is it good enough?
                if (width <= widthAvailable)
                    break;

                //Remove a character from the count and go again
                numChars--;
            } while (numChars > LogicKey.Length + 1);

            return text;
        }
    }
}
