using System.Collections.Generic;
using System.Text;

namespace MELMELIA.Bsdl.Lexer
{
    /// <summary>
    /// The kind of attribute string being lexed, which picks the words read as keywords in it.
    /// </summary>
    internal enum BsdlLexerStringType
    {
        Standard,
        Pinmap,
        PortGrouping,
        InstructionOpcode,
        RegisterAccess,
        BoundaryRegister,
        Runbist,
        SysClockRequirements,
        RegisterMnemonics,
        RegisterFields,
        RegisterAssembly,
        RegisterAssociation,
        Dot6ExtestPulse,
        Dot6ExtestTrain,
        Dot6PinBehaviour,
    }

    /// <summary>
    /// An attribute string made of quoted pieces joined with '&amp;', remembering the line each
    /// piece started on so that errors inside it point at the right line.
    /// </summary>
    internal class EmbeddedString
    {
        private readonly StringBuilder m_text = new StringBuilder();
        private readonly List<(int Offset, int LineNo)> m_lines = new List<(int, int)>();

        public EmbeddedString(string text, int lineNo)
        {
            Add(text, lineNo);
        }

        public void Add(string text, int lineNo)
        {
            m_lines.Add((m_text.Length, lineNo));
            m_text.Append(text);
        }

        public string Text => m_text.ToString();

        public int Length => m_text.Length;

        /// <summary>
        /// The source line of the character at <paramref name="offset"/>.
        /// </summary>
        public int GetLineNo(int offset)
        {
            int line = m_lines[0].LineNo;
            foreach (var (start, lineNo) in m_lines)
            {
                if (start > offset)
                {
                    break;
                }
                line = lineNo;
            }
            return line;
        }

        /// <summary>
        /// The whole string; with <paramref name="lineEnds"/>, pieces from different source lines
        /// are put on separate lines.
        /// </summary>
        public string ToString(bool lineEnds)
        {
            if (!lineEnds)
            {
                return Text;
            }

            var text = new StringBuilder();
            string all = Text;
            for (int i = 0; i < m_lines.Count; i++)
            {
                int end = i + 1 < m_lines.Count ? m_lines[i + 1].Offset : all.Length;
                if (i > 0 && m_lines[i].LineNo != m_lines[i - 1].LineNo)
                {
                    text.Append('\n');
                }
                text.Append(all, m_lines[i].Offset, end - m_lines[i].Offset);
            }
            return text.ToString();
        }

        public override string ToString() => Text;
    }
}
