using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Bsdl.Lexer;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Parser
{
    internal class PackageParser : IDisposable
    {
        private readonly DisposeCollection m_disposables = new DisposeCollection();
        private readonly List<NCCellType> m_cellTypes = new List<NCCellType>();

        private readonly bool m_embedded;
        private readonly Func<BsdlLexer> m_lexerFactory;
        private BsdlLexer m_lexer;

        private List<Error> m_errors;

        private List<string> m_extensions;

        private bool m_isDisposed;

        private SpecVersion? m_usingSpec = null;

        [GeneratedCode("lemon", "1.0-melmelia17")] private const int NoCode = 60; // called YYNOCODE in lemon
        [GeneratedCode("lemon", "1.0-melmelia17")] private const string yyversion = "1.0-melmelia17";
        [GeneratedCode("lemon", "1.0-melmelia17")] private const int StackDepth = 2000; // called YYSTACKDEPTH in lemon
        [GeneratedCode("lemon", "1.0-melmelia17")] private const int StateCount = 80; // called YY_MAX_SHIFT+1 in lemon
        [GeneratedCode("lemon", "1.0-melmelia17")] private const int RuleCount = 39; // called YY_MAX_REDUCE-YY_MIN_REDUCE+1 in lemon
        [GeneratedCode("lemon", "1.0-melmelia17")] private const int ErrorSymbol = 49;
        [GeneratedCode("lemon", "1.0-melmelia17")] private const int ActionCount = 121;// called YY_ACTTAB_COUNT in lemon
        [GeneratedCode("lemon", "1.0-melmelia17")] private const int AcceptAction = 120; // called YY_ACCEPT_ACTION in lemon
        [GeneratedCode("lemon", "1.0-melmelia17")] private const int ErrorAction = 119; // called YY_ERROR_ACTION in lemon
        [GeneratedCode("lemon", "1.0-melmelia17")] private int errcnt;
        [GeneratedCode("lemon", "1.0-melmelia17")] private int idx = -1;
        [GeneratedCode("lemon", "1.0-melmelia17")] private PackageStackEntry top;
        [GeneratedCode("lemon", "1.0-melmelia17")] private PackageStackEntry[] stack;
        [GeneratedCode("lemon", "1.0-melmelia17")] private TextWriter m_writer;
        [GeneratedCode("lemon", "1.0-melmelia17")] private string m_tracePrompt = "";

        public SpecVersion UsingSpec => m_usingSpec ?? SpecVersion.Std_1149_1_2001;


        private PackageParser(bool strict)
        {
            Initialise();
            Strict = strict;
        }

        public PackageParser(IIoContext ioContext, string filename, bool strict) : this(strict)
        {
            m_embedded = false;
            Filename = filename;

            m_lexerFactory = () =>
           {
               Stream fileStream = ioContext.Open(filename, FileMode.Open, FileAccess.Read, true);

               // The file stream will be disposed when the lexer factory goes out of scope (i.e. at the end of the block
               // in the PackageParser,.Parse() method).
               m_disposables.Add(fileStream);

               return new BsdlLexer(fileStream, filename, Strict);
           };
        }

        public PackageParser(Stream stream, string displayFilename, bool strict) : this(strict)
        {
            m_embedded = false;

            Filename = displayFilename;
            m_lexerFactory = () => new BsdlLexer(stream, displayFilename, Strict);
        }

        public PackageParser(BsdlLexer lexer, bool strict) : this(strict)
        {
            m_embedded = true;

            m_lexerFactory = () => lexer;
        }

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                Uninitialise();
                m_disposables.Dispose();
            }

            m_isDisposed = true;
        }

        #endregion

        public PackageParseResult Parse()
        {
            m_lexer = m_lexerFactory();

            // Set the error collection from the BSDL part in case any lexer/parser errors occur.
            // This has to be done before passing control to the BSDL parser.
            // If a hierarchy of BSDL parsers is used for parsing embedded packages & entities (see #118508), every parser in
            // the hierarchy should use a stream which is the same as the outermost one used. Only in this case will the
            // offsets be in the same coordinate space, which is a requirement for file error locations in different packages
            // to be the same.

            m_disposables.Add(m_lexer.Errors.Subscribe(e => ErrorList.Add(ref m_errors, e)));
            m_disposables.Add(m_lexer.EnterPackageMode());

            try
            {
                if (m_embedded)
                {
                    Parse(PackageToken.PACKAGE, new LexVal());
                }

                while (!Done)
                {
                    ref LexVal yylv = ref m_lexer.Lex();
                    PackageToken major = yylv.Value.ToPackageToken();
                    Parse(major, yylv);
                    if (yylv.Value == MELMELIA.Bsdl.Lexer.Token.EOF && !Done)
                    {
                        throw new BsdlParseException(m_lexer.Location, "Unexpected end of file found.");
                    }
                }
            }
            catch (ParseException ex)
            {
                AddError(ex.Location, ex.Message);
            }

            return new PackageParseResult(Filename, m_cellTypes, m_errors, m_extensions);
        }

        private bool Strict { get; }

        private bool Done { get; set; }

        private string LastToken => m_lexer.yytext;

        private string Filename { get; }

        private FileLocation Location => m_lexer.Location;


        private void CreateCellType(string id, List<CaptureDesc> captureDesc, int lineNo)
        {
            var builder = new CellTypeBuilder(id)
            {
                Status = NCCellTypeStatus.Defined,
                FileName = Filename
            };

            foreach (CaptureDesc desc in captureDesc)
            {
                if (Strict && builder[desc.Context, desc.Instruction] != NCCellDatasource.NONE)
                {
                    AddError(MakeLocation(lineNo), $"Context {desc.Context}, instruction {desc.Instruction} appears twice" +
                        $" in the capture description for cell {id}.", "1149.1-2001 B.10.2.4.1f");
                }

                builder[desc.Context, desc.Instruction] = desc.DataSource;
            }

            Error cellCheck = CellTypeValidator.CellSemanticCheck(builder, UsingSpec);
            if (cellCheck == null)
            {
                m_cellTypes.Add(builder.Build());
            }
            else
            {
                AddError(MakeLocation(lineNo), cellCheck.Message, "1149.1-2001 B.10.2.4.1");
            }
        }

        private void CheckIdentifier(string id)
        {
            if (Strict && Regex.IsMatch(id, "__|(_$)"))
            {
                AddError(Location, $"Invalid identifier: '{id}'", "1149.1-2001 B.5.1.1");
            }
        }

        private void AddError(FileLocation location, string message, string specRef = null)
        {
            if (Strict && specRef != null)
            {
                message += $" ({specRef})";
            }

            ErrorList.Add(ref m_errors, new Error(location, $"{message}"));
        }

        private FileLocation MakeLocation(int lineNo)
        {
            return new FileLocation(Filename, (uint)lineNo);
        }

        protected void Initialise()
        {
            stack = new PackageStackEntry[StackDepth];
            for (int x = 0; x < StackDepth; x++)
            {
                stack[x] = new PackageStackEntry();
            }
        }

        protected void Uninitialise()
        {
            while (idx >= 0)
            {
                yy_pop_parser_stack();
            }
        }

        public void EnableTrace(TextWriter writer, string tracePrompt)
        {
            m_writer = writer;
            m_tracePrompt = tracePrompt;
        }

        [Conditional("DEBUG")]
        private void Trace(string format, params object[] args)
        {
            if (m_writer != null)
            {
                m_writer.Write(m_tracePrompt);
                m_writer.WriteLine(format, args);
            }
        }

        [Conditional("DEBUG")]
        private void TraceReduce(string output)
        {
        }

        [Conditional("DEBUG")]
        private void TraceStack()
        {
            var sb = new StringBuilder("Stack:");
            for (int i = 1; i <= idx; i++)
            { 
                sb.AppendFormat(" {0}", yyTokenName[stack[i].major]);
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_destructor(int yymajor, MinorType yypminor)
        {
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private int yy_pop_parser_stack()
        {
            if (idx < 0) return 0;
            Debug.Assert(idx >= 0);
            int yymajor = top.major;
            yy_destructor(yymajor, top.minor);
            idx--;
            if (idx >= 0)
                top = stack[idx];
            return yymajor;
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private int yy_find_parser_action(int iLookAhead)
        {
            yyStateEntry stateentry = yyStateTable[top.stateno];
            if (iLookAhead != NoCode)
            {
                int i = stateentry.HashtblStart + (iLookAhead & stateentry.Mask);
                ActionEntry actionentry = yyActionTable[i];
                do
                {
                    if (actionentry.Lookahead == iLookAhead)
                    {
                        // NOTE: FallbackCount isn't considered here (so ignore the YYERRORSYMBOL bit as well)
                        return actionentry.Action;
                    }
                    if (actionentry.Next < 0)
                    {
                        break;
                    }
                    actionentry = yyActionTable[actionentry.Next];
                } while (true);
            }
            else if (stateentry.Mask != 0 || yyActionTable[stateentry.HashtblStart].Lookahead != NoCode)
            {
                return ActionCount;
            }
            return stateentry.ActionDefault;
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_shift(int yyNewState, int yyMajor, MinorType yypMinor)
        {
            idx++;
            top = stack[idx];
            if (idx >= StackDepth)
            {
                idx--;
                top = stack[idx];
                Trace("Stack Overflow!");
                while (idx >= 0)
                    yy_pop_parser_stack();
                /* Here code is inserted which will execute if the parser
                 * stack every overflows */
                throw new BsdlParseException(Location, "Parser stack overflow.");
            }
            top.stateno = yyNewState;
            top.major = yyMajor;
            top.minor = yypMinor;
            TraceStack();
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_reduce(int yyruleno)
        {
            int yygoto;                     /* The next state */
            int yysize;                     /* Amount to pop the stack */
            MinorType yygotominor = new MinorType();        /* The LHS of the rule reduced */
            PackageStackEntry[] yymsp = stack; /* The top of the stack. We optimise the code to remove the stack from the public API */
            int yyidx = idx; /* We optimise the code to remove the stack from the public API */
            switch (yyruleno)
            {
                /* Beginning here are the reduction cases */
                case 1:
                    if (Strict)
                    {
                        if (!string.Equals(yymsp[yyidx - 15].minor.yy14, yymsp[yyidx - 9].minor.yy14, StringComparison.OrdinalIgnoreCase))
                        {
                            AddError(MakeLocation(yymsp[yyidx - 9].minor.yyLineNo), $"Package name at the end of the package " +
                                $"({yymsp[yyidx - 9].minor.yy14}) does not match the package name at the start " +
                                $"({yymsp[yyidx - 15].minor.yy14}).", specRef: "1149.1-2001 B.10.2.4g");
                        }
                        if (!string.Equals(yymsp[yyidx - 15].minor.yy14, yymsp[yyidx - 5].minor.yy14, StringComparison.OrdinalIgnoreCase))
                        {
                            AddError(MakeLocation(yymsp[yyidx - 5].minor.yyLineNo), $"Package name of the package body " +
                                $"({yymsp[yyidx - 5].minor.yy14}) does not match the package name " +
                                $"({yymsp[yyidx - 15].minor.yy14}).", specRef: "1149.1-2001 B.10.2.4g");
                        }
                        if (!string.Equals(yymsp[yyidx - 5].minor.yy14, yymsp[yyidx].minor.yy14, StringComparison.OrdinalIgnoreCase))
                        {
                            AddError(MakeLocation(yymsp[yyidx].minor.yyLineNo), $"Package name at the end of the package body " +
                                $"({yymsp[yyidx].minor.yy14}) does not match the package name at the start " +
                                $"({yymsp[yyidx - 5].minor.yy14}).", specRef: "1149.1-2001 B.10.2.4g");
                        }
                    }
                    Done = true;
                    yygotominor.yyLineNo = yymsp[yyidx - 16].minor.yyLineNo;
                    break;
                case 7:
            {
                CreateCellType(yymsp[yyidx - 7].minor.yy14, yymsp[yyidx - 2].minor.yy42, yymsp[yyidx - 7].minor.yyLineNo);
                yygotominor.yyLineNo = yymsp[yyidx - 8].minor.yyLineNo;
            }
                    break;
                case 8: /* captureDescList ::= captureDesc */
            {
                yygotominor.yy42 = new List<CaptureDesc> { yymsp[yyidx].minor.yy24 };
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 9: /* captureDescList ::= captureDescList ASSIGN captureDesc */
            {
                yymsp[yyidx - 2].minor.yy42.Add(yymsp[yyidx].minor.yy24);
                yygotominor.yy42 = yymsp[yyidx - 2].minor.yy42;
                yygotominor.yyLineNo = yymsp[yyidx - 2].minor.yyLineNo;
            }
                    break;
                case 10:
            {
                yygotominor.yy24 = new CaptureDesc(yymsp[yyidx - 5].minor.yy21, yymsp[yyidx - 3].minor.yy54, yymsp[yyidx - 1].minor.yy117);
                yygotominor.yyLineNo = yymsp[yyidx - 6].minor.yyLineNo;
            }
                    break;
                case 11: /* cellContext ::= INPUT */
            {
                yygotominor.yy21 = NCCellContext.INPUT;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 12: /* cellContext ::= OUTPUT2 */
            {
                yygotominor.yy21 = NCCellContext.OUTPUT2;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 13: /* cellContext ::= OUTPUT3 */
            {
                yygotominor.yy21 = NCCellContext.OUTPUT3;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 14: /* cellContext ::= INTERNAL */
            {
                yygotominor.yy21 = NCCellContext.INTERNAL;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 15: /* cellContext ::= CONTROL */
            {
                yygotominor.yy21 = NCCellContext.CONTROL;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 16: /* cellContext ::= CONTROLR */
            {
                yygotominor.yy21 = NCCellContext.CONTROLR;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 17: /* cellContext ::= CLOCK */
            {
                yygotominor.yy21 = NCCellContext.CLOCK;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 18: /* cellContext ::= BIDIR_IN */
            {
                yygotominor.yy21 = NCCellContext.BIDIR_IN;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 19: /* cellContext ::= BIDIR_OUT */
            {
                yygotominor.yy21 = NCCellContext.BIDIR_OUT;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 20: /* cellContext ::= OBSERVE_ONLY */
            {
                if (Strict && UsingSpec == SpecVersion.Std_1149_1_1990)
                {
                    AddError(MakeLocation(yymsp[yyidx].minor.yyLineNo), "OBSERVE_ONLY is only valid in 1149.1-1994 and later.",
                        "1149.1-2001 B.13");
                }
                yygotominor.yy21 = NCCellContext.OBSERVE_ONLY;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 21: /* captureInstr ::= EXTEST */
            {
                yygotominor.yy54 = NCCellInstr.EXTEST;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 22: /* captureInstr ::= SAMPLE */
            {
                yygotominor.yy54 = NCCellInstr.SAMPLE;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 23: /* captureInstr ::= INTEST */
            {
                yygotominor.yy54 = NCCellInstr.INTEST;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 24: /* captureInstr ::= RUNBIST */
            {
                if (Strict && UsingSpec != SpecVersion.Std_1149_1_1990)
                {
                    AddError(MakeLocation(yymsp[yyidx].minor.yyLineNo), "RUNBIST is only supported in 1149.1-1990.", "1194.1-2001 B.10.2.4.1");
                }
                yygotominor.yy54 = NCCellInstr.RUNBIST;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 25: /* dataSource ::= PI */
            {
                yygotominor.yy117 = NCCellDatasource.PI;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 26: /* dataSource ::= PO */
            {
                yygotominor.yy117 = NCCellDatasource.PO;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 27: /* dataSource ::= CAP */
            {
                yygotominor.yy117 = NCCellDatasource.CAP;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 28: /* dataSource ::= UPD */
            {
                yygotominor.yy117 = NCCellDatasource.UPD;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 29: /* dataSource ::= ZERO */
            {
                yygotominor.yy117 = NCCellDatasource.ZERO;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 30: /* dataSource ::= ONE */
            {
                yygotominor.yy117 = NCCellDatasource.ONE;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 31: /* dataSource ::= X */
            {
                yygotominor.yy117 = NCCellDatasource.X;
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 32: /* standardUseStatement ::= */
            {
                if (Strict)
                {
                    AddError(Location, "Missing standard use statement.", "1149.1-2001 B.10.1.1");
                }
                // Default to 1149.1-2001
                m_usingSpec ??= SpecVersion.Std_1149_1_2001;
            }
                    break;
                case 33:
            {
                SpecVersion spec = BsdlSpecification.Identify(yymsp[yyidx].minor.yy14);
                if (spec == SpecVersion.None)
                {
                    if (Strict)
                    {
                        AddError(MakeLocation(yymsp[yyidx].minor.yyLineNo), "Unrecognised standard BSDL VHDL package: " +
                            yymsp[yyidx].minor.yy14, specRef: "1149.1-2001 B.8.4.1.2");
                    }
                    m_usingSpec = SpecVersion.Std_1149_1_2001;
                }
                else
                {
                    m_usingSpec = spec;
                }
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 36:
            {
                // A list is not required, but could be useful if we wish to retrieve the list of extensions at any time.
                if (m_extensions == null)
                {
                    m_extensions = new List<string>();
                }

                m_extensions.Add(yymsp[yyidx - 3].minor.yy14);
                yygotominor.yyLineNo = yymsp[yyidx - 4].minor.yyLineNo;
            }
                    break;
                case 37:
            {
                yygotominor.yy14 = yymsp[yyidx - 3].minor.yy14;
                yygotominor.yyLineNo = yymsp[yyidx - 4].minor.yyLineNo;
            }
                    break;
                case 38: /* identifier ::= ID */
            {
                yygotominor.yy14 = yymsp[yyidx].minor.yy0.StringVal;
                CheckIdentifier(yygotominor.yy14);
                yygotominor.yyLineNo = yymsp[yyidx].minor.yyLineNo;
            }
                    break;
                case 0:
                    break;
            };
            yygoto = yyRuleInfo[yyruleno].lhs;
            yysize = yyRuleInfo[yyruleno].nrhs;
            idx -= yysize;
            top = stack[idx];

            int action = yy_find_parser_action(yygoto);
            if (action < StateCount)
            {
                yy_shift(action, yygoto, yygotominor);
            }
            else if (action == AcceptAction)
            {
                yy_accept();
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_parse_failed()
        {
            while (idx >= 0)
                yy_pop_parser_stack();
            /* Here code is inserted which will be executed whenever the
             * parser fails */
            throw new BsdlParseException(Location, "Parse failed.");
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_syntax_error(int yymajor, MinorType yyminor)
        {
            AddError(Location, $"Syntax error, unexpected \'{LastToken}\'");
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_accept()
        {
            while (idx >= 0) yy_pop_parser_stack();
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        internal void Parse(PackageToken majorToken, LexVal yyminor)
        {
            MinorType yyminorunion = new MinorType();
            int yymajor = (int)majorToken;
            int yyact;            /* The parser action. */
            bool yyendofinput;     /* True if we are at the end of input */
            bool yyerrorhit = false;   /* True if yymajor has invoked an error */

            /* (re)initialize the parser, if necessary */
            if (idx < 0)
            {
                if (yymajor == 0)
                {
                    return;
                }
                idx = 0;
                errcnt = -1;
                top = stack[idx];
                top.stateno = 0;
                top.major = 0;
            }
            yyminorunion.yy0 = yyminor;
            yyminorunion.SetLineNumber(yyminor);
            yyendofinput = (yymajor == 0);

            do
            {
                yyact = yy_find_parser_action(yymajor);
                if (yyact < StateCount)
                {
                    yy_shift(yyact, yymajor, yyminorunion);
                    errcnt--;
                    yymajor = yyendofinput && idx >= 0 ? 0 : NoCode;
                }
                else if (yyact < ErrorAction)
                {
                    yy_reduce(yyact - StateCount);
                }
                else if (yyact == ErrorAction)
                {
                    if (errcnt < 0)
                    {
                        yy_syntax_error(yymajor, yyminorunion);
                    }
                    if (top.major == ErrorSymbol || yyerrorhit)
                    {
                        yy_destructor(yymajor, yyminorunion);
                        yymajor = NoCode;
                    }
                    else
                    {
                        while (idx >= 0 && top.major != ErrorSymbol && (yyact = yy_find_parser_action(ErrorSymbol)) >= StateCount)
                        {
                            yy_pop_parser_stack();
                        }
                        if (idx < 0 || yymajor == 0)
                        {
                            yy_destructor(yymajor, yyminorunion);
                            yy_parse_failed();
                            yymajor = NoCode;
                        }
                        else if (top.major != ErrorSymbol)
                        {
                            MinorType u2 = new MinorType();
                            u2.SetError(0);
                            yy_shift(yyact, ErrorSymbol, u2);
                        }
                    }
                    errcnt = 3;
                    yyerrorhit = true;
                }
                else
                {
                    yy_accept();
                    yymajor = NoCode;
                }
            } while (yymajor != NoCode && idx >= 0);
        }

        // The following structure represents a single element of the
        // parser's stack.
        [GeneratedCode("lemon", "1.0-melmelia17")]
        private struct MinorType
        {
            public LexVal yy0;
            public string yy14;
            public NCCellContext yy21;
            public CaptureDesc yy24;
            public List<CaptureDesc> yy42;
            public NCCellInstr yy54;
            public NCCellDatasource yy117;
            public int yy119;
            public int yyLineNo;

            public void SetError(int value)
            {
                yy119 = value;
            }

            public void SetLineNumber(LexVal yyminor)
            {
                yyLineNo = yyminor.yyLineNo;
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private struct ActionEntry
        {
            public readonly int Lookahead;
            public readonly int Action;
            public readonly int Next;

            public ActionEntry(int lookahead, int action, int next)
            {
                Lookahead = lookahead;
                Action = action;
                Next = next;
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private class yyStateEntry
        {
            public int HashtblStart;
            public int Mask;
            public int ActionDefault;

            public yyStateEntry(int hashtblStart, int mask, int actionDefault)
            {
                HashtblStart = hashtblStart;
                Mask = mask;
                ActionDefault = actionDefault;
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static readonly ActionEntry[] yyActionTable = {
            new ActionEntry(/* 0 */ 56, 120, -1), 
            new ActionEntry(/* 1 */ 60, 0, -1), 
            new ActionEntry(/* 2 */ 58, 1, -1), 
            new ActionEntry(/* 3 */ 31, 3, -1), 
            new ActionEntry(/* 4 */ 36, 2, -1), 
            new ActionEntry(/* 5 */ 0, 80, -1), 
            new ActionEntry(/* 6 */ 52, 4, 7), 
            new ActionEntry(/* 7 */ 20, 20, -1), 
            new ActionEntry(/* 8 */ 25, 5, -1), 
            new ActionEntry(/* 9 */ 39, 63, -1), 
            new ActionEntry(/* 10 */ 57, 62, -1), 
            new ActionEntry(/* 11 */ 60, 0, -1), 
            new ActionEntry(/* 12 */ 55, 6, 9), 
            new ActionEntry(/* 13 */ 51, 7, -1), 
            new ActionEntry(/* 14 */ 50, 74, -1), 
            new ActionEntry(/* 15 */ 60, 0, -1), 
            new ActionEntry(/* 16 */ 54, 8, 14), 
            new ActionEntry(/* 17 */ 3, 75, -1), 
            new ActionEntry(/* 18 */ 14, 69, -1), 
            new ActionEntry(/* 19 */ 53, 68, -1), 
            new ActionEntry(/* 20 */ 18, 9, 18), 
            new ActionEntry(/* 21 */ 60, 0, -1), 
            new ActionEntry(/* 22 */ 52, 10, 23), 
            new ActionEntry(/* 23 */ 20, 20, -1), 
            new ActionEntry(/* 24 */ 36, 11, -1), 
            new ActionEntry(/* 25 */ 31, 12, -1), 
            new ActionEntry(/* 26 */ 6, 13, -1), 
            new ActionEntry(/* 27 */ 52, 14, 28), 
            new ActionEntry(/* 28 */ 20, 20, -1), 
            new ActionEntry(/* 29 */ 25, 15, -1), 
            new ActionEntry(/* 30 */ 39, 63, -1), 
            new ActionEntry(/* 31 */ 57, 62, -1), 
            new ActionEntry(/* 32 */ 60, 0, -1), 
            new ActionEntry(/* 33 */ 55, 16, 30), 
            new ActionEntry(/* 34 */ 47, 17, -1), 
            new ActionEntry(/* 35 */ 18, 18, 36), 
            new ActionEntry(/* 36 */ 14, 22, -1), 
            new ActionEntry(/* 37 */ 46, 21, 35), 
            new ActionEntry(/* 38 */ 60, 0, -1), 
            new ActionEntry(/* 39 */ 52, 19, 40), 
            new ActionEntry(/* 40 */ 20, 20, -1), 
            new ActionEntry(/* 41 */ 36, 81, -1), 
            new ActionEntry(/* 42 */ 60, 0, -1), 
            new ActionEntry(/* 43 */ 60, 0, -1), 
            new ActionEntry(/* 44 */ 52, 23, 45), 
            new ActionEntry(/* 45 */ 20, 20, -1), 
            new ActionEntry(/* 46 */ 12, 24, -1), 
            new ActionEntry(/* 47 */ 10, 25, -1), 
            new ActionEntry(/* 48 */ 2, 26, -1), 
            new ActionEntry(/* 49 */ 7, 27, -1), 
            new ActionEntry(/* 50 */ 7, 33, -1), 
            new ActionEntry(/* 51 */ 60, 0, -1), 
            new ActionEntry(/* 52 */ 42, 61, -1), 
            new ActionEntry(/* 53 */ 43, 28, 50), 
            new ActionEntry(/* 54 */ 26, 29, -1), 
            new ActionEntry(/* 55 */ 13, 31, -1), 
            new ActionEntry(/* 56 */ 36, 30, -1), 
            new ActionEntry(/* 57 */ 60, 0, -1), 
            new ActionEntry(/* 58 */ 42, 32, -1), 
            new ActionEntry(/* 59 */ 7, 33, -1), 
            new ActionEntry(/* 60 */ 60, 0, -1), 
            new ActionEntry(/* 61 */ 16, 56, -1), 
            new ActionEntry(/* 62 */ 5, 59, -1), 
            new ActionEntry(/* 63 */ 11, 57, -1), 
            new ActionEntry(/* 64 */ 29, 52, -1), 
            new ActionEntry(/* 65 */ 4, 58, -1), 
            new ActionEntry(/* 66 */ 21, 51, 62), 
            new ActionEntry(/* 67 */ 22, 54, -1), 
            new ActionEntry(/* 68 */ 60, 0, -1), 
            new ActionEntry(/* 69 */ 60, 0, -1), 
            new ActionEntry(/* 70 */ 60, 0, -1), 
            new ActionEntry(/* 71 */ 60, 0, -1), 
            new ActionEntry(/* 72 */ 27, 60, 63), 
            new ActionEntry(/* 73 */ 60, 0, -1), 
            new ActionEntry(/* 74 */ 45, 34, 64), 
            new ActionEntry(/* 75 */ 30, 53, -1), 
            new ActionEntry(/* 76 */ 15, 55, -1), 
            new ActionEntry(/* 77 */ 13, 35, -1), 
            new ActionEntry(/* 78 */ 19, 47, -1), 
            new ActionEntry(/* 79 */ 60, 0, -1), 
            new ActionEntry(/* 80 */ 34, 50, -1), 
            new ActionEntry(/* 81 */ 35, 48, 78), 
            new ActionEntry(/* 82 */ 44, 36, -1), 
            new ActionEntry(/* 83 */ 60, 0, -1), 
            new ActionEntry(/* 84 */ 60, 0, -1), 
            new ActionEntry(/* 85 */ 23, 49, -1), 
            new ActionEntry(/* 86 */ 13, 37, -1), 
            new ActionEntry(/* 87 */ 48, 38, 89), 
            new ActionEntry(/* 88 */ 41, 44, 90), 
            new ActionEntry(/* 89 */ 40, 46, 92), 
            new ActionEntry(/* 90 */ 33, 41, 94), 
            new ActionEntry(/* 91 */ 28, 45, -1), 
            new ActionEntry(/* 92 */ 32, 40, -1), 
            new ActionEntry(/* 93 */ 38, 43, -1), 
            new ActionEntry(/* 94 */ 9, 42, -1), 
            new ActionEntry(/* 95 */ 26, 39, -1), 
            new ActionEntry(/* 96 */ 60, 0, -1), 
            new ActionEntry(/* 97 */ 26, 105, -1), 
            new ActionEntry(/* 98 */ 26, 106, -1), 
            new ActionEntry(/* 99 */ 26, 107, -1), 
            new ActionEntry(/* 100 */ 26, 108, -1), 
            new ActionEntry(/* 101 */ 26, 109, -1), 
            new ActionEntry(/* 102 */ 26, 110, -1), 
            new ActionEntry(/* 103 */ 26, 111, -1), 
            new ActionEntry(/* 104 */ 13, 101, -1), 
            new ActionEntry(/* 105 */ 13, 102, -1), 
            new ActionEntry(/* 106 */ 13, 103, -1), 
            new ActionEntry(/* 107 */ 13, 104, -1), 
            new ActionEntry(/* 108 */ 13, 91, -1), 
            new ActionEntry(/* 109 */ 13, 92, -1), 
            new ActionEntry(/* 110 */ 13, 93, -1), 
            new ActionEntry(/* 111 */ 13, 94, -1), 
            new ActionEntry(/* 112 */ 13, 95, -1), 
            new ActionEntry(/* 113 */ 13, 96, -1), 
            new ActionEntry(/* 114 */ 13, 97, -1), 
            new ActionEntry(/* 115 */ 13, 98, -1), 
            new ActionEntry(/* 116 */ 13, 99, -1), 
            new ActionEntry(/* 117 */ 13, 100, -1), 
            new ActionEntry(/* 118 */ 60, 0, -1), 
            new ActionEntry(/* 119 */ 60, 0, -1), 
            new ActionEntry(/* 120 */ 52, 64, 121), 
            new ActionEntry(/* 121 */ 20, 20, -1), 
            new ActionEntry(/* 122 */ 17, 65, -1), 
            new ActionEntry(/* 123 */ 1, 66, -1), 
            new ActionEntry(/* 124 */ 36, 67, -1), 
            new ActionEntry(/* 125 */ 60, 0, -1), 
            new ActionEntry(/* 126 */ 60, 0, -1), 
            new ActionEntry(/* 127 */ 52, 70, 128), 
            new ActionEntry(/* 128 */ 20, 20, -1), 
            new ActionEntry(/* 129 */ 12, 71, -1), 
            new ActionEntry(/* 130 */ 10, 72, -1), 
            new ActionEntry(/* 131 */ 36, 73, -1), 
            new ActionEntry(/* 132 */ 60, 0, -1), 
            new ActionEntry(/* 133 */ 60, 0, -1), 
            new ActionEntry(/* 134 */ 52, 76, 135), 
            new ActionEntry(/* 135 */ 20, 20, -1), 
            new ActionEntry(/* 136 */ 12, 77, -1), 
            new ActionEntry(/* 137 */ 8, 78, -1), 
            new ActionEntry(/* 138 */ 36, 79, -1), 
            new ActionEntry(/* 139 */ 60, 0, -1), 
        }; /* End yyActionTable */

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static yyStateEntry[] yyStateTable = { 
            new yyStateEntry(/* 0 */ 0, 3, 119), 
            new yyStateEntry(/* 1 */ 4, 0, 119), 
            new yyStateEntry(/* 2 */ 5, 0, 119), 
            new yyStateEntry(/* 3 */ 6, 1, 119), 
            new yyStateEntry(/* 4 */ 8, 0, 119), 
            new yyStateEntry(/* 5 */ 9, 3, 112), 
            new yyStateEntry(/* 6 */ 13, 0, 114), 
            new yyStateEntry(/* 7 */ 14, 3, 82), 
            new yyStateEntry(/* 8 */ 18, 3, 119), 
            new yyStateEntry(/* 9 */ 22, 1, 119), 
            new yyStateEntry(/* 10 */ 24, 0, 119), 
            new yyStateEntry(/* 11 */ 25, 0, 119), 
            new yyStateEntry(/* 12 */ 26, 0, 119), 
            new yyStateEntry(/* 13 */ 27, 1, 119), 
            new yyStateEntry(/* 14 */ 29, 0, 119), 
            new yyStateEntry(/* 15 */ 30, 3, 112), 
            new yyStateEntry(/* 16 */ 34, 0, 85), 
            new yyStateEntry(/* 17 */ 35, 3, 119), 
            new yyStateEntry(/* 18 */ 39, 1, 119), 
            new yyStateEntry(/* 19 */ 41, 0, 119), 
            new yyStateEntry(/* 20 */ 42, 0, 118), 
            new yyStateEntry(/* 21 */ 43, 0, 86), 
            new yyStateEntry(/* 22 */ 44, 1, 119), 
            new yyStateEntry(/* 23 */ 46, 0, 119), 
            new yyStateEntry(/* 24 */ 47, 0, 119), 
            new yyStateEntry(/* 25 */ 48, 0, 119), 
            new yyStateEntry(/* 26 */ 49, 0, 119), 
            new yyStateEntry(/* 27 */ 50, 3, 119), 
            new yyStateEntry(/* 28 */ 54, 1, 119), 
            new yyStateEntry(/* 29 */ 56, 0, 119), 
            new yyStateEntry(/* 30 */ 57, 0, 87), 
            new yyStateEntry(/* 31 */ 58, 1, 119), 
            new yyStateEntry(/* 32 */ 60, 0, 89), 
            new yyStateEntry(/* 33 */ 61, 15, 119), 
            new yyStateEntry(/* 34 */ 77, 0, 119), 
            new yyStateEntry(/* 35 */ 78, 7, 119), 
            new yyStateEntry(/* 36 */ 86, 0, 119), 
            new yyStateEntry(/* 37 */ 87, 7, 119), 
            new yyStateEntry(/* 38 */ 95, 0, 119), 
            new yyStateEntry(/* 39 */ 96, 0, 90), 
            new yyStateEntry(/* 40 */ 97, 0, 119), 
            new yyStateEntry(/* 41 */ 98, 0, 119), 
            new yyStateEntry(/* 42 */ 99, 0, 119), 
            new yyStateEntry(/* 43 */ 100, 0, 119), 
            new yyStateEntry(/* 44 */ 101, 0, 119), 
            new yyStateEntry(/* 45 */ 102, 0, 119), 
            new yyStateEntry(/* 46 */ 103, 0, 119), 
            new yyStateEntry(/* 47 */ 104, 0, 119), 
            new yyStateEntry(/* 48 */ 105, 0, 119), 
            new yyStateEntry(/* 49 */ 106, 0, 119), 
            new yyStateEntry(/* 50 */ 107, 0, 119), 
            new yyStateEntry(/* 51 */ 108, 0, 119), 
            new yyStateEntry(/* 52 */ 109, 0, 119), 
            new yyStateEntry(/* 53 */ 110, 0, 119), 
            new yyStateEntry(/* 54 */ 111, 0, 119), 
            new yyStateEntry(/* 55 */ 112, 0, 119), 
            new yyStateEntry(/* 56 */ 113, 0, 119), 
            new yyStateEntry(/* 57 */ 114, 0, 119), 
            new yyStateEntry(/* 58 */ 115, 0, 119), 
            new yyStateEntry(/* 59 */ 116, 0, 119), 
            new yyStateEntry(/* 60 */ 117, 0, 119), 
            new yyStateEntry(/* 61 */ 118, 0, 88), 
            new yyStateEntry(/* 62 */ 119, 0, 113), 
            new yyStateEntry(/* 63 */ 120, 1, 119), 
            new yyStateEntry(/* 64 */ 122, 0, 119), 
            new yyStateEntry(/* 65 */ 123, 0, 119), 
            new yyStateEntry(/* 66 */ 124, 0, 119), 
            new yyStateEntry(/* 67 */ 125, 0, 117), 
            new yyStateEntry(/* 68 */ 126, 0, 83), 
            new yyStateEntry(/* 69 */ 127, 1, 119), 
            new yyStateEntry(/* 70 */ 129, 0, 119), 
            new yyStateEntry(/* 71 */ 130, 0, 119), 
            new yyStateEntry(/* 72 */ 131, 0, 119), 
            new yyStateEntry(/* 73 */ 132, 0, 84), 
            new yyStateEntry(/* 74 */ 133, 0, 115), 
            new yyStateEntry(/* 75 */ 134, 1, 119), 
            new yyStateEntry(/* 76 */ 136, 0, 119), 
            new yyStateEntry(/* 77 */ 137, 0, 119), 
            new yyStateEntry(/* 78 */ 138, 0, 119), 
            new yyStateEntry(/* 79 */ 139, 0, 116), 
        }; /* End yyStateTable */

        // The symbols of the parser		    
        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static readonly string[] yyTokenName = {
           "$", 
           "ALL", 
           "ASSIGN", 
           "ATTRIBUTE", 
           "BIDIR_IN", 
           "BIDIR_OUT", 
           "BODY", 
           "BRA", 
           "BSDL_EXTENSION", 
           "CAP", 
           "CELL_INFO", 
           "CLOCK", 
           "COLON", 
           "COMMA", 
           "CONSTANT", 
           "CONTROL", 
           "CONTROLR", 
           "DOT", 
           "END", 
           "EXTEST", 
           "ID", 
           "INPUT", 
           "INTERNAL", 
           "INTEST", 
           "INVALID", 
           "IS", 
           "KET", 
           "OBSERVE_ONLY", 
           "ONE", 
           "OUTPUT2", 
           "OUTPUT3", 
           "PACKAGE", 
           "PI", 
           "PO", 
           "RUNBIST", 
           "SAMPLE", 
           "SEMICOLON", 
           "STRICT", 
           "UPD", 
           "USE", 
           "X", 
           "ZERO", 
           "captureDesc", 
           "captureDescList", 
           "captureInstr", 
           "cellContext", 
           "cellDescription", 
           "cellDescriptions", 
           "dataSource", 
           "error", 
           "extension", 
           "extensions", 
           "identifier", 
           "packageConstant", 
           "packageConstants", 
           "standardUseStatement", 
           "topLevel", 
           "useStatement", 
           "userPackage", 
        };/* Numeric codes (yymajor values) for the tokens that may be returned */

        // The following table contains information about every rule that
        // is used during the reduce.
        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static readonly YYRULEINFO[] yyRuleInfo = {
            new YYRULEINFO(/* 0 */    56,    2 ), 
            new YYRULEINFO(/* 1 */    58,   17 ), 
            new YYRULEINFO(/* 2 */    54,    0 ), 
            new YYRULEINFO(/* 3 */    54,    2 ), 
            new YYRULEINFO(/* 4 */    53,    5 ), 
            new YYRULEINFO(/* 5 */    47,    0 ), 
            new YYRULEINFO(/* 6 */    47,    2 ), 
            new YYRULEINFO(/* 7 */    46,    9 ), 
            new YYRULEINFO(/* 8 */    43,    1 ), 
            new YYRULEINFO(/* 9 */    43,    3 ), 
            new YYRULEINFO(/* 10 */    42,    7 ), 
            new YYRULEINFO(/* 11 */    45,    1 ), 
            new YYRULEINFO(/* 12 */    45,    1 ), 
            new YYRULEINFO(/* 13 */    45,    1 ), 
            new YYRULEINFO(/* 14 */    45,    1 ), 
            new YYRULEINFO(/* 15 */    45,    1 ), 
            new YYRULEINFO(/* 16 */    45,    1 ), 
            new YYRULEINFO(/* 17 */    45,    1 ), 
            new YYRULEINFO(/* 18 */    45,    1 ), 
            new YYRULEINFO(/* 19 */    45,    1 ), 
            new YYRULEINFO(/* 20 */    45,    1 ), 
            new YYRULEINFO(/* 21 */    44,    1 ), 
            new YYRULEINFO(/* 22 */    44,    1 ), 
            new YYRULEINFO(/* 23 */    44,    1 ), 
            new YYRULEINFO(/* 24 */    44,    1 ), 
            new YYRULEINFO(/* 25 */    48,    1 ), 
            new YYRULEINFO(/* 26 */    48,    1 ), 
            new YYRULEINFO(/* 27 */    48,    1 ), 
            new YYRULEINFO(/* 28 */    48,    1 ), 
            new YYRULEINFO(/* 29 */    48,    1 ), 
            new YYRULEINFO(/* 30 */    48,    1 ), 
            new YYRULEINFO(/* 31 */    48,    1 ), 
            new YYRULEINFO(/* 32 */    55,    0 ), 
            new YYRULEINFO(/* 33 */    55,    1 ), 
            new YYRULEINFO(/* 34 */    51,    0 ), 
            new YYRULEINFO(/* 35 */    51,    2 ), 
            new YYRULEINFO(/* 36 */    50,    5 ), 
            new YYRULEINFO(/* 37 */    57,    5 ), 
            new YYRULEINFO(/* 38 */    52,    1 ), 
        }; /* End yyRuleInfo */

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private class YYRULEINFO
        {
            public readonly int lhs;
            public readonly int nrhs;

            public YYRULEINFO(int lhs, int nrhs)
            {
                this.lhs = lhs;
                this.nrhs = nrhs;
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private class PackageStackEntry
        {
            public int stateno;       /* The state-number */
            public int major;         /* The major token value. This is the code
		                           ** number for the token at this stack level */
            public MinorType minor;   /* The user-supplied minor token value. This
		                           ** is the value of the token  */
        };
    };
}
