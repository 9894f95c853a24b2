/*
 * Turns console-style text into calls on an IOutputDisplayer by interpreting backspace, carriage
 * return, newline, tab and bell characters. AppendText scans each chunk, batches plain characters
 * and passes runs to WriteText. WriteText turns a count of pending backspaces into a ReplaceText
 * over the end of the displayer's last line, then appends the rest. The count persists across
 * calls, so a lone carriage return lets later calls overwrite that line.
 */
using System;
using System.Drawing;
using System.Text;
using System.Threading.Tasks;
using MELMELIA.Common;
using MELMELIA.Runtime.Output;

namespace MELMELIA.AppsCommon.Output
{
    public class OutputFormatter : IOutputFormatter, IDisposable
    {
        private readonly IOutputDisplayer m_display;
        /// <summary>
        /// Number of characters at the end of the last line that upcoming text will overwrite
        /// instead of following; '\b' raises it and a lone '\r' sets it to the line length.
        /// </summary>
        private int m_backspaces;
        /// <summary>
        /// Kind of the previous text; a change of kind drops pending overwrites and starts a new
        /// line.
        /// </summary>
        private OutputTextType m_currentType;
        /// <summary>
        /// Serializes AppendText and ClearBackspacing so the backspace count and the display calls
        /// stay consistent.
        /// </summary>
        private readonly object m_lock = new object();

        public OutputFormatter(IOutputDisplayer displayer)
        {
            m_display = displayer;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Empty hook that derived classes can override to release their own resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void AppendText(OutputTextType type, OutputFormatSettings format,
            string txt)
        {
            lock (m_lock)
            {
                if (type != m_currentType)
                {
                    m_backspaces = 0;
                    // The separating newline uses the old type with no format, and only when the
                    // last line has content.
                    if (m_display.LastLine.Length > 0)
                        WriteText(m_currentType, null, "\n");
                    m_currentType = type;
                }

                StringBuilder buf = null;
                int i = 0;
                // buf stays null until a control character appears and is then seeded with the
                // characters already scanned, so text without control characters is written whole
                // at the end.
                void EnsureBuffer() => buf = buf ?? new StringBuilder(txt.Remove(i));
                for (; i < txt.Length; i++)
                {
                    char c = txt[i];
                    switch (c)
                    {
                        // Pending text goes out first so the backspace follows it; the lone "\b"
                        // only raises m_backspaces inside WriteText.
                        case '\b':
                            EnsureBuffer();
                            if (buf.Length > 0)
                                WriteText(type, format, buf.Take());
                            WriteText(type, format, "\b");
                            break;
                        case '\n':
                            // A bare '\n' becomes "\r\n"; one already after '\r' is kept.
                            if (i == 0 || txt[i - 1] != '\r')
                            {
                                EnsureBuffer();
                                buf.Append('\r');
                            }
                            buf?.Append('\n');
                            break;
                        case '\r':
                            // A lone '\r' flushes pending text and marks the whole last line for
                            // overwriting, so a line "hello" sets m_backspaces to 5.
                            if (i + 1 == txt.Length || txt[i + 1] != '\n')
                            {
                                EnsureBuffer();
                                if (buf.Length > 0)
                                    WriteText(type, format, buf.Take());
                                m_backspaces = m_display.LastLine.Length;
                            }
                            else
                                buf?.Append(c);
                            break;
                        case '\t':
                            EnsureBuffer();
                            buf.Append(TabReplacement);
                            break;
                        case '\a':
                            EnsureBuffer();
                            m_display.Beep();
                            break;
                        default:
                            buf?.Append(c);
                            break;
                    }
                }

                // A buf that exists but is empty means everything was already flushed.
                if (buf?.Length > 0)
                    WriteText(type, format, buf.ToString());
                else if (buf == null)
                    WriteText(type, format, txt);
            }
        }

        public void AppendText(Color colour, string txt)
        {
            AppendText(OutputTextType.Log, OutputFormatSettings.GetColour(colour), txt);
        }

        /// <summary>
        /// Deletes the characters still marked for overwrite; after "\rhi" over "hello", 3 remain
        /// and are cut.
        /// </summary>
        public void ClearBackspacing()
        {
            lock (m_lock)
            {
                if (m_backspaces > 0)
                {
                    m_display.CutOffText(m_backspaces);
                    m_backspaces = 0;
                }
            }
        }

        public Task ClearAsync()
        {
            m_backspaces = 0;
            return m_display.ClearAsync();
        }

        private void WriteText(OutputTextType type, OutputFormatSettings format,
            string txt)
        {
            int n = 0;
            // Leading backspaces only add to the count, so text made only of backspaces writes
            // nothing.
            while (n < txt.Length && txt[n] == '\b')
                n++;
            m_backspaces += n;
            if (n >= txt.Length)
                return;

            if (m_backspaces > 0)
            {
                if (m_backspaces > m_display.LastLine.Length)
                    m_backspaces = m_display.LastLine.Length;
                int count = Math.Min(m_backspaces, txt.Length - n);
                int nl = txt.IndexOf('\r', n);
                int oldBs = m_backspaces;
                // A '\r' inside the overwrite span ends it early and drops the rest of the count.
                if (nl >= 0 && nl < n + count)
                {
                    count = nl - n;
                    m_backspaces = 0;
                }
                else
                    m_backspaces -= count;

                // With last line "abcde" and txt "\b\bXY", n, oldBs and count are all 2, so "XY"
                // goes at offset 3 and the count falls to 0.
                m_display.ReplaceText(
                    m_display.LastLine.Length - oldBs,
                    txt.Substring(n, count), format);

                n += count;
            }

            if (n < txt.Length)
                m_display.AppendText(type, format, txt.Substring(n));
        }

        private static readonly string TabReplacement = new string(' ', 4);
    }
}
