/*
 * Turns a byte stream of EDIF text into tokens for a parser, one token per NextToken call.
 * NextTokenCore runs a character state machine over a 4096-byte buffer that GetChar and
 * ReadNextBuffer refill, and UngetChar gives back the character that ends a number, name or
 * keyword so the next call starts on it. A stack of ContextRecord objects follows the bracket
 * nesting: an opening keyword pushes a record and NextToken pops one for each closing bracket. The
 * top record decides which bare words become specific tokens and which child keywords may appear
 * only once. The bottom record is never popped, and m_current always refers to the top record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using MELMELIA.Common;

// ReSharper disable once CheckNamespace
namespace MELMELIA.NetList.Edif.Lexer
{
    [SuppressMessage( "ReSharper", "SwitchStatementMissingSomeCases" )]
    internal sealed partial class EdifLexer : IDisposable
    {
        /// <summary>
        /// Bytes requested per read; ReadNextBuffer may receive fewer than this.
        /// </summary>
        const int BufSize = 4096;

        /// <summary>
        /// Raw input bytes. m_bufUsed counts the valid ones from the last read, and m_bufPos is the
        /// next one GetChar hands out.
        /// </summary>
        readonly byte[] m_buf = new byte[ BufSize ];
        int m_bufUsed;
        int m_bufPos;

        /// <summary>
        /// Text of the token being scanned. Every character is appended before the state is
        /// examined, so a state that ends a token first cuts off the terminator it just appended.
        /// </summary>
        readonly StringBuilder m_yytext = new StringBuilder();
        /// <summary>
        /// Decoded content of a string literal. It is kept apart from m_yytext so that %-code
        /// digits can collect in m_yytext while the string keeps growing.
        /// </summary>
        readonly StringBuilder m_string = new StringBuilder();

        /// <summary>
        /// Owned by the lexer: Dispose closes it.
        /// </summary>
        readonly Stream m_input;

        /// <summary>
        /// Marks end of input. Input bytes become chars 0 to 255, so this value can never come from
        /// the data itself.
        /// </summary>
        const char Eof = '\uFFFF';

        /// <summary>
        /// Line counter starting at 1. Only '\n' advances it, so LF and CRLF line ends count alike.
        /// </summary>
        int m_lineNo = 1;

        /// <summary>
        /// One record for each open bracket, plus the bottom record created by the constructor.
        /// </summary>
        readonly Stack<ContextRecord> m_contextStack = new Stack<ContextRecord>();
        /// <summary>
        /// Set on every push and in PopContext so that it equals the stack's top, which lets
        /// lookups skip Peek.
        /// </summary>
        ContextRecord m_current;

        /// <summary>Initialises a new instance of the <see cref="EdifLexer"/> class.</summary>
        /// <param name="stream"></param>
        public EdifLexer( Stream stream )
        {
            this.m_input = stream;
            // The bottom record uses the context stored at index 0 of m_contexts. PopContext
            // refuses to remove it.
            this.m_contextStack.Push( this.m_current = new ContextRecord( m_contexts[ 0 ] ) );
        }

        public void Dispose()
        {
            // A null stream is skipped rather than failing.
            this.m_input?.Close();
        }

        /// <summary>
        /// Wraps NextTokenCore. It stamps the line number on the result and pops the context record
        /// when the token is ')', so a record pushed by an opening keyword lasts exactly until its
        /// closing bracket. An extra ')' at the bottom record makes PopContext throw
        /// ParseException.
        /// </summary>
        [SuppressMessage( "ReSharper", "FunctionComplexityOverflow" )]
        [SuppressMessage( "ReSharper", "PossibleNullReferenceException" )]
        public EdifToken NextToken( ref LexVal yylval )
        {
            // ReSharper disable once TailRecursiveCall
            EdifToken result = this.NextTokenCore( ref yylval );
            yylval.yyLineNo = this.m_lineNo;
            if( result == EdifToken.CLOSE_BRACKET )
            {
                this.PopContext();
            }

            return result;
        }

        /// <summary>
        /// Reads characters until one token is complete. Each character is appended to m_yytext,
        /// and the current State chooses to continue, change state or return. The character that
        /// ends a number, name or keyword is pushed back with UngetChar and trimmed from m_yytext.
        /// Opening keywords push context records here; closing brackets are popped by NextToken.
        /// </summary>
        public EdifToken NextTokenCore( ref LexVal yylval )
        {
            State state = State.Start;
            // m_yytext is shared across calls, so it is emptied for each new token.
            this.m_yytext.Length = 0;

            while( true )
            {
                var chr = this.GetChar();
                this.m_yytext.Append( chr );
                switch( state )
                {
                    case State.Start:
                        // A leading '-' joins the digits, so '-12' gives -12. A lone '-' gives the
                        // text "-", which int.TryParse rejects, so the result is INVALID.
                        if( char.IsDigit( chr ) || chr == '-' )
                        {
                            state = State.Int;
                        }
                        else if( char.IsLetter( chr ) || chr == '&' ) // keywords can start with an &
                        {
                            if( chr == '&' )
                            {
                                // The '&' was already appended; clearing drops it, so '&abc'
                                // yields the same text as 'abc'.
                                this.m_yytext.Length = 0;
                            }

                            state = State.Ident;
                        }
                        else if( char.IsWhiteSpace( chr ) )
                        {
                            // Whitespace is consumed between tokens, and clearing keeps it out of
                            // the next token's text.
                            if( chr == '\n' )
                            {
                                ++this.m_lineNo;
                            }

                            this.m_yytext.Length = 0;
                            continue;
                        }
                        else if( chr == '(' )
                        {
                            // The '(' is discarded so that the keyword text starts at its first
                            // letter.
                            this.m_yytext.Length = 0;
                            state = State.Keyword;
                        }
                        else if( chr == '"' )
                        {
                            // The quote is cleared from m_yytext by the String state; the content
                            // goes to m_string.
                            state = State.String;
                        }
                        else if( chr == '+' )
                        {
                            // '+' is dropped so that int.TryParse sees only digits: '+12' gives
                            // 12. A '+' followed by a non-digit leaves empty text and gives
                            // INVALID.
                            this.m_yytext.Length = 0;
                            state = State.Int;
                        }
                        else if( chr == Eof )
                        {
                            // EOF is returned without touching the context stack.
                            return EdifToken.EOF;
                        }
                        else if( chr == ')' )
                        {
                            yylval.Text = ")";
                            return EdifToken.CLOSE_BRACKET;
                        }
                        else
                        {
                            // Any other character is consumed and returned alone as INVALID; for
                            // example, '#' gives the text "#".
                            yylval.Text = this.m_yytext.ToString();
                            return EdifToken.INVALID;
                        }

                        break;

                    case State.Int:
                        if( char.IsDigit( chr ) )
                        {
                            continue;
                        }

                        // The terminator is given back, so for '12)' the next call returns
                        // CLOSE_BRACKET.
                        this.UngetChar( chr );
                        --this.m_yytext.Length;
                        yylval.Text = this.m_yytext.ToString();
                        // Values outside the int range, such as 3000000000, fail to parse and come
                        // back as INVALID with the digits as text.
                        if( int.TryParse( yylval.Text, out yylval.Integer ) )
                        {
                            return EdifToken.INT;
                        }

                        return EdifToken.INVALID;

                    case State.Ident:
                        if( char.IsLetterOrDigit( chr ) )
                        {
                            continue;
                        }

                        // Underscores continue a name, so 'net_1' is one identifier, while '-' or
                        // '.' ends it.
                        if( chr == '_' )
                        {
                            continue;
                        }

                        this.UngetChar( chr );
                        --this.m_yytext.Length;
                        yylval.Text = this.m_yytext.ToString();
                        // A bare word becomes a specific token only inside a context that has a
                        // token list, ignoring case. For example, 'R90' inside '(orientation'
                        // gives R90, and IDENT elsewhere.
                        if( this.m_current.Context.HasTokens && this.TryMatchToken( yylval.Text, out var code ) )
                        {
                            return code;
                        }

                        return EdifToken.IDENT;

                    case State.Keyword:
                        if( char.IsLetter( chr ) || chr == '&' )
                        {
                            // Unlike the Start state, this keeps a leading '&' in the keyword
                            // text.
                            state = State.Keyword2;
                        }
                        else if( char.IsWhiteSpace( chr ) )
                        {
                            // Whitespace after '(' is skipped, so '( cell' reads as 'cell'.
                            this.m_yytext.Length = 0;
                            continue;
                        }
                        else
                        {
                            // A '(' followed by anything but a letter, '&' or whitespace gives
                            // INVALID. The character is given back and no context record is
                            // pushed.
                            this.UngetChar( chr );
                            return EdifToken.INVALID;
                        }

                        break;

                    case State.Keyword2:
                        if( char.IsLetterOrDigit( chr ) )
                        {
                            continue;
                        }

                        if( chr == '_' )
                        {
                            continue;
                        }

                        this.UngetChar( chr );
                        --this.m_yytext.Length;
                        yylval.Text = this.m_yytext.ToString();
                        // A keyword that is allowed as a child of the current context pushes a new
                        // context and returns that context's token. Otherwise the generic KEYWORD
                        // is returned and a record with the current rules is pushed for its ')'.
                        if( this.m_current.Context.HasChildContexts && this.TryMatchContext( yylval.Text, out code ) )
                        {
                            return code;
                        }

                        this.m_contextStack.Push( this.m_current = new ContextRecord( this.m_current.Context ) );
                        return EdifToken.KEYWORD;

                    case State.String:
                        // Line breaks inside a string are counted but not stored: neither '\n' nor
                        // '\r' reaches m_string.
                        if( chr == '\n' )
                        {
                            ++this.m_lineNo;
                        }
                        else if( chr == '\r' )
                        {
                        }
                        else if( chr == '"' || chr == Eof )
                        {
                            // A string still open at end of input returns STR with whatever was
                            // collected.
                            yylval.Text = this.m_string.Take();
                            return EdifToken.STR;
                        }
                        else if( chr == '%' )
                        {
                            // '%' starts a run of decimal character codes: "a%65 66%b" yields
                            // aABb.
                            state = State.AsciiChar;
                        }
                        else
                        {
                            this.m_string.Append( chr );
                        }

                        // Cleared after each string character, so only %-code digits ever
                        // accumulate in m_yytext.
                        this.m_yytext.Length = 0;
                        continue;

                    case State.AsciiChar:
                        if( char.IsDigit( chr ) )
                        {
                            state = State.AsciiChar2;
                            continue;
                        }
                        else if( chr == '%' || chr == Eof )
                        {
                            // A second '%' or end of input returns to plain string text.
                            // Whitespace between codes falls through to the clearing below.
                            state = State.String;
                        }
                        else if( chr == '\n' )
                        {
                            ++this.m_lineNo;
                        }
                        else if( !char.IsWhiteSpace( chr ) )
                        {
                            // Any other character ends the code run without a closing '%'. It is
                            // given back and read again in the String state, so "%65x" yields Ax.
                            this.UngetChar( chr );
                            state = State.String;
                            continue;
                        }

                        this.m_yytext.Length = 0;
                        continue;

                    case State.AsciiChar2:
                        if( !char.IsDigit( chr ) )
                        {
                            this.UngetChar( chr );
                            --this.m_yytext.Length;
                            string text = this.m_yytext.Take();
                            if( !int.TryParse( text, out int value ) )
                            {
                                // A digit run too long for int throws ParseException rather than
                                // returning a token.
                                throw new ParseException( "Invalid ASCII character value: " + text );
                            }

                            // Only the low byte is kept: 65 gives 'A', and 321 gives 'A' too,
                            // since 321 - 256 = 65.
                            char add = (char)(byte)value;
                            this.m_string.Append( add );
                            // Returns to AsciiChar so that further codes separated by whitespace
                            // can follow.
                            state = State.AsciiChar;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Drops the record of the bracket just closed and makes the one beneath current. The
        /// bottom record stays, so an unmatched ')' throws ParseException.
        /// </summary>
        void PopContext()
        {
            if( this.m_contextStack.Count > 1 )
            {
                this.m_contextStack.Pop();
                this.m_current = this.m_contextStack.Peek();
            }
            else
            {
                throw new ParseException( "Unmatched closing bracket" );
            }
        }

        /// <summary>
        /// The fast path returns the next buffered byte; only an exhausted buffer calls
        /// ReadNextBuffer.
        /// </summary>
        [MethodImpl( MethodImplOptions.AggressiveInlining )]
        char GetChar()
        {
            if( this.m_bufPos < this.m_bufUsed )
            {
                // There is no text decoding: each byte becomes the char of the same value, so byte
                // 0xE9 becomes U+00E9.
                return (char)this.m_buf[ this.m_bufPos++ ];
            }

            return this.ReadNextBuffer();
        }

        char ReadNextBuffer()
        {
            this.m_bufUsed = this.m_input.Read( this.m_buf, 0, BufSize );
            // At end of input m_bufUsed is 0 and m_bufPos is left as it was, so every later
            // GetChar reads the stream again and gets Eof again.
            if( this.m_bufUsed == 0 )
            {
                return Eof;
            }

            // Resetting before the first byte is returned means UngetChar can step back over that
            // byte.
            this.m_bufPos = 0;
            return (char)this.m_buf[ this.m_bufPos++ ];
        }

        /// <summary>
        /// Steps back one position and writes the character there, so the next GetChar returns it.
        /// Position 0 throws instead.
        /// </summary>
        void UngetChar( char ch )
        {
            if( this.m_bufPos == 0 )
            {
                throw new InvalidOperationException( "Buffer underflow" );
            }

            this.m_buf[ --this.m_bufPos ] = (byte)ch;
        }

        /// <summary>
        /// FindKeyword maps the text to its registered spelling, ignoring case, or to null. The
        /// current context then decides whether that spelling is one of its tokens.
        /// </summary>
        bool TryMatchToken( string text, out EdifToken code )
        {
            string keyword = FindKeyword( text );
            return this.m_current.Context.IsTokenValid( keyword, out code );
        }

        /// <summary>
        /// When the current context accepts the keyword as a child, this pushes a record for that
        /// child and returns its code. Once-only children are tracked in the current record, so a
        /// second '(status' directly inside the same '(cell' throws ParseException. A second cell
        /// gets a fresh record and may have its own status.
        /// </summary>
        bool TryMatchContext( string text, out EdifToken code )
        {
            string keyword = FindKeyword( text );
            if( this.m_current.Context.IsContextValid( keyword, out Context context, out bool mustBeUnique ) )
            {
                if( mustBeUnique )
                {
                    if( this.m_current.HasUsed( context ) )
                    {
                        throw new ParseException( $"'{text}' is used more than once within '{this.m_current.Context.Name}'." );
                    }

                    this.m_current.MarkUsed( context );
                }

                this.m_contextStack.Push( this.m_current = new ContextRecord( context ) );
                code = context.Code;
                return true;
            }

            // This is a placeholder only; the caller reads the code only when true is returned.
            code = EdifToken.EOF;
            return false;
        }

        /// <summary>Finds the token or context.</summary>
        /// <param name="text">The text.</param>
        /// <returns>Parse token or NULL, if no definition was found.</returns>
        static string FindKeyword( string text )
        {
            // The case-insensitive comparer lets 'CELL' find the stored 'cell'. Unknown text
            // leaves keyword null.
            m_keywords.TryGetValue( text, out string keyword );
            return keyword;
        }

        /// <summary>
        /// Marks a table entry as allowed at most once by negating its code. BuildContextTree
        /// reverses it with Abs and reads the sign as the flag, which needs every marked code to be
        /// positive.
        /// </summary>
        static EdifToken Once( EdifToken token ) => (EdifToken)( -(int)token );

        /// <summary>
        /// Compiled only in DEBUG builds, and writes only when the 'edifLexer' switch is enabled.
        /// </summary>
        [Conditional( "DEBUG" )]
        void TraceToken( EdifToken token, LexVal yylval )
        {
            if( m_debugSwitch.Enabled )
            {
                Trace.WriteLine( $"Token: [context {this.m_current.Context.Name}] {token} {yylval.Text} #{yylval.yyLineNo}" );
            }
        }

        /// <summary>
        /// Same build and switch conditions as TraceToken; writes the current context's name.
        /// </summary>
        [Conditional( "DEBUG" )]
        [SuppressMessage( "ReSharper", "CompareOfFloatsByEqualityOperator" )]
        void TracePushContext()
        {
            if( m_debugSwitch.Enabled )
            {
                Trace.WriteLine( "Pop " + this.m_current.Context.Name );
            }
        }

        /// <summary>
        /// Same conditions again; writes the name of the context on top of the stack.
        /// </summary>
        [Conditional( "DEBUG" )]
        void TracePopContext()
        {
            if( m_debugSwitch.Enabled )
            {
                Trace.WriteLine( "Pop " + this.m_current.Context.Name );
            }
        }

        /// <summary>
        /// State for one open bracket: the context whose rules apply and the codes of the once-only
        /// children already opened inside it. A record pushed for an unrecognised keyword reuses
        /// the enclosing Context but starts with an empty list.
        /// </summary>
        sealed class ContextRecord
        {
            public Context Context { get; }

            /// <summary>
            /// Codes of once-only children seen so far in this bracket, searched linearly by
            /// HasUsed.
            /// </summary>
            readonly List<EdifToken> m_usedCodes = new List<EdifToken>();

            public ContextRecord( Context context )
            {
                this.Context = context;
            }

            public bool HasUsed( Context context ) => this.m_usedCodes.Contains( context.Code );

            public void MarkUsed( Context context ) => this.m_usedCodes.Add( context.Code );

            public override string ToString() => $"<<{this.Context}>>";
        }

        /// <summary>
        /// Table row holding a context code and the bare-word tokens valid directly inside it; read
        /// by BuildTokenTree.
        /// </summary>
        readonly struct ContextTokens
        {
            public EdifToken[] Tokens { get; }
            public EdifToken Context { get; }

            public ContextTokens( EdifToken[] tokens, EdifToken context )
            {
                this.Tokens = tokens;
                this.Context = context;
            }
        }

        /// <summary>
        /// Table row holding a parent context code and the child codes that may open inside it,
        /// with negative ones being once-only; read by BuildContextTree.
        /// </summary>
        readonly struct ContextChildren
        {
            public EdifToken[] Children { get; }
            public EdifToken Parent { get; }

            public ContextChildren( EdifToken[] children, EdifToken parent )
            {
                this.Children = children;
                this.Parent = parent;
            }
        }
    }
}
