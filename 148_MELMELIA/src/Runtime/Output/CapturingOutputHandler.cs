/*
 * Captures text output in memory, with one StringBuilder for each OutputTextType, so callers can
 * read back, clear or dump what was written to each stream. TextOutput creates a buffer the first
 * time a type is written and appends to it after that. GetOutput, Clear and ToString all work on
 * that same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MELMELIA.Collections;

namespace MELMELIA.Runtime.Output
{
    public class CapturingOutputHandler : PlainTextOutputHandler
    {
        public String GetOutput(OutputTextType type)
        {
            StringBuilder output;
            if (m_output.TryGetValue(type, out output))
            {
                return output.ToString();
            }
            else
            {
                // A type that was never written gives an empty string, not null.
                return "";
            }
        }

        public void Clear()
        {
            foreach (StringBuilder output in m_output.Values)
            {
                // Buffers are emptied rather than removed, so their types stay as keys; ToString
                // skips them because their length is zero.
                output.Length = 0;
            }
        }

        public override void TextOutput(OutputTextType type, OutputFormatSettings format, String text)
        {
            StringBuilder output;
            if (m_output.TryGetValue(type, out output))
            {
                output.Append(text);
            }
            else
            {
                m_output[type] = new StringBuilder(text);
            }
        }

        public override String ToString()
        {
            // Each non-empty buffer becomes "Type:\r\ntext\r\n", and the blocks are joined with a
            // dashed separator line.
            return m_output.Where(p => p.Value.Length > 0).Select(p => String.Format("{0}:\r\n{1}\r\n", p.Key, p.Value)).StringJoin("------------------------------------------------------------");
        }

        private readonly Dictionary<OutputTextType, StringBuilder> m_output = new Dictionary<OutputTextType, StringBuilder>();
    }
}
