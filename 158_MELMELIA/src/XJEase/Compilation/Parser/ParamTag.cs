/*
 * Records one @param entry: the first argument is the parameter name and every later argument
 * joins its description. Each instance is appended to the parameter list, so repeated @param tags
 * document separate parameters. The @filename subtag marks the parameter as a file name.
 */
using System.Text;

namespace MELMELIA.XJEase.Compilation.Parser
{
    [XJEaseDocTag("@param")]
    class ParamTag : XJEaseDocTag
    {
        private string m_name;
        private readonly StringBuilder m_description = new StringBuilder();
        private NewlineStatus m_newlineStatus;
        private bool m_isFilename;

        public string Name { get { return m_name; } }
        public string Description { get { return m_description.ToString(); } }
        public bool IsFilename { get { return m_isFilename; } }

        public ParamTag(XJEaseDocTags tags)
            : base(tags)
        {
            m_tags.Params.Add(this);
        }

        public override void AddArgument(string arg)
        {
            if (m_name == null)
            {
                // The name is stored as given and never reaches the description.
                m_name = arg;
            }
            else
            {
                AppendDescription(arg);
            }

            m_newlineStatus = NewlineStatus.None;
        }

        public override void AddSubtag(string subtag)
        {
            if (subtag == "@filename")
            {
                // When the name is already known, the subtag also appears in the text as the word
                // filename. Before the name, it only sets the flag.
                if (m_name != null)
                {
                    AppendDescription("filename");
                }

                m_isFilename = true;
            }
            else
            {
                SubtagInvalid(subtag, "@filename");
            }

        }

        public override void StartNewLine()
        {
            m_description.StartNewLine(ref m_newlineStatus);
        }

        private void AppendDescription(string word)
        {
            m_description.AddArgument(ref m_newlineStatus, word);
        }
    }
}
