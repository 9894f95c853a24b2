/*
 * Turns raw text into a quoted C# string literal and stores it as the Value of a CodeDom snippet
 * expression, so the generator writes it out verbatim. Escaping happens once, in the constructor,
 * using a per-thread reusable buffer.
 */
using System.CodeDom;
using System.Text;

namespace MELMELIA.XJEase.Compilation
{
    internal class CodeStringPrimitiveExpression : CodeSnippetExpression
    {
        public CodeStringPrimitiveExpression()
        {
        }

        public CodeStringPrimitiveExpression(string value)
        {
            Value = Escape(value);
        }

        /// <summary>
        /// ThreadStatic gives each thread its own builder, so concurrent constructions never share
        /// one buffer; on later calls it is reset rather than reallocated.
        /// </summary>
        [System.ThreadStatic]
        private static StringBuilder EscapeBuf;

        /// <summary>
        /// Wraps the text in double quotes and replaces newline, carriage return, tab, vertical
        /// tab, bell, backspace, form feed, quote, backslash and NUL with escape sequences. For
        /// example, a"b followed by a newline becomes "a\"b\n" with the outer quotes; a null value
        /// makes the foreach throw.
        /// </summary>
        private static string Escape(string value)
        {
            if (EscapeBuf == null)
            {
                EscapeBuf = new StringBuilder();
            }
            else
            {
                EscapeBuf.Length = 0;
            }

            EscapeBuf.Append("\"");
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\n':
                        EscapeBuf.Append(@"\n");
                        break;
                    case '\r':
                        EscapeBuf.Append(@"\r");
                        break;
                    case '\t':
                        EscapeBuf.Append(@"\t");
                        break;
                    case '\u000B':
                        EscapeBuf.Append(@"\v");
                        break;
                    case '\u0007':
                        EscapeBuf.Append(@"\a");
                        break;
                    case '\u0008':
                        EscapeBuf.Append(@"\b");
                        break;
                    case '\u000C':
                        EscapeBuf.Append(@"\f");
                        break;
                    case '"':
                        EscapeBuf.Append("\\\"");
                        break;
                    case '\\':
                        EscapeBuf.Append(@"\\");
                        break;
                    case '\0':
                        EscapeBuf.Append("\\0");
                        break;

                    // U+0001 to U+0006 fall into the default branch and are appended unchanged, as
                    // is every character not listed above.
                    case '\u0001':
                    case '\u0002':
                    case '\u0003':
                    case '\u0004':
                    case '\u0005':
                    case '\u0006':
                    default:
                        EscapeBuf.Append(c);
                        break;
                }
            }
            EscapeBuf.Append("\"");

            return EscapeBuf.ToString();
        }
    }
}
