/*
 * Writes CDATA and element text to an XmlWriter after removing characters that XML cannot hold.
 * These are the C0 control characters other than line feed and carriage return, and U+FFFE and
 * U+FFFF. Tab is below 32, so it is removed as well.
 */
using System.Text;
using System.Xml;

namespace MELMELIA.AppsCommon.Output.Logging
{
    static class XmlWriterExtensions
    {
        const char BomChar = '\ufffe';
        const char InvalidChar = '\uffff';


        public static void WriteFilteredCData(this XmlWriter writer, string text)
        {
            writer.WriteCData(FilterText(text));
        }

        public static void WriteFilteredElementString(this XmlWriter writer, string localName, string value)
        {
            writer.WriteElementString(localName, FilterText(value));
        }

        private static string FilterText(string text)
        {
            if (text == null)
            {
                return null;
            }

            StringBuilder sb = null;
            for (int i = 0; i < text.Length; ++i)
            {
                char c = text[i];
                if ((c < 32 && c != '\n' && c != '\r') || // c0 controls except \n and \r
                    (c == BomChar || c == InvalidChar))
                {
                    // Invalid for xml
                    if (sb == null)
                    {
                        sb = new StringBuilder();
                        if (i > 0)
                        {
                            sb.Append(text.Substring(0, i));
                        }
                    }
                }
                else
                {
                    // Valid for xml, copy to sb if in use
                    if (sb != null)
                    {
                        sb.Append(c);
                    }
                }
            }

            return sb?.ToString() ?? text;
        }
    }
}
