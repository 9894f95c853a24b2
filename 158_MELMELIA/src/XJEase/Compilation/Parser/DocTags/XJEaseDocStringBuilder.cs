namespace MELMELIA.XJEase.Compilation.Parser.DocTags;

internal class XJEaseDocStringBuilder : XJEaseDocSimpleStringBuilder
{
    private bool m_newLinePending;

    public override void AppendWord(string word)
    {
        m_newLinePending = false;
        base.AppendWord(word);
    }

    /// <summary>
    /// A single new line is ignored; a new line is only started on the second in a row
    /// </summary>
    public override void StartNewLine()
    {
        // The first newline after a word is only remembered. For example, "a", newline, "b" gives
        // "a b", while two newlines give "a", a line break, then "b".
        if (!m_newLinePending)
        {
            m_newLinePending = true;
            return;
        }

        m_newLinePending = false;
        base.StartNewLine();
    }
}
