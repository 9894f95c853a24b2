using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using MELMELIA.Errors;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Turns a formattable message into the text and links of a LinkLabel: every argument that is
    /// a <see cref="LinkableItemBase"/> becomes a link (disabled when the item is), whose
    /// LinkData is the item.
    /// </summary>
    public class LinkFormatter
    {
        private const char MarkStart = '\u0001';
        private const char MarkEnd = '\u0002';

        public LinkFormatter(FormattableString message)
        {
            object[] args = message.GetArguments();
            var marked = new object[args.Length];
            var markers = new Marker[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] is LinkableItemBase item)
                {
                    markers[i] = new Marker(i, item);
                    marked[i] = markers[i];
                }
                else
                {
                    marked[i] = args[i];
                }
            }

            string text = string.Format(CultureInfo.CurrentCulture, message.Format, marked);
            var result = new StringBuilder();
            var links = new List<LinkLabel.Link>();
            int pos = 0;
            while (pos < text.Length)
            {
                int start = text.IndexOf(MarkStart, pos);
                int end = start < 0 ? -1 : text.IndexOf(MarkEnd, start);
                if (start < 0 || end < 0)
                {
                    result.Append(text, pos, text.Length - pos);
                    break;
                }

                result.Append(text, pos, start - pos);
                var marker = markers[int.Parse(text.Substring(start + 1, end - start - 1), CultureInfo.InvariantCulture)];
                string linkText = marker.Item.ToString(marker.Format, CultureInfo.CurrentCulture) ?? string.Empty;
                links.Add(new LinkLabel.Link(result.Length, linkText.Length, marker.Item) { Enabled = marker.Item.Enabled });
                result.Append(linkText);
                pos = end + 1;
            }

            Message = result.ToString();
            Links = links;
        }

        /// <summary>The message text with every argument filled in.</summary>
        public string Message { get; }

        /// <summary>One link per linkable argument, over its text in <see cref="Message"/>.</summary>
        public IReadOnlyList<LinkLabel.Link> Links { get; }

        /// <summary>Stands for a linkable argument while the message is formatted, keeping its format string.</summary>
        private sealed class Marker : IFormattable
        {
            private readonly int m_index;

            public Marker(int index, LinkableItemBase item)
            {
                m_index = index;
                Item = item;
            }

            public LinkableItemBase Item { get; }

            public string Format { get; private set; }

            public string ToString(string format, IFormatProvider formatProvider)
            {
                Format = format;
                return MarkStart + m_index.ToString(CultureInfo.InvariantCulture) + MarkEnd;
            }
        }
    }
}
