/*
 * Accumulates the free-text description of a documented function and supplies the word-joining
 * logic shared by the text-collecting tags. Words on one line are joined by spaces, and a single
 * line break also becomes a space. Each further line break adds a CRLF.
 */
using System.Text;

namespace MELMELIA.XJEase.Compilation.Parser
{
    static class XJEaseDocTagExtensions
    {
        public static void AddArgument(this StringBuilder sb, ref XJEaseDocTag.NewlineStatus newLineStatus, string arg)
        {
            // Example: lines "a b" and "c" give "a b c". With a blank line between them,
            // StartNewLine runs twice, the second call appends a CRLF, and c follows it without a
            // space.
            if (sb.Length == 0 || newLineStatus == XJEaseDocTag.NewlineStatus.NewlineAdded)
            {
                sb.Append(arg);
            }
            else
            {
                sb.Append(" " + arg);
            }

            newLineStatus = XJEaseDocTag.NewlineStatus.None;
        }

        public static void StartNewLine(this StringBuilder sb, ref XJEaseDocTag.NewlineStatus newLineStatus)
        {
            // The first line break after text is only noted, so a wrapped line continues with a
            // space.
            if (newLineStatus == XJEaseDocTag.NewlineStatus.None)
            {
                newLineStatus = XJEaseDocTag.NewlineStatus.PendingNewline;
            }
            else
            {
                sb.Append("\r\n");
                newLineStatus = XJEaseDocTag.NewlineStatus.NewlineAdded;
            }
        }
    }

    class DescriptionTag : XJEaseDocTag
    {
        private readonly StringBuilder m_description;
        private NewlineStatus m_newlineStatus;

        public string Description { get { return m_description.ToString(); } }

        public DescriptionTag(XJEaseDocTags tags)
            : base(tags)
        {
            m_description = new StringBuilder();
            m_tags.Description = this;
        }

        public override void AddArgument(string arg)
        {
            m_description.AddArgument(ref m_newlineStatus, arg);
        }

        public override void AddSubtag(string subtag)
        {
            throw new XJEaseDocException("Tag " + subtag + " is not valid in the function description.");
        }

        public override void StartNewLine()
        {
            m_description.StartNewLine(ref m_newlineStatus);
        }
    }
}
