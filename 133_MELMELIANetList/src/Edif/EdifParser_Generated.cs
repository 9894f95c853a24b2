using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetList.Edif.Lexer;
using MELMELIA.NetList.Edif.Parser;

namespace MELMELIA.NetList.Edif
{
    /// <summary>
    /// The Edif parser
    /// </summary>
    internal partial class EdifParser : INetListParser, IDisposable
    {
        private bool m_done;
        private EdifLexer m_lexer;

        private string m_topCellLibName;
        private string m_topCellName;
        private CCellRef m_topCell;
        private bool m_addBomDescriptions;

        private const int NoCode = 762;
        private const string yyversion = "1.0-melmelia17";
        private const int StackDepth = 2000;
        private const int StateCount = 1613;
        private const int RuleCount = 1117;
        private const int ErrorSymbol = 559;
        private const int ActionCount = 2732;
        private const int AcceptAction = 2731;
        private const int ErrorAction = 2730;

        private int errcnt;
        private EdifStackEntry top;
        private EdifStackEntry[] stack;
        private TextWriter m_writer;

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static ActionEntry[] yyActionTable;

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static yyStateEntry[] yyStateTable;

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private static readonly string[] yyTokenName;

        /// <inheritdoc />
        public string FormatDescription => "EDIF 2 0 0";

        /// <inheritdoc />
        public bool IsBomCapable => false;

        /// <inheritdoc />
        public NetlistBomData BomData => NetlistBomData.Null;

        #region IDisplayMelmeliaErrors Implementation

        /// <inheritdoc />
        public IEnumerable<Warning> ProjectWarnings => Enumerable.Empty<Warning>();

        /// <inheritdoc />
        public IEnumerable<Warning> ParserWarnings => Enumerable.Empty<Warning>();

        #endregion

        #region IMelmeliaFilesProducer Implementation

        /// <inheritdoc />
        public IEnumerable<MelmeliaFile> AuxiliaryFiles => Enumerable.Empty<MelmeliaFile>();

        /// <inheritdoc />
        public string SourcePath => null;

        #endregion

        /// <inheritdoc />
        public ArgumentCollection Arguments { get; set; }

        private readonly ParserState m_state;

        #region Setup Code
        public EdifParser()
        {
            m_state = new ParserState();
            Arguments = new ArgumentCollection(Array.Empty<ArgumentPair>());

            Initialise();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Implementation of the dispose pattern.
        /// </summary>
        /// <param name="disposing">true if we are here due to a call to Dispose rather than a destructor.</param>
        protected virtual void Dispose(bool disposing)
        {
        }
        #endregion

        #region Parse code
        private int idx = -1;
        private string m_tracePrompt = "";

        /// <summary>
        /// Parses a netlist into a NCBoard using the lemon-like parser in this class
        /// </summary>
        /// <param name="ioContext">The parsing context via which all files are accessed</param>
        /// <param name="filename">The source netlist filename</param>
        /// <param name="board">The board we are building</param>
        public void Parse(IIoContext ioContext, string filename, NCBoard board)
        {
            try
            {
                ProcessArguments();
                ParseCore(ioContext, filename);

                EnsureTopCell();
                FlattenedData flatData = PostProcess();

                BuildBoard(flatData, board);
            }
            catch (EdifException ex) when (ex.Location.IsEmpty)
            {
                throw new ParseException(new FileLocation(filename), ex.Message, ex);
            }
            catch (IOException ex)
            {
                throw new ParseException(ex.Message, ex);
            }
        }

        private void ProcessArguments()
        {
            foreach (var arg in this.Arguments)
            {
                if (string.Equals(arg.Key, "top_cell", System.StringComparison.OrdinalIgnoreCase))
                {
                    m_topCellName = arg.Value;
                }
                else if (string.Equals(arg.Key, "top_lib", System.StringComparison.OrdinalIgnoreCase))
                {
                    m_topCellLibName = arg.Value;
                }
                else if (string.Equals(arg.Key, "ignore_missing_cells", System.StringComparison.OrdinalIgnoreCase))
                {
                    m_state.IgnoreMissingCells = ParseYesNo(arg);
                }
                else if (string.Equals(arg.Key, "add_bom_descriptions", System.StringComparison.OrdinalIgnoreCase))
                {
                    m_addBomDescriptions = ParseYesNo(arg);
                }
                else
                {
                    throw new ParseException("EDIF Parser unknown parameter: " + arg.Key);
                }
            }
        }

        private static bool ParseYesNo(ArgumentPair arg)
        {
            if (string.Equals(arg.Value, "yes", System.StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            else if (string.Equals(arg.Value, "no", System.StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            else
            {
                throw new ParseException("Invalid value set for " + arg.Key + " parameter.");
            }
        }

        private void ParseCore(IIoContext ioContext, string filename)
        {
            LexVal yylval = new LexVal();
            using (Stream stream = ioContext.Open(filename, FileMode.Open, FileAccess.Read, true))
            using (m_lexer = new EdifLexer(stream))
            {
                try
                {
                    while (!m_done)
                    {
                        EdifToken token = m_lexer.NextToken(ref yylval);
                        Parse(token, yylval);
                    }
                }
                catch (ParseException ex) when (ex.Location.IsEmpty)
                {
                    throw new ParseException(new FileLocation(filename, (uint)yylval.yyLineNo), ex.Message, ex);
                }
            }
        }

        private void TrySetTopCell(CCellRef cell)
        {
            if (m_topCellName == null)
            {
                if (m_topCell == null)
                {
                    m_topCell = cell;
                }
                else
                {
                    throw new ParseException("More than one top level design found. A top level component and its library should be specified.");
                }
            }
            else
            {
                string topCellLibName = GetTopCellLibraryName();
                if (EdifUtils.NamesEqual(cell.LibName, topCellLibName) && EdifUtils.NamesEqual(cell.CellName.Name, m_topCellName))
                {
                    m_topCell = cell;
                }
            }
        }

        private string GetTopCellLibraryName()
        {
            if (m_topCellLibName == null)
            {
                if (m_state.Libraries.Count == 0)
                {
                    throw new ParseException("No libraries defined");
                }
                else if (m_state.Libraries.Count == 1)
                {
                    return m_state.Libraries.Single().Name.EdifName;
                }
                else
                {
                    throw new ParseException("No library specified for the top level cell");
                }
            }
            return m_topCellLibName;
        }

        private void EnsureTopCell()
        {
            if (m_topCell != null)
            {
                return;
            }

            if (m_topCellLibName == null || m_topCellName == null)
            {
                throw new ParseException("No top level design found. A top level component and its library should be specified.");
            }

            m_topCell = new CCellRef(new CNameRef(m_topCellLibName), new CNameRef(m_topCellName));
        }

        private FlattenedData PostProcess()
        {
            PostProcessor flat = new PostProcessor(m_state, m_topCell);
            FlattenedData flatData = flat.Process();
            return flatData;
        }

        private void BuildBoard(FlattenedData flatData, NCBoard board)
        {
            Builder builder = new Builder(flatData, board)
            {
                AddBomDescriptions = m_addBomDescriptions
            };
            builder.Build();
        }

        #region ParserSupport
        protected void Initialise()
        {
            stack = new EdifStackEntry[StackDepth];
            for (int i = 0; i < StackDepth; i++)
            {
                stack[i] = new EdifStackEntry();
            }
        }

        protected void Uninitialise()
        {
            while (idx >= 0)
            {
                yy_pop_parser_stack();
            }
        }

        /// <summary>
        /// Enables the trace of the parsing state.
        /// </summary>
        /// <param name="writer">The output writer.</param>
        /// <param name="tracePrompt">The trace prompt.</param>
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

            Trace(sb.ToString());
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_destructor(int yymajor, MinorType yypminor)
        {
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private int yy_pop_parser_stack()
        {
            if (idx < 0)
            {
                return 0;
            }

            int yymajor = top.major;
            yy_destructor(yymajor, top.minor);
            idx--;
            if (idx >= 0)
            {
                top = stack[idx];
            }
            return yymajor;
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private int yy_find_parser_action(int iLookAhead)
        {
            yyStateEntry state = yyStateTable[top.stateno];
            if (iLookAhead != NoCode)
            {
                ActionEntry action = yyActionTable[state.HashtblStart + (iLookAhead & state.Mask)];
                while (true)
                {
                    if (action.Lookahead == iLookAhead)
                    {
                        return action.Action;
                    }
                    if (action.Next < 0)
                    {
                        break;
                    }
                    action = yyActionTable[action.Next];
                }
            }
            else if (state.Mask != 0 || yyActionTable[state.HashtblStart].Lookahead != NoCode)
            {
                return ActionCount;
            }
            return state.ActionDefault;
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_shift(int yyNewState, int yyMajor, MinorType yypMinor)
        {
            idx++;
            if (idx >= StackDepth)
            {
                idx--;
                top = stack[idx];
                while (idx >= 0)
                {
                    yy_pop_parser_stack();
                }
                throw new ParseException("Parser stack overflow.");
            }
            top = stack[idx];
            top.stateno = yyNewState;
            top.major = yyMajor;
            top.minor = yypMinor;
        }
        #endregion
        #endregion
    }
}
