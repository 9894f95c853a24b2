/*
 * Holds the @testfunction settings: whether the function is enabled by default and an optional
 * group name. Before @groupname, each argument must be defaultenabled or defaultdisabled and may
 * be given only once. After it, every argument becomes part of the group name.
 */
using System.Text;

namespace MELMELIA.XJEase.Compilation.Parser
{
    [XJEaseDocTag("@testfunction")]
    class TestFunctionTag : XJEaseDocTag
    {
        /// <summary>
        /// Null means not given, in which case IsDefault reports true and HasGroupName reports
        /// false.
        /// </summary>
        private bool? m_defaultEnabled;
        private bool? m_hasGroupNameSubTag;

        public bool IsDefault { get { return m_defaultEnabled ?? true; } }
        public bool HasGroupName { get { return m_hasGroupNameSubTag ?? false; } }
        public string GroupName { get { return m_groupName.ToString(); } }

        private StringBuilder m_groupName = new StringBuilder();

        public TestFunctionTag(XJEaseDocTags tags)
            : base(tags)
        {
            m_tags.TestFunction = this;
        }

        public override void AddArgument(string arg)
        {
            // Once @groupname is seen, all remaining arguments are taken as group-name words, even
            // defaultenabled or defaultdisabled, joined by single spaces. Line breaks are ignored
            // because StartNewLine is not overridden.
            if (m_hasGroupNameSubTag == true)
            {
                if (m_groupName.Length == 0)
                {
                    m_groupName.Append(arg);
                }
                else
                {
                    m_groupName.Append(" " + arg);
                }
            }
            else
            {
                if (arg == "defaultdisabled")
                {
                    GuardAgainstPropertySet(m_defaultEnabled, "Default enabled state");
                    m_defaultEnabled = false;
                }
                else if (arg == "defaultenabled")
                {
                    GuardAgainstPropertySet(m_defaultEnabled, "Default enabled state");
                    m_defaultEnabled = true;
                }
                else
                {
                    ArgumentInvalid(arg, "defaultdisabled", "defaultenabled");
                }
            }
        }

        public override void AddSubtag(string subtag)
        {
            if (subtag == "@groupname")
            {
                // A second @groupname throws, which the parser reports as a warning.
                GuardAgainstPropertySet(m_hasGroupNameSubTag, "Group name");
                m_hasGroupNameSubTag = true;
            }
            else
            {
                SubtagInvalid(subtag, "@groupname");
            }
        }
    }
}
