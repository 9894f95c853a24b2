/*
 * Identifies a categorisation by a project file. It supports width-limited display, visitor
 * dispatch, persistence as a file record, and equality by the wrapped file.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.Categorisation
{
    [DebuggerDisplay("{DisplayName}")]
    public class FileIdentifier : IIdentifier, IEquatable<IIdentifier>
    {
        public MelmeliaFile File { get; }
        public string DisplayName => File.ProjectFileName;

        public FileIdentifier(MelmeliaFile file)
        {
            File = file;
        }

        public string CompactText(int widthAvailable, int numChars, Font font, out int textHeight)
        {
            string text;

            // Shortens the project file name to numChars characters and measures it, dropping one
            // character per pass until it fits widthAvailable or numChars reaches zero. The last
            // attempt is returned even if it is still too wide, and textHeight comes from that
            // final measurement.
            do
            {
                text = PathUtils.Compact(File.ProjectFileName, numChars);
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
            visitor.VisitFileIdentifier(this);
        }

        public FileCategorisationRecord ToCategorisationRecord()
        {
            // The record stores FileName, not ProjectFileName, together with the file type.
            return new FileCategorisationRecord(File.FileName, File.Type);
        }

        ICategorisationRecord IIdentifier.ToCategorisationRecord()
        {
            return ToCategorisationRecord();
        }

        public bool Equals(IIdentifier other)
        {
            // Only another FileIdentifier can be equal; the comparison is delegated to
            // MelmeliaFile.Equals.
            return other is FileIdentifier id && File.Equals(id.File);
        }
    }
}
