/*
 * Base type for documentation tags: subclasses receive arguments, subtags and line breaks from the
 * parser and record their data in the shared XJEaseDocTags. The helpers throw XJEaseDocException
 * with a readable message, which the parser turns into a warning.
 */
using System;
using System.Linq;
using MELMELIA.Reflection;

namespace MELMELIA.XJEase.Compilation.Parser
{
    abstract class XJEaseDocTag
    {
        protected readonly XJEaseDocTags m_tags;

        public XJEaseDocTag(XJEaseDocTags tags)
        {
            m_tags = tags;
        }

        public abstract void AddArgument(string arg);
        public abstract void AddSubtag(string subtag);

        public virtual void StartNewLine()
        {
        }

        public static string GetTagName(Type type)
        {
            var tag = type.GetAttribute<XJEaseDocTagAttribute>();
            return tag == null ? "" : tag.TagName;
        }

        protected void ArgumentInvalid(string arg, params string[] validArgs)
        {
            string tagName = GetTagName(GetType());
            string expected = string.Join(", ", validArgs);
            // When no valid arguments are passed, the message says the tag takes none.
            string detail = validArgs.Any() ? "Valid arguments are: " + expected : "Tag " + tagName + " does not accept any arguments";

            throw new XJEaseDocException("Argument " + arg + " not valid on tag " + tagName + ". " + detail);
        }

        protected void SubtagInvalid(string subtag, params string[] validSubtags)
        {
            string tagName = GetTagName(GetType());
            throw new XJEaseDocException("Tag " + subtag + " is not valid inside tag " + tagName + ".");
        }

        protected static void GuardAgainstPropertySet(object nullable, string propertyDescription)
        {
            // A bool? with no value arrives here as null when boxed, so only a value set by an
            // earlier argument throws.
            if (nullable != null)
            {
                throw new XJEaseDocException(propertyDescription + " of this function has already been set by an earlier argument");
            }
        }
        
        internal enum NewlineStatus
        {
            /// <summary>
            /// None means text was just added; PendingNewline means one break has been seen since;
            /// NewlineAdded means a CRLF was written and the next word needs no space.
            /// </summary>
            None,
            PendingNewline,
            NewlineAdded
        }
    }
}
