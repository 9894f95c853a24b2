/*
 * Identifies a logic item by its file, logic key, footprint and namespace, and produces display
 * text for it. Equality and hashing use the file, key and footprint but not the namespace.
 * CompactText picks one of two shrinking loops, depending on whether the footprint designator is
 * empty. Each loop measures the rendered text in the given font and cuts the path budget by one
 * character per pass until the text fits or only the fixed part is left.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.IO;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.Categorisation
{
    [DebuggerDisplay("{DisplayName}")]
    public class LogicIdentifier : IIdentifier, IEquatable<IIdentifier>, IEquatable<LogicIdentifier>
    {
        public MelmeliaFile File { get; }

        public string LogicKey { get; }

        public LogicFootPrint FootPrint { get; }

        public LDDFileNamespace Namespace { get; }

        public string DisplayName
        {
            get
            {
                // The component designator is shown first in logic categorisation
                string designator = FootPrint.Designator == "" ? "" : FootPrint.Designator + "-";
                // For example, designator "U1", key "AND" and project file "a.mel" give
                // "U1-AND-a.mel". An empty designator gives "AND-a.mel".
                return designator + LogicKey + "-" + File.ProjectFileName;
            }
        }

        public LogicIdentifier(MelmeliaFile file, string logicKey, LogicFootPrint footprint, LDDFileNamespace ns)
        {
            File = file;
            LogicKey = logicKey;
            FootPrint = footprint;
            Namespace = ns;
        }

        public override bool Equals(object obj)
        {
            // The `as` cast turns any object that is not a LogicIdentifier into null, so it
            // compares unequal.
            return Equals(obj as LogicIdentifier);
        }

        public bool Equals(IIdentifier other)
        {
            return Equals(other as LogicIdentifier);
        }

        public bool Equals(LogicIdentifier other)
        {
            if (other == null)
            {
                return false;
            }

            // When both files are null, this block is skipped and the method returns true without
            // comparing key or footprint.
            if (File != null && other.File != null)
            {
                if (!File.Equals(other.File))
                {
                    return false;
                }

                if (!LogicKey.Equals(other.LogicKey))
                {
                    return false;
                }

                if (!FootPrint.Equals(other.FootPrint))
                {
                    return false;
                }
            }
            else if (File != null || other.File != null)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Namespace is left out, as it is in Equals.
            return HashCode.Combine(File, LogicKey, FootPrint);
        }

        public string CompactText(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            // Deal with default footprint record
            if (FootPrint.Designator?.Length == 0)
            {
                return CompactDefaultFootPrint(widthAvailable, numChars, font, out textHeight);
            }

            // Non-empty designators use the key-designator-path layout.
            return CompactFootPrint(widthAvailable, numChars, font, out textHeight);
        }

        public LogicCategorisationRecord ToCategorisationRecord()
        {
            // The record takes File.FileName, not the ProjectFileName used for display, and the
            // namespace in its string form.
            var record = new LogicCategorisationRecord(File.FileName, LogicKey, FootPrint.Designator, Namespace.ToString());
            return record;
        }

        ICategorisationRecord IIdentifier.ToCategorisationRecord()
        {
            return ToCategorisationRecord();
        }
        
        public void Accept(IIdentifierVisitor visitor)
        {
            // Double dispatch lets the visitor run its logic-specific handler.
            visitor.VisitLogicIdentifier(this);
        }

        private string CompactFootPrint(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            string text;

            do
            {
                // The 2 accounts for the two hyphens. With numChars 20, key "AND" and designator
                // "U1", the path budget is 13.
                int pathMaxLen = numChars - LogicKey.Length - FootPrint.Designator.Length - 2;
                if (pathMaxLen < 0)
                {
                    pathMaxLen = 0;
                }
                
                text = $"{LogicKey}-{FootPrint.Designator}-{PathUtils.Compact(File.ProjectFileName, pathMaxLen)}";
                // The width is in pixels. The character count only steers how far
                // PathUtils.Compact shortens the path.
                Size size = TextRenderer.MeasureText(text, font);
                int width = size.Width;
                textHeight = size.Height;

                if (width <= widthAvailable)
                {
                    break;
                }

                numChars -= 1;
            } while (numChars > LogicKey.Length + FootPrint.Designator.Length + 2);

            return text;
        }

        private string CompactDefaultFootPrint(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            string text;

            do
            {
                // Only one hyphen separates the key from the path in the default layout.
                int pathMaxLen = numChars - LogicKey.Length - 1;
                if (pathMaxLen < 0)
                {
                    pathMaxLen = 0;
                }

                text = $"{LogicKey}-{PathUtils.Compact(File.ProjectFileName, pathMaxLen)}";
                Size size = TextRenderer.MeasureText(text, font);
                int width = size.Width;
                textHeight = size.Height;

                if (width <= widthAvailable)
                {
                    break;
                }

                numChars -= 1;
            } while (numChars > LogicKey.Length + 1);

            return text;
        }
    }
}
