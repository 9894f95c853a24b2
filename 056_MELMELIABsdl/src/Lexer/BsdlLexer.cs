using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reactive.Subjects;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.Bsdl.Lexer
{
    /// <summary>
    /// Splits a BSDL file into tokens. It reads the file itself, then, when the parser hands an
    /// attribute string back, the inside of that string before carrying on with the file. Which
    /// words are keywords depends on the mode: BSDL (strict, lax or 1990), package, or the kind
    /// of attribute string.
    /// </summary>
    internal sealed class BsdlLexer : IDisposable
    {
        private enum Mode
        {
            Strict,
            Lax,
            Bsdl1990,
            Package,
        }

        private sealed class Source
        {
            public string Text;
            public int Position;
            public int LineNo;
            public EmbeddedString Embedded;
            public BsdlLexerStringType StringType;
        }

        private static readonly Dictionary<string, Token> s_bsdlKeywords = Keywords(
            Token.ENTITY, Token.IS, Token.END, Token.GENERIC, Token.PORT, Token.USE, Token.ALL, Token.ATTRIBUTE, Token.OF,
            Token.CONSTANT, Token.PACKAGE, Token.BODY, Token.STRING, Token.BIT, Token.BIT_VECTOR, Token.TO, Token.DOWNTO,
            Token.IN, Token.OUT, Token.INOUT, Token.BUFFER, Token.LINKAGE, Token.BSDL_EXTENSION, Token.CELL_INFO);

        private static readonly Dictionary<string, Token> s_packageKeywords = Keywords(
            Token.ALL, Token.ATTRIBUTE, Token.BIDIR_IN, Token.BIDIR_OUT, Token.BODY, Token.BSDL_EXTENSION, Token.CAP,
            Token.CELL_INFO, Token.CLOCK, Token.CONSTANT, Token.CONTROL, Token.CONTROLR, Token.END, Token.EXTEST,
            Token.INPUT, Token.INTERNAL, Token.INTEST, Token.IS, Token.OBSERVE_ONLY, Token.ONE, Token.OUTPUT2,
            Token.OUTPUT3, Token.PACKAGE, Token.PI, Token.PO, Token.RUNBIST, Token.SAMPLE, Token.UPD, Token.USE,
            Token.X, Token.ZERO);

        private static readonly Dictionary<string, Token> s_boundaryRegisterKeywords = Keywords(
            Token.INPUT, Token.OUTPUT2, Token.OUTPUT3, Token.CONTROL, Token.CONTROLR, Token.INTERNAL, Token.CLOCK,
            Token.BIDIR, Token.OBSERVE_ONLY, Token.X);

        private static readonly Dictionary<string, Token> s_noKeywords = new Dictionary<string, Token>();

        private readonly string m_filename;
        private readonly Subject<Error> m_errors = new Subject<Error>();
        private readonly Stack<Source> m_sources = new Stack<Source>();
        private Mode m_mode;
        private bool m_allowMnemonicIdentifiers;
        private LexVal m_lexVal;

        public BsdlLexer(Stream stream, string filename, bool strict)
        {
            m_filename = filename;
            m_mode = strict ? Mode.Strict : Mode.Lax;
            string text;
            using (var reader = new StreamReader(stream, Encoding.GetEncoding(28591), true, 4096, leaveOpen: true))
            {
                text = reader.ReadToEnd();
            }
            m_sources.Push(new Source { Text = text, LineNo = 1 });
        }

        /// <summary>
        /// Problems found while lexing, such as a badly formed number or string.
        /// </summary>
        public IObservable<Error> Errors => m_errors;

        /// <summary>
        /// The text of the token just read.
        /// </summary>
        public string yytext { get; private set; } = "";

        public string Filename => m_filename;

        public FileLocation Location => new FileLocation(m_filename, (uint)CurrentLineNo);

        private int CurrentLineNo
        {
            get
            {
                var source = m_sources.Peek();
                return source.Embedded != null ? source.Embedded.GetLineNo(Math.Max(0, source.Position - 1)) : source.LineNo;
            }
        }

        /// <summary>
        /// Reads package keywords until the result is disposed, which puts the earlier mode back.
        /// </summary>
        public IDisposable EnterPackageMode()
        {
            Mode old = m_mode;
            m_mode = Mode.Package;
            return new ActionDisposable(() => m_mode = old);
        }

        /// <summary>
        /// Only keywords of BSDL 1990 are read where the versions differ.
        /// </summary>
        public void Enter1990Mode()
        {
            m_mode = Mode.Bsdl1990;
        }

        /// <summary>
        /// Words that are keywords are read as identifiers, for register mnemonics, until
        /// EndAllowMnemonicIdentifiers.
        /// </summary>
        public void StartAllowMnemonicIdentifiers() => m_allowMnemonicIdentifiers = true;

        public void EndAllowMnemonicIdentifiers() => m_allowMnemonicIdentifiers = false;

        public string GetQuotedString(string quotedString) => quotedString;

        public EmbeddedString NewEmbeddedString(string quotedString, int lineNo) => new EmbeddedString(quotedString, lineNo);

        /// <summary>
        /// The next tokens come from inside the string, then from the file again.
        /// </summary>
        public void ProcessEmbeddedString(EmbeddedString embedded, BsdlLexerStringType stringType)
        {
            m_sources.Push(new Source { Text = embedded.Text, Embedded = embedded, StringType = stringType });
        }

        public ref LexVal Lex()
        {
            m_lexVal = default(LexVal);

            while (true)
            {
                var source = m_sources.Peek();
                SkipSpaceAndComments(source);
                if (source.Position < source.Text.Length)
                {
                    break;
                }
                if (m_sources.Count == 1)
                {
                    yytext = "";
                    m_lexVal.Value = Token.EOF;
                    m_lexVal.yyLineNo = CurrentLineNo;
                    return ref m_lexVal;
                }
                m_sources.Pop();
            }

            var src = m_sources.Peek();
            int start = src.Position;
            m_lexVal.Value = Read(src);
            yytext = src.Text.Substring(start, src.Position - start);
            m_lexVal.yyLineNo = src.Embedded != null ? src.Embedded.GetLineNo(start) : src.LineNo;
            return ref m_lexVal;
        }

        private void SkipSpaceAndComments(Source source)
        {
            string text = source.Text;
            while (source.Position < text.Length)
            {
                char c = text[source.Position];
                if (c == '\n')
                {
                    source.LineNo++;
                    source.Position++;
                }
                else if (char.IsWhiteSpace(c))
                {
                    source.Position++;
                }
                else if (c == '-' && source.Position + 1 < text.Length && text[source.Position + 1] == '-')
                {
                    while (source.Position < text.Length && text[source.Position] != '\n')
                    {
                        source.Position++;
                    }
                }
                else
                {
                    break;
                }
            }
        }

        private Token Read(Source source)
        {
            string text = source.Text;
            char c = text[source.Position];

            if (char.IsLetter(c))
            {
                int start = source.Position;
                while (source.Position < text.Length && (char.IsLetterOrDigit(text[source.Position]) || text[source.Position] == '_'))
                {
                    source.Position++;
                }
                string word = text.Substring(start, source.Position - start);
                if (!m_allowMnemonicIdentifiers && CurrentKeywords(source).TryGetValue(word, out Token keyword))
                {
                    return keyword;
                }
                m_lexVal.StringVal = word;
                return Token.ID;
            }

            if (char.IsDigit(c))
            {
                return ReadNumber(source);
            }

            if (c == '"')
            {
                return ReadQuotedString(source);
            }

            source.Position++;
            switch (c)
            {
                case '(': return Token.BRA;
                case ')': return Token.KET;
                case ';': return Token.SEMICOLON;
                case ',': return Token.COMMA;
                case '.': return Token.DOT;
                case '&': return Token.AMPERSAND;
                case '*': return Token.STAR;
                case '-': return Token.MINUS;
                case '+': return Token.PLUS;
                case '[': return Token.LSQUARE;
                case ']': return Token.RSQUARE;
                case ':':
                    if (source.Position < text.Length && text[source.Position] == '=')
                    {
                        source.Position++;
                        return Token.ASSIGN;
                    }
                    return Token.COLON;
                default:
                    return Token.INVALID;
            }
        }

        /// <summary>
        /// Digits give an INTEGER; a fraction or exponent gives a REAL.
        /// </summary>
        private Token ReadNumber(Source source)
        {
            string text = source.Text;
            int start = source.Position;
            bool isReal = false;

            while (source.Position < text.Length && char.IsDigit(text[source.Position]))
            {
                source.Position++;
            }
            if (source.Position + 1 < text.Length && text[source.Position] == '.' && char.IsDigit(text[source.Position + 1]))
            {
                isReal = true;
                source.Position++;
                while (source.Position < text.Length && char.IsDigit(text[source.Position]))
                {
                    source.Position++;
                }
            }
            if (source.Position < text.Length && (text[source.Position] == 'e' || text[source.Position] == 'E'))
            {
                int save = source.Position++;
                if (source.Position < text.Length && (text[source.Position] == '+' || text[source.Position] == '-'))
                {
                    source.Position++;
                }
                if (source.Position < text.Length && char.IsDigit(text[source.Position]))
                {
                    isReal = true;
                    while (source.Position < text.Length && char.IsDigit(text[source.Position]))
                    {
                        source.Position++;
                    }
                }
                else
                {
                    source.Position = save;
                }
            }

            string number = text.Substring(start, source.Position - start);
            if (isReal)
            {
                if (!double.TryParse(number, NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, NumberFormatInfo.InvariantInfo, out m_lexVal.RealVal))
                {
                    ReportError("Invalid real number format: " + number);
                }
                return Token.REAL;
            }

            if (!uint.TryParse(number, NumberStyles.None, NumberFormatInfo.InvariantInfo, out m_lexVal.IntVal))
            {
                ReportError("Invalid integer: " + number);
            }
            return Token.INTEGER;
        }

        /// <summary>
        /// A string ends at the next quote on the same line.
        /// </summary>
        private Token ReadQuotedString(Source source)
        {
            string text = source.Text;
            int start = ++source.Position;
            while (source.Position < text.Length && text[source.Position] != '"' && text[source.Position] != '\n')
            {
                source.Position++;
            }

            m_lexVal.QuotedString = text.Substring(start, source.Position - start);
            m_lexVal.StringVal = m_lexVal.QuotedString;

            if (source.Position < text.Length && text[source.Position] == '"')
            {
                source.Position++;
            }
            else
            {
                ReportError("Unterminated string");
            }
            return Token.QUOTED_STRING;
        }

        private Dictionary<string, Token> CurrentKeywords(Source source)
        {
            if (source.Embedded != null)
            {
                return source.StringType == BsdlLexerStringType.BoundaryRegister ? s_boundaryRegisterKeywords : s_noKeywords;
            }
            return m_mode == Mode.Package ? s_packageKeywords : s_bsdlKeywords;
        }

        private void ReportError(string message)
        {
            m_errors.OnNext(new Error(Location, $"{message}"));
        }

        private static Dictionary<string, Token> Keywords(params Token[] tokens)
        {
            var keywords = new Dictionary<string, Token>(StringComparer.OrdinalIgnoreCase);
            foreach (var token in tokens)
            {
                keywords.Add(token.ToString(), token);
            }
            return keywords;
        }

        public void Dispose()
        {
            m_errors.OnCompleted();
            m_errors.Dispose();
        }
    }
}
