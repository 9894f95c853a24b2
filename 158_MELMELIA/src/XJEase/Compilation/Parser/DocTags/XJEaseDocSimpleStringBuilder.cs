/*
 * Builds argument text word by word: words on one line are separated by single spaces, and
 * StartNewLine appends CRLF. A flag records whether the current line is still empty, so that no
 * space precedes its first word; Clear resets both the text and the flag.
 */
using System.Text;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags;

internal class XJEaseDocSimpleStringBuilder : IXJEaseDocArgumentStringBuilder
{
    public virtual void AppendWord(string word)
    {
        if (!m_atStartOfLine)
        {
            m_builder.Append(' ');
        }

        m_builder.Append(word);
        m_atStartOfLine = false;
    }

    public virtual void StartNewLine()
    {
        m_builder.Append("\r\n");
        m_atStartOfLine = true;
    }

    public void Clear()
    {
        m_atStartOfLine = true;
        m_builder.Clear();
    }

    public override string ToString() => m_builder.ToString();

    public static implicit operator string(XJEaseDocSimpleStringBuilder builder) => builder.ToString();

    private bool m_atStartOfLine = true;
    protected readonly StringBuilder m_builder = new();
}
