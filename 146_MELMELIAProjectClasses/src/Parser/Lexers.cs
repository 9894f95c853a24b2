using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.ProjectClasses.Parser
{
    /// <summary>The tokens of a passive device (PDD) connection file.</summary>
    internal enum PddToken
    {
        EOF,
        Invalid,
        Pin,
        EmptyString,
        Assign,
        Semicolon,
        CompatVersion,
        Description,
        Connection,
        List,
        Connect,
        Pull,
        Couple,
        DiffTerm,
        BiasTerm,
        To,
        End,
    }

    /// <summary>The tokens of a logic device description (LDD) file.</summary>
    internal enum LddToken
    {
        EOF,
        Invalid,
        Value,
        EmptyString,
        Assign,
        Semicolon,
        Comma,
        OpenBracket,
        CloseBracket,
        Namespace,
        Table,
        End,
        Logic,
        Name,
        PartName,
        And,
        Or,
        Nand,
        Nor,
        CompatVersion,
        Version,
        Description,
        PinOut,
        Power,
        Ground,
        Footprint,
        Direct,
    }

    /// <summary>
    /// Splits the text of a project description file into words (letters, digits and '_'),
    /// quoted strings, ":=" and single punctuation characters. Comments run from "//" to the end
    /// of the line or between "/*" and "*/"; the comment lines are kept so that a file's header
    /// can be written back.
    /// </summary>
    internal abstract class DescriptionLexer : IDisposable
    {
        protected enum Kind { EOF, Word, String, Symbol }

        private readonly string m_text;
        private readonly StringBuilder m_comments = new StringBuilder();
        private int m_pos;
        private int m_lineNo = 1;

        protected DescriptionLexer(MelmeliaFile file)
        {
            Filename = file.ProjectFileName;
            using (var stream = file.ProjectIoContext.Open(file.ProjectFileName, FileMode.Open, FileAccess.Read, OpenOptions.Default))
            using (var reader = new StreamReader(stream))
            {
                m_text = reader.ReadToEnd();
            }
        }

        protected DescriptionLexer(byte[] contents, string filename)
        {
            Filename = filename;
            using (var reader = new StreamReader(new MemoryStream(contents)))
            {
                m_text = reader.ReadToEnd();
            }
        }

        public string Filename { get; }

        /// <summary>Returns the comment lines read so far and forgets them.</summary>
        public string TakeComments()
        {
            string comments = m_comments.ToString();
            m_comments.Clear();
            return comments;
        }

        protected (Kind kind, string text, int line) NextRaw()
        {
            SkipSpaceAndComments();
            int line = m_lineNo;
            if (m_pos >= m_text.Length)
            {
                return (Kind.EOF, "", line);
            }

            char c = m_text[m_pos];
            if (char.IsLetterOrDigit(c) || c == '_')
            {
                int start = m_pos;
                while (m_pos < m_text.Length && (char.IsLetterOrDigit(m_text[m_pos]) || m_text[m_pos] == '_'))
                {
                    m_pos++;
                }
                return (Kind.Word, m_text.Substring(start, m_pos - start), line);
            }

            if (c == '"')
            {
                return (Kind.String, ReadString(), line);
            }

            if (c == ':' && m_pos + 1 < m_text.Length && m_text[m_pos + 1] == '=')
            {
                m_pos += 2;
                return (Kind.Symbol, ":=", line);
            }

            m_pos++;
            return (Kind.Symbol, c.ToString(), line);
        }

        private string ReadString()
        {
            var sb = new StringBuilder();
            m_pos++;
            while (true)
            {
                if (m_pos >= m_text.Length || m_text[m_pos] == '\n')
                {
                    throw new ParseException(new FileLocation(Filename, (uint)m_lineNo), "Unterminated string");
                }
                char c = m_text[m_pos++];
                if (c == '"')
                {
                    return sb.ToString();
                }
                if (c == '\\' && m_pos < m_text.Length)
                {
                    char e = m_text[m_pos++];
                    c = e == 'n' ? '\n' : e == 'r' ? '\r' : e;
                }
                sb.Append(c);
            }
        }

        private void SkipSpaceAndComments()
        {
            while (m_pos < m_text.Length)
            {
                char c = m_text[m_pos];
                if (c == '\n')
                {
                    m_lineNo++;
                    m_pos++;
                }
                else if (char.IsWhiteSpace(c))
                {
                    m_pos++;
                }
                else if (c == '/' && m_pos + 1 < m_text.Length && m_text[m_pos + 1] == '/')
                {
                    int end = m_text.IndexOf('\n', m_pos);
                    if (end < 0)
                    {
                        end = m_text.Length;
                    }
                    m_comments.AppendLine(m_text.Substring(m_pos, end - m_pos).TrimEnd('\r'));
                    m_pos = end;
                }
                else if (c == '/' && m_pos + 1 < m_text.Length && m_text[m_pos + 1] == '*')
                {
                    int end = m_text.IndexOf("*/", m_pos + 2, StringComparison.Ordinal);
                    end = end < 0 ? m_text.Length : end + 2;
                    string comment = m_text.Substring(m_pos, end - m_pos);
                    m_comments.AppendLine(comment);
                    foreach (char ch in comment)
                    {
                        if (ch == '\n')
                        {
                            m_lineNo++;
                        }
                    }
                    m_pos = end;
                }
                else
                {
                    return;
                }
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Reads the tokens of a PDD file; pin numbers and quoted field values come out as Pin.</summary>
    internal sealed class PddLexer : DescriptionLexer
    {
        private static readonly Dictionary<string, PddToken> Keywords = new Dictionary<string, PddToken>
        {
            { "COMPAT_VERSION", PddToken.CompatVersion },
            { "DESCRIPTION", PddToken.Description },
            { "CONNECTION", PddToken.Connection },
            { "LIST", PddToken.List },
            { "CONNECT", PddToken.Connect },
            { "PULL", PddToken.Pull },
            { "COUPLE", PddToken.Couple },
            { "DIFF_TERM", PddToken.DiffTerm },
            { "BIAS_TERM", PddToken.BiasTerm },
            { "TO", PddToken.To },
            { "END", PddToken.End },
        };

        public PddLexer(MelmeliaFile file) : base(file)
        {
        }

        public PddLexer(byte[] contents, string filename) : base(contents, filename)
        {
        }

        public PddLexVal NextToken()
        {
            var (kind, text, line) = NextRaw();
            switch (kind)
            {
                case Kind.EOF:
                    return new PddLexVal(PddToken.EOF, text, line);
                case Kind.Word:
                    return new PddLexVal(Keywords.TryGetValue(text, out var keyword) ? keyword : PddToken.Pin, text, line);
                case Kind.String:
                    return new PddLexVal(text.Length == 0 ? PddToken.EmptyString : PddToken.Pin, text, line);
                default:
                    return new PddLexVal(text == ":=" ? PddToken.Assign : text == ";" ? PddToken.Semicolon : PddToken.Invalid, text, line);
            }
        }
    }

    /// <summary>Reads the tokens of an LDD file; names, pin numbers, truth table values and quoted strings come out as Value.</summary>
    internal sealed class LddLexer : DescriptionLexer
    {
        private static readonly Dictionary<string, LddToken> Keywords = new Dictionary<string, LddToken>
        {
            { "NAMESPACE", LddToken.Namespace },
            { "TABLE", LddToken.Table },
            { "END", LddToken.End },
            { "LOGIC", LddToken.Logic },
            { "NAME", LddToken.Name },
            { "PARTNAME", LddToken.PartName },
            { "AND", LddToken.And },
            { "OR", LddToken.Or },
            { "NAND", LddToken.Nand },
            { "NOR", LddToken.Nor },
            { "COMPAT_VERSION", LddToken.CompatVersion },
            { "VERSION", LddToken.Version },
            { "DESCRIPTION", LddToken.Description },
            { "PINOUT", LddToken.PinOut },
            { "POWER", LddToken.Power },
            { "GROUND", LddToken.Ground },
            { "FOOTPRINT", LddToken.Footprint },
            { "DIRECT", LddToken.Direct },
        };

        public LddLexer(MelmeliaFile file) : base(file)
        {
        }

        public LddLexVal NextToken()
        {
            var (kind, text, line) = NextRaw();
            switch (kind)
            {
                case Kind.EOF:
                    return new LddLexVal(LddToken.EOF, text, line);
                case Kind.Word:
                    return new LddLexVal(Keywords.TryGetValue(text, out var keyword) ? keyword : LddToken.Value, text, line);
                case Kind.String:
                    return new LddLexVal(text.Length == 0 ? LddToken.EmptyString : LddToken.Value, text, line);
                default:
                    switch (text)
                    {
                        case ":=": return new LddLexVal(LddToken.Assign, text, line);
                        case ";": return new LddLexVal(LddToken.Semicolon, text, line);
                        case ",": return new LddLexVal(LddToken.Comma, text, line);
                        case "(": return new LddLexVal(LddToken.OpenBracket, text, line);
                        case ")": return new LddLexVal(LddToken.CloseBracket, text, line);
                        default: return new LddLexVal(LddToken.Invalid, text, line);
                    }
            }
        }
    }
}
