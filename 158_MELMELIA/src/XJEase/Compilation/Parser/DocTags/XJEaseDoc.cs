using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    public static class XJEaseDoc
    {
        /// <summary>
        /// Parses a newFileSegment list into a completed doc.
        /// Lines within this list should not contain any line-breaks
        /// </summary>
        /// <param name="fileSegments">The new FileSegment list</param>
        public static XJEaseDocDescriptorType Parse<XJEaseDocDescriptorType>(List<FileSegment> fileSegments, FileLocation fileLocation) where XJEaseDocDescriptorType : XJEaseDocDescriptorBase, new()
        {
            Guard.AgainstNull(fileSegments, nameof(fileSegments));

            var xjEaseDocDescriptor = new XJEaseDocDescriptorType();
            xjEaseDocDescriptor.Populate(fileSegments, fileLocation);

            return xjEaseDocDescriptor;
        }

        internal static void Parse(List<string> lines, XJEaseDocTagCollectionBase tagCollection, FileLocation location = default(FileLocation))
        {
            Parse(lines.ToSegments(), tagCollection, location);
        }

        internal static void Parse(List<FileSegment> fileSegments, XJEaseDocTagCollectionBase tagCollection, FileLocation location)
        {
            Guard.AgainstNull(fileSegments, nameof(fileSegments));
            Guard.AgainstNull(tagCollection, nameof(tagCollection));

            // An empty segment list gives line 0 for the top-level tag.
            var fileLocation = new FileLocation(location, fileSegments.FirstOrDefault()?.LineNumber ?? 0);

            Tokeniser tokeniser = new Tokeniser(fileSegments);

            var topLevelNode = tagCollection.CreateDefaultTag(fileLocation);
            dynamic currentNode = topLevelNode;

            // The current node decides, token by token, whether the tokeniser gathers verbatim
            // text. That is why the tokeniser is pulled lazily and not run ahead of the parse.
            while (tokeniser.GetNextSegment(currentNode.RequiresVerbatimArguments) is FileSegment segment)
            {
                var word = segment.Text;
                fileLocation = new FileLocation(location, segment.LineNumber);

                if (word == Tokeniser.NewLine)              // if we reach a new-line, add it
                {
                    currentNode?.AddNewLine();              // Null-conditional just in case we get unexpectedly unbracketed syntax
                }
                else if (Regex.IsMatch(word, @"^@[^@]*$"))       // if the word begins with a single '@'
                {
                    if (IsRecognisedTagSyntax(word))
                    {
                        // The tag is matched against the nearest ancestor that accepts it, so a
                        // tag can close deeper open tags simply by being placed after them.
                        IXJEaseDocNode newNode = SearchForValidNodeType((object)currentNode, TagTypes[word]);
                        if (newNode != null)
                        {
                            dynamic newTag = newNode.CreateSubNode(TagTypes[word], fileLocation);
                            // Marker tags are added but never become the current node, so
                            // following arguments stay with the enclosing tag.
                            if (!newTag.IsMarkerTag)
                                currentNode = newTag;
                        }
                        else
                        {
                            // Recover as best as possible from an invalid tag
                            dynamic parentNode = currentNode;
                            // InvalidTag is not in the node catalogue, so the warning names the
                            // nearest real ancestor instead.
                            while (parentNode is InvalidTag)
                            {
                                parentNode = parentNode.ParentNode;
                            }

                            tagCollection.AddWarning(WarningId.InvalidDocTagContext, fileLocation,
                                /* {0} */ new TagHelpLink(TagTypes[word]),       // New help link for this invalid tag
                                /* {1} */ (!ReferenceEquals(parentNode, topLevelNode)) ? 
                                       $"This tag is not a valid subtag of tag {parentNode.TagSyntax}, nor of any of its ancestor tags." : 
                                       $"This tag is not a valid top-level tag.");
                            if (!XJEaseDocNode.NodeCatalogue[TagTypes[word]].IsMarkerTag)
                            {
                                // Arguments that follow an invalid non-marker tag are absorbed by
                                // the InvalidTag placeholder, while later valid tags can still
                                // attach above it through ParentNode.
                                currentNode = new InvalidTag { ParentNode = (IXJEaseDocNode)currentNode };
                            }
                        }
                    }
                    else
                    {
                        tagCollection.AddWarning(WarningId.UnrecognisedDocTag, fileLocation, segment.Text.Sanitise());
                        currentNode = new InvalidTag { ParentNode = (IXJEaseDocNode)currentNode };
                    }
                }
                else
                {
                    // Only a "@@" at the start of the word or after whitespace loses one "@"; for
                    // example "@@name" becomes "@name".
                    string sanitizedWord = Regex.Replace(word, @"(^|\s)(@@)", "$1@");  // If the word begins with '@@', replace with '@'
                    currentNode?.AddArgument(sanitizedWord);
                }
            }

            // Validation runs only after every token has been consumed, so it sees the finished
            // tree.
            tagCollection.Validate();
        }

        private static readonly Dictionary<string, Type> TagTypes = XJEaseDocNode.NodeCatalogue
            .Where(n => (n.Value.TagSyntax != null))
            .ToDictionary(t => t.Value.TagSyntax, t => t.Key, StringComparer.InvariantCultureIgnoreCase);

        internal static IXJEaseDocNode SearchForValidNodeType(dynamic parentNode, Type requestedSubTagType)
        {
            // The search first climbs past nodes that are not in the catalogue, such as
            // InvalidTag, then climbs further to the first ancestor that lists the requested type.
            // It returns null when no ancestor accepts it.
            while (parentNode != null && !XJEaseDocNode.NodeCatalogue.ContainsKey(parentNode.GetType()))
            {
                parentNode = parentNode.ParentNode;
            }

            while (parentNode != null && !XJEaseDocNode.NodeCatalogue[parentNode.GetType()].ValidSubNodeTypes.Contains(requestedSubTagType))
            {
                parentNode = parentNode.ParentNode;
            }

            return (IXJEaseDocNode)parentNode;
        }

        internal static bool IsRecognisedTagSyntax(string tag)
        {
            return TagTypes.ContainsKey(tag);
        }

        private class InvalidTag : XJEaseDocTag
        {
            public override string TagName => "invalidtag";

            public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions => new List<IHelpLinkOption<IXJEaseDocNode>>();

            protected override void ValidateInternal()
            {
            }
        }

        internal class Tokeniser
        {
            public static string NewLine => "\r\n";

            private readonly string m_fullText;
            private int m_index;

            private record CharToLineMap(int CharIndex, uint LineNumber);
            private readonly List<CharToLineMap> m_characterToLocationMap = new List<CharToLineMap>();

            public Tokeniser(List<FileSegment> fileSegments)
            {
                // Construct m_fullText, a single string containing all the FileSegments joined by newlines.
                // We need this so that the "@" syntax parsing can be done with a single Regex without worrying
                // about arguments being split across lines.

                var isFirstLine = true;
                var fullTextBuilder = new StringBuilder();

                foreach (var fileSegment in fileSegments)
                {
                    var line = fileSegment.Text.TrimEnd();

                    if (!isFirstLine)
                        fullTextBuilder.Append(NewLine);

                    // Each line's start offset is recorded before its text is appended, after any
                    // separator. FindLineNumber can then map any character index back to the
                    // source line, including indexes inside the separator.
                    m_characterToLocationMap.Add(new CharToLineMap(fullTextBuilder.Length, fileSegment.LineNumber));

                    // At most one leading space or tab is stripped, so any further indentation
                    // stays in verbatim arguments.
                    if ((line.Length > 0) && IsVisibleWhiteSpace(line[0]))    // Strip at most one visible whitespace character from the start
                        fullTextBuilder.Append(line, 1, line.Length - 1);
                    else
                        fullTextBuilder.Append(line);

                    isFirstLine = false;
                }

                m_fullText = fullTextBuilder.ToString();
            }

            public FileSegment GetNextSegment(bool verbatimArgumentMode)
            {
                if (m_index >= m_fullText.Length)
                    return null;            // No more tokens to parse, so return null

                var remainingText = m_fullText[m_index..];

                // In verbatim mode a run of text up to the next "@" followed by a letter comes
                // back as one argument, spaces and line breaks included. Inside that run, "@@x"
                // does not end it, because of the lookbehind.
                if (verbatimArgumentMode)
                {
                    // Match everything up to the start of the next new syntax (or end of string).
                    // We can't just match \A(.*?)[\t ]*((?<!@)@[A-Za-z]|\Z) since .* is greedy so will not stop at the first @ it sees

                    var verbatimMatch = Regex.Match(remainingText, @"\A(.*?)((?<!@)@[A-Za-z]|\Z)", RegexOptions.Singleline);
                    if (verbatimMatch.Success)
                    {
                        var verbatimArgument = verbatimMatch.Groups[1].Value;

                        if (verbatimArgument.Length > 0)
                        {
                            // However, if the match is only a single line break, let the normal tokenisation take over
                            var isLeadingWhitespace = IsVisibleWhiteSpace(verbatimArgument[0]) ? 1 : 0;
                            var isTrailingWhiteSpace = (verbatimArgument.Length > 1) && IsVisibleWhiteSpace(verbatimArgument[^1]) ? 1 : 0;

                            // A run that is only one space or tab on each side is left to normal
                            // tokenising. For example, " \r\n" has length 3 with 1 + 0 to trim, so
                            // it is returned as "\r\n"; a lone " " has length 1 with 1 + 0 to trim
                            // and falls through.
                            if (verbatimArgument.Length > isLeadingWhitespace + isTrailingWhiteSpace)
                            {
                                var lineNumber = FindLineNumber(m_index + isLeadingWhitespace);
                                // The index moves past the whole run, trimmed edges included, so
                                // the next call starts at the "@" tag or at the end of the text.
                                m_index += verbatimArgument.Length;

                                return new FileSegment(verbatimArgument[isLeadingWhitespace..^isTrailingWhiteSpace], lineNumber);
                            }
                        }
                    }
                }

                // A whitespace-only line yields nothing for group 1, so the bare "\r\n"
                // alternative makes every line break a token and keeps blank lines in the output.
                var tokenMatch = Regex.Match(remainingText, @"[ \t]*([^ \t\r\n]+)|(\r\n)");              // We must tokenise blank lines even if the line is composed of whitespace
                if (tokenMatch.Success)
                {
                    var token = string.IsNullOrEmpty(tokenMatch.Groups[1].Value) ? tokenMatch.Groups[2].Value : tokenMatch.Groups[1].Value;

                    // The token is looked up in the remaining text to skip the leading spaces and
                    // tabs the match consumed, so the index lands on the token itself.
                    m_index += remainingText.IndexOf(token);
                    var lineNumber = FindLineNumber(m_index);
                    m_index += token.Length;

                    return new FileSegment(token, lineNumber);
                }

                m_index = m_fullText.Length;
                return null;        // Couldn't match anything, so return null
            }

            private uint FindLineNumber(int charIndex)
            {
                // The first entry has offset 0, so every index from 0 up matches at least one
                // entry. Last() never throws here, as long as there was at least one segment.
                return m_characterToLocationMap.Last(m => m.CharIndex <= charIndex).LineNumber;
            }

            private static bool IsVisibleWhiteSpace(char c) => ((c == ' ') || (c == '\t'));
        }
    }
}
