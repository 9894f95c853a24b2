using System;

namespace MELMELIA.Common
{
    /// <summary>Event data carrying a text (a message, a rejected entry).</summary>
    public class TextEventArgs : EventArgs
    {
        public TextEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    /// <summary>Event data carrying a file name.</summary>
    public class FilenameEventArgs : EventArgs
    {
        public FilenameEventArgs(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; }
    }
}
