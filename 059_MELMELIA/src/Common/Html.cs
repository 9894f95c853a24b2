using System;
using System.IO;
using System.Net;
using System.Text;

namespace MELMELIA.Common
{
    public static class HtmlExtensions
    {
        /// <summary>The text with the HTML special characters escaped.</summary>
        public static string EscapeText(this string text) => Html.EscapeText(text);
    }

    /// <summary>Text to and from HTML for the output views.</summary>
    public static class Html
    {
        /// <summary>
        /// Escapes the HTML special characters; optionally keeps runs of spaces (as non-breaking
        /// spaces) and turns line breaks into &lt;br/&gt;.
        /// </summary>
        public static string EscapeText(string text, bool preserveSpaces = false, bool newLinesToBreaks = false)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? string.Empty;
            var sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (preserveSpaces && ch == ' ' && (i + 1 < text.Length && text[i + 1] == ' ' || i > 0 && text[i - 1] == ' '))
                    sb.Append("&nbsp;");
                else if (newLinesToBreaks && ch == '\n')
                    sb.Append("<br/>");
                else if (newLinesToBreaks && ch == '\r')
                    continue;
                else
                    sb.Append(EscapeChar(ch));
            }
            return sb.ToString();
        }

        public static string EscapeChar(char ch)
        {
            switch (ch)
            {
                case '<': return "&lt;";
                case '>': return "&gt;";
                case '&': return "&amp;";
                case '"': return "&quot;";
                case '\'': return "&#39;";
                default: return ch.ToString();
            }
        }

        public static string UnescapeText(string text) => WebUtility.HtmlDecode(text);

        /// <summary>The address of a file in the HTML resources beside the program.</summary>
        public static Uri CreateResourcesUri(string name) =>
            new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", name));
    }
}
