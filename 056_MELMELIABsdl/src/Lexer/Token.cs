using System;

namespace MELMELIA.Bsdl.Lexer
{
    /// <summary>
    /// What the lexer returns: the end of input, literals, punctuation and the keywords of
    /// BSDL, its packages and its attribute strings. Each grammar maps these onto its own codes.
    /// </summary>
    internal enum Token
    {
        EOF = 0,
        INVALID,
        ID,
        INTEGER,
        REAL,
        QUOTED_STRING,

        // Punctuation
        BRA,
        KET,
        COLON,
        SEMICOLON,
        COMMA,
        DOT,
        ASSIGN,
        AMPERSAND,
        STAR,
        MINUS,
        PLUS,
        LSQUARE,
        RSQUARE,

        // VHDL structure
        ENTITY,
        IS,
        END,
        GENERIC,
        PORT,
        USE,
        ALL,
        ATTRIBUTE,
        OF,
        CONSTANT,
        PACKAGE,
        BODY,
        STRING,
        BIT,
        BIT_VECTOR,
        TO,
        DOWNTO,
        IN,
        OUT,
        INOUT,
        BUFFER,
        LINKAGE,
        BSDL_EXTENSION,
        CELL_INFO,

        // Cell contexts, instructions and data sources
        INPUT,
        OUTPUT2,
        OUTPUT3,
        CONTROL,
        CONTROLR,
        INTERNAL,
        CLOCK,
        BIDIR,
        BIDIR_IN,
        BIDIR_OUT,
        OBSERVE_ONLY,
        EXTEST,
        INTEST,
        SAMPLE,
        RUNBIST,
        PI,
        PO,
        CAP,
        UPD,
        ZERO,
        ONE,
        X,
    }

    /// <summary>
    /// Terminal codes of the package grammar, in the order of its symbol table.
    /// </summary>
    internal enum PackageToken
    {
        EOF = 0,
        ALL,
        ASSIGN,
        ATTRIBUTE,
        BIDIR_IN,
        BIDIR_OUT,
        BODY,
        BRA,
        BSDL_EXTENSION,
        CAP,
        CELL_INFO,
        CLOCK,
        COLON,
        COMMA,
        CONSTANT,
        CONTROL,
        CONTROLR,
        DOT,
        END,
        EXTEST,
        ID,
        INPUT,
        INTERNAL,
        INTEST,
        INVALID,
        IS,
        KET,
        OBSERVE_ONLY,
        ONE,
        OUTPUT2,
        OUTPUT3,
        PACKAGE,
        PI,
        PO,
        RUNBIST,
        SAMPLE,
        SEMICOLON,
        STRICT,
        UPD,
        USE,
        X,
        ZERO,
    }

    /// <summary>
    /// Terminals of the BSDL grammar named by the parser. The grammar's own symbol table is not
    /// in the code base, so these codes follow the lexer's tokens.
    /// </summary>
    internal enum BsdlCoreToken
    {
        EOF = 0,
        INVALID,
        ID,
        INTEGER,
        REAL,
        QUOTED_STRING,
        BRA,
        KET,
        COLON,
        SEMICOLON,
        COMMA,
        DOT,
        ASSIGN,
        AMPERSAND,
        STAR,
        MINUS,
        PLUS,
        LSQUARE,
        RSQUARE,
        ENTITY,
        IS,
        END,
        GENERIC,
        PORT,
        USE,
        ALL,
        ATTRIBUTE,
        OF,
        CONSTANT,
        PACKAGE,
        BODY,
        STRING,
        BIT,
        BIT_VECTOR,
        TO,
        DOWNTO,
        IN,
        OUT,
        INOUT,
        BUFFER,
        LINKAGE,
        BSDL_EXTENSION,
        CELL_INFO,
        INPUT,
        OUTPUT2,
        OUTPUT3,
        CONTROL,
        CONTROLR,
        INTERNAL,
        CLOCK,
        BIDIR,
        BIDIR_IN,
        BIDIR_OUT,
        OBSERVE_ONLY,
        EXTEST,
        INTEST,
        SAMPLE,
        RUNBIST,
        PI,
        PO,
        CAP,
        UPD,
        ZERO,
        ONE,
        X,
        STRICT,
        INSTRUCTION_GUARD,
        INSTRUCTION_DISABLE,
        INSTRUCTION_USAGE,
        INSTRUCTION_SEQUENCE,
        BOUNDARY_CELLS,
    }

    internal static class TokenExtensions
    {
        /// <summary>
        /// The package grammar's code for the token; tokens it has no use for are INVALID there.
        /// </summary>
        public static PackageToken ToPackageToken(this Token token)
        {
            return Enum.TryParse(token.ToString(), out PackageToken result) ? result : PackageToken.INVALID;
        }

        public static BsdlCoreToken ToBsdlCoreToken(this Token token)
        {
            return Enum.TryParse(token.ToString(), out BsdlCoreToken result) ? result : BsdlCoreToken.INVALID;
        }
    }

    /// <summary>
    /// The token just read and its value; only the field for the token kind is set.
    /// </summary>
    internal struct LexVal
    {
        public Token Value;
        public uint IntVal;
        public double RealVal;
        public string StringVal;
        /// <summary>The text of a quoted string, without its quotes.</summary>
        public string QuotedString;
        public int yyLineNo;
    }
}
