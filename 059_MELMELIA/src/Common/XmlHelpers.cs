using System.Text;

namespace MELMELIA.Common
{
    public static class XmlHelpers
    {
        /// <summary>
        /// Serialised case data, and strings coming from runtime traversals, can contain invalid XML CDATA characters, which
        /// cannot be loaded into an XML document. This function provides a mechanism for stripping such characters out. It has
        /// been taken from https://www.w3.org/TR/2006/REC-xml-20060816/#charsets.
        /// </summary>
        /// <param name="text">The contents of a serialised XML fragment</param>
        /// <returns>An XML safe string</returns>
        public static string StripInvalidCdataCharacters(string text)
        {
            // A char is a single UTF-16 unit, so the range from 0x10000 up can never match;
            // surrogate halves fall between 0xD800 and 0xDFFF and are stripped.
            bool IsValidXmlChar(char ch)
            {
                return ch >= 0x20 && ch <= 0xD7FF || // U+0020 - U+D7FF
                       ch == 0x9 || ch == 0xA || ch == 0xD || // U+0009, U+000A, U+000D
                       ch >= 0xE000 && ch <= 0xFFFD ||// U+E000-U+FFFD
                       ch >= 0x10000 && ch <= 0x10FFFF; // U+10000-U+10FFFF
            }

            // Null is passed through rather than treated as an error.
            if (text == null)
            {
                return text;
            }

            // No builder is made until the first invalid char, so input with no invalid chars
            // returns the same string instance.
            StringBuilder sb = null;
            for (int i = 0; i < text.Length; i++)
            {
                var ch = text[i];
                if (!IsValidXmlChar(ch))
                {
                    if (sb == null)
                    {
                        // At least one char is dropped, so the length minus one is enough
                        // capacity.
                        sb = new StringBuilder(text.Length - 1);
                        if (i > 0)
                        {
                            // Copy any characters we've already skipped so far
                            sb.Append(text, 0, i);
                        }
                    }
                }
                else
                {
                    if (sb != null)
                    {
                        sb.Append(ch);
                    }
                }
            }

            return sb?.ToString() ?? text;
        }
    }
}
