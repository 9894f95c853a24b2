/*
 * Parses the lines of a documentation comment into tag objects and wraps the result in an
 * XJEaseDoc. Each word is either a tag word (it starts with @ and contains no other @) or an
 * argument. A tag word at the start of a line selects a new tag or is passed to the current one as
 * a subtag; arguments go to the current tag. Tag constructors register themselves in a shared
 * XJEaseDocTags, which the XJEaseDoc constructor then reads. Problems are collected as warnings
 * rather than stopping the parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.XJEase.Compilation.Parser
{
    [Serializable]
    public class XJEaseDocException : ParseException
    {
        public XJEaseDocException()
        { }

        public XJEaseDocException(string message)
            : base(message)
        { }

    }

    [AttributeUsage(AttributeTargets.Class)]
    sealed class XJEaseDocTagAttribute : Attribute
    {
        public string TagName { get; private set; }

        public XJEaseDocTagAttribute(string tagName)
        {
            this.TagName = tagName;
        }
    }

    class XJEaseDocTags
    {
        public DescriptionTag Description { get; set; }
        public DevicesTag Devices { get; set; }
        public TestFunctionTag TestFunction { get; set; }

        public List<ParamTag> Params { get { return m_params; } }
        private readonly List<ParamTag> m_params = new List<ParamTag>();
    }

    class XJEaseDoc
    {
        /// <summary>
        /// An empty document: all three single tags are null and there are no parameters.
        /// </summary>
        public static readonly XJEaseDoc Null = new XJEaseDoc(new XJEaseDocTags());

        public DescriptionTag DescriptionTag { get { return m_description; } }
        public DevicesTag DevicesTag { get { return m_devices; } }
        public TestFunctionTag TestFunctionTag { get { return m_testFunc; } }
        public IEnumerable<ParamTag> ParamTags { get { return m_params; } }

        private readonly DescriptionTag m_description;
        private readonly DevicesTag m_devices;
        private readonly TestFunctionTag m_testFunc;
        private readonly IEnumerable<ParamTag> m_params;

        /// <summary>
        /// Maps each tag subclass in this assembly to the name in its XJEaseDocTag attribute.
        /// ToDictionary throws if two subclasses yield the same name.
        /// </summary>
        static readonly Dictionary<string, Type> TagTypes = Assembly.GetExecutingAssembly().GetTypes()
            .Where(t=>t.IsSubclassOf(typeof(XJEaseDocTag))).ToDictionary(
            t => XJEaseDocTag.GetTagName(t),
            t => t);

        public XJEaseDoc(XJEaseDocTags tags)
        {
            m_description = tags.Description;
            m_devices = tags.Devices;
            m_testFunc = tags.TestFunction;
            m_params = tags.Params;
        }

        public static XJEaseDoc Parse(List<string> lines, out IEnumerable<Warning> warnings)
        {
            var parseWarnings = new List<Warning>();
            XJEaseDocTags tags = new XJEaseDocTags();
            // Text before any tag word is description, so parsing starts with a description tag.
            XJEaseDocTag tag = new DescriptionTag(tags);

            foreach (var line in lines)
            {
                var words = line.Trim().Split(' ', '\t');

                for (int iw = 0; iw < words.Count(); iw++)
                {
                    if (string.IsNullOrWhiteSpace(words[iw]))
                        continue;

                    // Example: @param is a tag word, while @@x contains a second @ and is treated
                    // as the argument @x.
                    if (Regex.IsMatch(words[iw], @"^@[^@]*$"))
                    {
                        if (iw == 0)
                        {
                            if (TagTypes.ContainsKey(words[0]))
                            {
                                tag = (XJEaseDocTag)Activator.CreateInstance(TagTypes[words[0]], tags);
                            }
                            else if (tag == null)
                            {
                                parseWarnings.Add(new Warning(WarningId.UnrecognisedDocTag, words[0]));
                            }
                            else
                            {
                                try
                                {
                                    tag.AddSubtag(words[0]);
                                }
                                catch (XJEaseDocException)
                                {
                                    parseWarnings.Add(new Warning(WarningId.UnrecognisedDocTag, words[0]));
                                    // Clearing tag discards all further text until a line starts
                                    // with a known tag name.
                                    tag = null;
                                }
                            }
                        }
                        else if (tag != null)
                        {
                            try
                            {
                                tag.AddSubtag(words[iw]);
                            }
                            catch (XJEaseDocException x)
                            {
                                parseWarnings.Add(new Warning(WarningId.InvalidDocTag, x.Message));
                            }
                        }
                    }
                    else if (tag != null)
                    {
                        try
                        {
                            string unescaped = words[iw].Replace("@@", "@");
                            tag.AddArgument(unescaped);
                        }
                        catch (XJEaseDocException x)
                        {
                            parseWarnings.Add(new Warning(WarningId.InvalidDocTag, x.Message));
                        }
                    }
                }

                // Called after every line, blank ones included, so a tag can tell a wrapped line
                // from a paragraph break.
                if (tag != null)
                    tag.StartNewLine();
            }

            warnings = parseWarnings;
            return new XJEaseDoc(tags);
        }
    }
}
