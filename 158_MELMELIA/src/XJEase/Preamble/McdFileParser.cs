using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Preamble.Parser;

// Ignore unused parameter warnings in this file, as the code is generated.
#pragma warning disable IDE0060

namespace MELMELIA.XJEase.Preamble
{
	/// <summary>
	/// Class used to parse an MCD file.
	/// </summary>
	public class McdFileParser : IDisposable
	{
		private const int MaxErrorCount = 20;

		private readonly MelmeliaFile m_filename;
		private readonly Stream m_stream;
		private readonly IIoContext m_boardIoContext;

		private readonly PreambleLexer m_lexer;

		private bool m_isDisposed;

		private bool m_done;
		private List<CoreDefinition> m_cores;
		private List<McdChainDefinition> m_chains;

		private McdCompatVersion m_compatVersion = McdCompatVersion.Base;

		private int errcnt;
		private System.IO.TextWriter m_writer;
		private string m_tracePrompt = "";

		/// <summary>
		/// Returns the highest compatiblity version supported by this parser.
		/// </summary>
		public static McdCompatVersion CompatVersion { get { return McdCompatVersion.Base; } }

		/// <summary>
		/// Gets the collection of errors encountered during parsing or instantiation.
		/// </summary>
		private PreambleErrorCollection Errors { get; }

		/// <summary>
		/// Initializes a new instance of McdFileParser.
		/// </summary>
		public McdFileParser(IIoContext boardIoContext, string filename)
		{
			m_filename = boardIoContext.CreateFile(filename, MelmeliaFileType.McdFile);
			m_boardIoContext = boardIoContext;
			m_stream = boardIoContext.Open(filename, FileAccess.Read, true);
			m_lexer = new PreambleLexer(LexerMode.Mcd, boardIoContext.GetFullPath(filename), m_stream);

			Errors = new PreambleErrorCollection(() => new FileLocation(m_boardIoContext.GetPathRelativeToProject(filename)));

			Initialise();
		}

		/// <summary>
		/// Disposes of resources used by this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Disposes of resources used by this object.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!m_isDisposed)
			{
				if (disposing)
				{
					m_lexer?.Dispose();
					m_stream?.Dispose();
				}

				m_isDisposed = true;
			}
		}

		/// <summary>
		/// Parses the MCD file.
		/// </summary>
		/// <returns>Returns the MCD file as an McdFileDefinition object.</returns>
		internal McdFileDefinition Parse()
		{
			try
			{
				bool parsedTokens = false;

				while (!m_done)
				{
					LexVal yylval = m_lexer.Lex();
					McdFileToken token = yylval.Value.ToMcdFileToken();

					if (token == 0)
					{
						if (!m_done)
						{
							Parse(token, yylval);
						}

						if (parsedTokens && !m_done)
						{
							throw new ParseException("Unexpected end of file found.");
						}

						break;
					}
					else if (token == McdFileToken.INVALID)
					{
						Errors.Add($"Unexpected character: '{yylval.RawText}'.", true);
					}
					else
					{
						parsedTokens = true;
						Parse(token, yylval);
					}

					if (Errors.Count > MaxErrorCount)
					{
						// Add a final error message so that the process always terminates with an error.
						Errors.Add(0, $"Too many errors found, stopping compilation.", true);
						break;
					}
				}
			}
			catch (ParseFailedException)
			{
				// Syntax error during parsing.
			}
			catch (ParseException ex)
			{
				Errors.Add($"{ex.Message}", true);
			}

			return new McdFileDefinition(m_filename, m_cores ?? new List<CoreDefinition>(0), m_chains ?? new List<McdChainDefinition>(0), m_compatVersion, Errors);
		}

		/// <summary>
		/// Parses an MCD file and instantiates an <see cref="McdFile"/> object.
		/// </summary>
		/// <param name="ioContext">The IO context within which to interpret relative filenames.</param>
		/// <param name="errors">Returns the list of error objects raised.</param>
		/// <returns>Returns the assembled MCD file.</returns>
		public McdFile ParseAndInstantiate(IIoContext ioContext, out IEnumerable<Error> errors)
		{
			McdFileDefinition mcdFileDefinition = Parse();

			McdFile mcdFile = mcdFileDefinition.Create(ioContext, Enumerable.Empty<DeviceDescriptor>(), out var creationErrors);

			List<Error> combinedErrors = null;
			if (mcdFileDefinition.Errors.Any())
			{
				combinedErrors = new List<Error>(mcdFileDefinition.Errors.Select(r => r.Error));
			}

			if (creationErrors.Any())
			{
				if (combinedErrors == null)
				{
					combinedErrors = new List<Error>(creationErrors);
				}
				else
				{
					combinedErrors.AddRange(creationErrors);
				}
			}

			var rawErrors = (IEnumerable<Error>)combinedErrors;
			errors = rawErrors ?? Enumerable.Empty<Error>();

			return mcdFile;
		}

		/// <summary>
		/// Creates a <see cref="CoreDefinition" /> object.
		/// </summary>
		private CoreDefinition ReduceCore(string name, BsdlFile bsdl)
		{
			return new CoreDefinition(name, bsdl);
		}

		/// <summary>
		/// Notifies the lexer object that a new BsdlFiles/BsdlParms object has
		/// been created so that it can cache it.  This stops it being attached
		/// to the dependency tree unnecessarily.
		/// </summary>
		private void ObjectCreated(object obj, int lineNo)
		{
			m_lexer.ObjectCreated(obj, lineNo);
		}

		/* The code below is the default lemon parser, with a various bits stripped
		 * out for simplicity.  In a later iteration of lemon, this could be replaced
		 * by '%include {' and '%code {' blocks.  The only change made is to the
		 * yy_syntax_error() function, which provides a better error message. */

		protected void Initialise()
		{
			stack = new McdFileStackEntry[StackDepth];
			for (int i = 0; i < StackDepth; ++i)
			{
				stack[i] = new McdFileStackEntry();
			}
		}

		protected void Uninitialise()
		{
			while (this.idx >= 0) yy_pop_parser_stack();
		}

		public void EnableTrace(System.IO.TextWriter writer, string tracePrompt)
		{
			m_writer = writer;
			m_tracePrompt = tracePrompt;
		}

		[System.Diagnostics.Conditional("DEBUG")]
		void Trace(string format, params object[] args)
		{
			if (m_writer != null)
			{
				m_writer.Write(m_tracePrompt);
				m_writer.WriteLine(format, args);
			}
		}

		[System.Diagnostics.Conditional("DEBUG")]
		private void TraceReduce(string output)
		{
		}

		[System.Diagnostics.Conditional("DEBUG")]
		private void TraceStack()
		{
			StringBuilder sb = new StringBuilder("Stack:");
			for (int i = 1; i <= idx; i++)
			{
				sb.AppendFormat(" {0}", yyTokenName[stack[i].major]);
			}
		}

		// Define constants for the various C code-generation options.
		// See http://www.hwaci.com/sw/lemon/lemon.html for details on these
		//
		const int NoCode = 75;
		const string yyversion = "1.0-melmelia17";
		const int StackDepth = 2000;
		const int StateCount = 115;
		const int RuleCount = 65;
		const int ErrorSymbol = 53;
		const int ActionCount = 182;
		const int AcceptAction = 181;
		const int ErrorAction = 180;

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private void yy_destructor(int yymajor, MinorType yypminor)
		{
			 // do nothing
		}

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private int yy_pop_parser_stack()
		{
			if (idx < 0) return 0;

			int yymajor = top.major;

			yy_destructor(yymajor, top.minor);
			idx--;
			if (idx >= 0)
			{
				top = stack[idx];
			}

			return yymajor;
		}

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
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

		/* The following structure represents a single element of the
		** parser's stack.  Information stored includes:
		**
		**   +  The state number for the parser at this level of the stack.
		**
		**   +  The value of the token stored at this level of the stack.
		**      (In other words, the "major" token.)
		**
		**   +  The semantic value stored at this level of the stack.  This is
		**      the information used by the action routines in the grammar.
		**      It is sometimes called the "minor" token.
		*/
		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private class McdFileStackEntry
		{
			public int stateno;       /* The state-number */
			public int major;         /* The major token value.  This is the code
												** number for the token at this stack level */
			public MinorType minor;   /* The user-supplied minor token value.  This
												** is the value of the token  */
		};

		private McdFileStackEntry top;									/* The top of the parser's stack */
		private McdFileStackEntry[] stack;          /* The parser's stack */

		private int idx = -1;					      /* Index of top element in stack */

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private int yy_find_parser_action(int iLookAhead)
		{
			ActionEntry actionEntry;
			yyStateEntry stateEntry = yyStateTable[top.stateno];

			if (iLookAhead != NoCode)
			{
				actionEntry = yyActionTable[stateEntry.HashtblStart + (iLookAhead & stateEntry.Mask)];
				do
				{
					if (actionEntry.Lookahead == iLookAhead)
					{
						return actionEntry.Action;
					}
					if (actionEntry.Next < 0)
					{
						break;
					}
					actionEntry = yyActionTable[actionEntry.Next];
				} while (true);
			}
			else if (stateEntry.Mask != 0 || yyActionTable[stateEntry.HashtblStart].Lookahead != NoCode)
			{
				return ActionCount;
			}

			return stateEntry.ActionDefault;
		}

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private void yy_shift(int yyNewState, int yyMajor, MinorType yypMinor)
		{
			++idx;
			top = stack[idx];

			if (idx >= StackDepth)
			{
				/* Give a chance to the parse to see any unfinished input: */
				idx--;
				top = stack[idx];
				while (idx >= 0) yy_pop_parser_stack();

				Errors.Add($"Parser stack overflow.", true);
				throw new ParseFailedException();
			}

			top.stateno = yyNewState;
			top.major = yyMajor;
			top.minor = yypMinor;
		}

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private void yy_reduce(int yyruleno) /* Number of the rule by which to reduce */
		{
			MinorType yygotominor;       /* The LHS of the rule reduced */
			yygotominor = default(MinorType);
			McdFileStackEntry[] yymsp = stack;
			int yysp = idx;
			switch (yyruleno)
			{
			case 2:
			{
				uint requestedCompatibility = yymsp[yysp - 1].minor.yy0.ConstantInt == 0 ? 1U : yymsp[yysp - 1].minor.yy0.ConstantInt;
				if (requestedCompatibility > (uint)CompatVersion || !McdCompatVersion.TryFromValue(requestedCompatibility, out m_compatVersion))
				{
					Errors.Add(new Error(ErrorCategory.FileFormat, Errors.CurrentLocation, $"This file is not compatible with this version of MELMELIA."), true);
					throw new ParseFailedException();
				}
				yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
			} break;
			case 3:
				m_cores = yymsp[yysp - 2].minor.yy129;
				yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
				break;
			case 4:
				yygotominor.yy129 = new List<CoreDefinition>(2);
				break;
			case 5:
				yymsp[yysp - 1].minor.yy129.Add(yymsp[yysp].minor.yy135);
				yygotominor.yy129 = yymsp[yysp - 1].minor.yy129;
				yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
				break;
			case 6:
				yygotominor.yy135 = ReduceCore(yymsp[yysp - 3].minor.yy136, yymsp[yysp - 1].minor.yy48);
				yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
				break;
			case 7:
				m_chains = yymsp[yysp - 2].minor.yy127;
				yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
				break;
			case 8:
				yygotominor.yy127 = new List<McdChainDefinition>(1);
				break;
			case 9:
				yymsp[yysp - 1].minor.yy127.Add(yymsp[yysp].minor.yy137);
				yygotominor.yy127 = yymsp[yysp - 1].minor.yy127;
				yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
				break;
			case 10:
			{
				JtagPinNumbers pinNumbers = new JtagPinNumbers(yymsp[yysp - 10].minor.yy136, yymsp[yysp - 8].minor.yy136, yymsp[yysp - 6].minor.yy136, yymsp[yysp - 4].minor.yy136, yymsp[yysp - 2].minor.yy136);
				yygotominor.yy137 = new McdChainDefinition(pinNumbers, yymsp[yysp - 1].minor.yy82);
				yygotominor.yyLineNo = yymsp[yysp - 10].minor.yyLineNo;
			} break;
			case 11:
			case 12:
			case 13:
			case 14:
				yygotominor.yy136 = yymsp[yysp].minor.yy136;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 15:
				yygotominor.yy136 = null;
				break;
			case 16:
				yygotominor.yy136 = yymsp[yysp - 1].minor.yy136;
				yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
				break;
			case 17:
				yygotominor.yy82 = new List<string>(2) { yymsp[yysp].minor.yy136 };
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 18:
				yymsp[yysp - 2].minor.yy82.Add(yymsp[yysp].minor.yy136);
				yygotominor.yy82 = yymsp[yysp - 2].minor.yy82;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 19:
				yygotominor.yy136 = yymsp[yysp].minor.yy136;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 20:
				yygotominor.yy136 = yymsp[yysp].minor.yy0.String;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 21:
				yymsp[yysp - 2].minor.yy48.Dot6 = yymsp[yysp - 1].minor.yy56;
				yymsp[yysp - 2].minor.yy48.Instruction = yymsp[yysp].minor.yy136;
				yygotominor.yy48 = yymsp[yysp - 2].minor.yy48;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 22:
				yygotominor.yy48 = new BsdlFile(yymsp[yysp].minor.yy136);
				ObjectCreated(yygotominor.yy48, yymsp[yysp].minor.yyLineNo);
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 23:
				yygotominor.yy48 = new BsdlFile(yymsp[yysp - 2].minor.yy136, yymsp[yysp].minor.yy86);
				ObjectCreated(yygotominor.yy48, yymsp[yysp - 2].minor.yyLineNo);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 24:
				yygotominor.yy86 = yymsp[yysp].minor.yy86;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 25:
				if (yymsp[yysp - 2].minor.yy86.Packages != null && yymsp[yysp].minor.yy86.Packages != null)
				{
					Errors.Add($"BSDL parameters specified more than once.", false);
				}
				yygotominor.yy86 = yymsp[yysp - 2].minor.yy86.Combine(yymsp[yysp].minor.yy86);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 26:
				yygotominor.yy86 = new BsdlParams(true, false, null, null, null);
				ObjectCreated(yygotominor.yy86, yymsp[yysp].minor.yyLineNo);
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 27:
				yygotominor.yy86 = new BsdlParams(false, false, null, yymsp[yysp].minor.yy82, null);
				ObjectCreated(yygotominor.yy86, yymsp[yysp - 1].minor.yyLineNo);
				yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
				break;
			case 28:
				yygotominor.yy86 = new BsdlParams(false, yymsp[yysp].minor.yy141, null, null, null);
				ObjectCreated(yygotominor.yy86, yymsp[yysp - 2].minor.yyLineNo);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 29:
				yygotominor.yy86 = new BsdlParams(false, false, yymsp[yysp].minor.yy141, null, null);
				ObjectCreated(yygotominor.yy86, yymsp[yysp - 2].minor.yyLineNo);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 30:
				yygotominor.yy86 = new BsdlParams(false, false, null, null, yymsp[yysp].minor.yy136);
				ObjectCreated(yygotominor.yy86, yymsp[yysp - 2].minor.yyLineNo);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 31:
				yygotominor.yy82 = null;
				break;
			case 32:
				yygotominor.yy82 = yymsp[yysp - 1].minor.yy82;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 33:
				yygotominor.yy82 = new List<string>();
				break;
			case 34:
				yymsp[yysp - 2].minor.yy82.Add(yymsp[yysp].minor.yy136);
				yygotominor.yy82 = yymsp[yysp - 2].minor.yy82;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 35:
				yygotominor.yy136 = yymsp[yysp].minor.yy136;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 36:
				yygotominor.yy56 = DeviceDot6Parameters.Empty;
				break;
			case 37:
				yygotominor.yy56 = yymsp[yysp].minor.yy56;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 38:
				yygotominor.yy56 = yymsp[yysp - 2].minor.yy56.Combine(yymsp[yysp].minor.yy56);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 39:
				yygotominor.yy56 = yymsp[yysp].minor.yy56;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 40:
				yygotominor.yy56 = new DeviceDot6Parameters(yymsp[yysp].minor.yy136, 0, 0, false);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 41:
				yygotominor.yy56 = new DeviceDot6Parameters(null, yymsp[yysp].minor.yy0.ConstantInt, 0, false);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 42:
				yygotominor.yy56 = new DeviceDot6Parameters(null, 0, (int)yymsp[yysp].minor.yy0.ConstantInt, false);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 43:
				yygotominor.yy56 = new DeviceDot6Parameters(null, 0, 0, yymsp[yysp].minor.yy141);
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 44:
				yygotominor.yy136 = null;
				break;
			case 45:
				yygotominor.yy136 = yymsp[yysp].minor.yy136;
				yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
				break;
			case 48:
				yygotominor.yy136 = yymsp[yysp - 1].minor.yy0.String;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 49:
				yygotominor.yy136 = yymsp[yysp].minor.yy136;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 50:
				yygotominor.yy136 = "";
				yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
				break;
			case 51:
				yygotominor.yy136 = yymsp[yysp].minor.yy136;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 52:
				yygotominor.yy136 = yymsp[yysp].minor.yy0.String;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 53:
				yygotominor.yy141 = true;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 54:
				yygotominor.yy141 = false;
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 55:
				yygotominor.yy136 = yymsp[yysp].minor.yy136;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 56:
				yygotominor.yy82 = null;
				break;
			case 57:
				yygotominor.yy82 = yymsp[yysp - 2].minor.yy82;
				yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
				break;
			case 58:
				yygotominor.yy82 = null;
				yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
				break;
			case 59:
				yygotominor.yy82 = new List<string>();
				break;
			case 60:
				yymsp[yysp - 2].minor.yy82.Add(yymsp[yysp - 1].minor.yy136);
				yygotominor.yy82 = yymsp[yysp - 2].minor.yy82;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 61:
				yygotominor.yy82 = yymsp[yysp - 2].minor.yy82;
				yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
				break;
			case 62:
			case 63:
				yygotominor.yy60 = new BoardConfigValue(yymsp[yysp].minor.yy0.String, true);
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 64:
				yygotominor.yy60 = new BoardConfigValue(yymsp[yysp].minor.yy136, false);
				yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
				break;
			case 0:
				break;
			case 1:
				break;
			};
			int yygoto = yyRuleInfo[yyruleno].lhs;
			int yysize = yyRuleInfo[yyruleno].nrhs;
			idx -= yysize;
			top = stack[idx];
			int yyact = yy_find_parser_action(yygoto);
			if (yyact < StateCount)
			{
				yy_shift(yyact, yygoto, yygotominor);
			}
			else if (yyact == AcceptAction)
			{
				yy_accept();
			}
		}

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private void yy_parse_failed()
		{
			while (idx >= 0) yy_pop_parser_stack();
			/* Here code is inserted which will be executed whenever the
			** parser fails */
			/*********************************************************/
			throw new ParseFailedException();
		}

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private void yy_syntax_error(int yymajor, MinorType yyminor)
		{
			if (yymajor == 0)
			{
				Errors.Add($"Unexpected end of file.", true);
				throw new ParseFailedException();
			}

			Errors.Add($"Unexpected '{m_lexer.yytext}'", true);
		}

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private void yy_accept()
		{
			while (idx >= 0) yy_pop_parser_stack();
			/* Here code is inserted which will be executed whenever the
			** parser accepts */
			/*********************************************************/

			m_done = true;
		}

		/* The main parser routine.  It takes the major token number and the
		** minor token value, shifts and reduces until the token is consumed
		** or an error stops it. */
		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		internal void Parse(McdFileToken majorToken, LexVal yyminor)
		{
			MinorType yyminorunion = default(MinorType);
			int yymajor = (int)majorToken;
			int yyact;
			bool yyendofinput;
			bool yyerrorhit = false;

			if (idx < 0)
			{
				if (yymajor == 0)
				{
					return;
				}
				idx = 0;
				errcnt = -1;
				top = stack[0];
				top.stateno = 0;
				top.major = 0;
			}

			yyminorunion.yy0 = yyminor;
			yyminorunion.SetLineNumber(yyminor);
			yyendofinput = yymajor == 0;

			do
			{
				yyact = yy_find_parser_action(yymajor);
				if (yyact < StateCount)
				{
					yy_shift(yyact, yymajor, yyminorunion);
					errcnt--;
					if (yyendofinput && idx >= 0)
					{
						yymajor = 0;
					}
					else
					{
						yymajor = NoCode;
					}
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
							MinorType errorMinor = default(MinorType);
							errorMinor.SetError(0);
							yy_shift(yyact, ErrorSymbol, errorMinor);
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

		// The following table contains the actions taken based on the current parser state and the next
		// input token.
		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private static ActionEntry[] yyActionTable =
		{
		new ActionEntry(   75,   0,		-1), // 0
		new ActionEntry(   61, 181,		-1), // 1
		new ActionEntry(   14, 111,		-1), // 2
		new ActionEntry(   55,   1,		-1), // 3
		new ActionEntry(   60,   2,		-1), // 4
		new ActionEntry(   53,  49,		-1), // 5
		new ActionEntry(   22,  50,		-1), // 6
		new ActionEntry(   75,   0,		-1), // 7
		new ActionEntry(   46,   3,		 9), // 8
		new ActionEntry(   10,   4,		-1), // 9
		new ActionEntry(    0, 115,		-1), // 10
		new ActionEntry(   23,   5,		-1), // 11
		new ActionEntry(   47,   6,		-1), // 12
		new ActionEntry(   16,   7,		-1), // 13
		new ActionEntry(   45,   9,		15), // 14
		new ActionEntry(   33,  46,		-1), // 15
		new ActionEntry(   71,  10,		-1), // 16
		new ActionEntry(   30,   8,		-1), // 17
		new ActionEntry(    0, 122,		-1), // 18
		new ActionEntry(   75,   0,		-1), // 19
		new ActionEntry(   13,  11,		-1), // 20
		new ActionEntry(   72,  12,		22), // 21
		new ActionEntry(   34,  43,		-1), // 22
		new ActionEntry(   13,  13,		-1), // 23
		new ActionEntry(   36,  40,		-1), // 24
		new ActionEntry(   73,  14,		-1), // 25
		new ActionEntry(   13,  15,		-1), // 26
		new ActionEntry(   70,  16,		28), // 27
		new ActionEntry(   32,  37,		-1), // 28
		new ActionEntry(   13,  17,		-1), // 29
		new ActionEntry(   35,  31,		-1), // 30
		new ActionEntry(   67,  18,		30), // 31
		new ActionEntry(   24,  29,		-1), // 32
		new ActionEntry(   29,  23,		-1), // 33
		new ActionEntry(   75,   0,		-1), // 34
		new ActionEntry(   51,  19,		-1), // 35
		new ActionEntry(   75,   0,		-1), // 36
		new ActionEntry(   69,  28,		33), // 37
		new ActionEntry(   62,  30,		-1), // 38
		new ActionEntry(   63,  27,		-1), // 39
		new ActionEntry(   30,  20,		-1), // 40
		new ActionEntry(   13,  21,		-1), // 41
		new ActionEntry(   75,   0,		-1), // 42
		new ActionEntry(   24,  29,		-1), // 43
		new ActionEntry(   29,  23,		-1), // 44
		new ActionEntry(   75,   0,		-1), // 45
		new ActionEntry(   75,   0,		-1), // 46
		new ActionEntry(   75,   0,		-1), // 47
		new ActionEntry(   69,  28,		44), // 48
		new ActionEntry(   62,  22,		-1), // 49
		new ActionEntry(   63,  27,		-1), // 50
		new ActionEntry(   75,   0,		-1), // 51
		new ActionEntry(   29,  26,		-1), // 52
		new ActionEntry(   31,  24,		52), // 53
		new ActionEntry(   29,  25,		-1), // 54
		new ActionEntry(   75,   0,		-1), // 55
		new ActionEntry(   75,   0,		-1), // 56
		new ActionEntry(   75,   0,		-1), // 57
		new ActionEntry(   75,   0,		-1), // 58
		new ActionEntry(   75,   0,		-1), // 59
		new ActionEntry(   75,   0,		-1), // 60
		new ActionEntry(    5,  32,		-1), // 61
		new ActionEntry(   24,  29,		-1), // 62
		new ActionEntry(   29,  23,		-1), // 63
		new ActionEntry(   75,   0,		-1), // 64
		new ActionEntry(   19,  36,		-1), // 65
		new ActionEntry(   68,  33,		-1), // 66
		new ActionEntry(   69,  28,		63), // 67
		new ActionEntry(   62,  35,		-1), // 68
		new ActionEntry(   63,  27,		-1), // 69
		new ActionEntry(   13,  34,		-1), // 70
		new ActionEntry(   75,   0,		-1), // 71
		new ActionEntry(   13, 134,		-1), // 72
		new ActionEntry(   13, 135,		-1), // 73
		new ActionEntry(    5,  38,		-1), // 74
		new ActionEntry(   24,  29,		-1), // 75
		new ActionEntry(   29,  23,		-1), // 76
		new ActionEntry(   75,   0,		-1), // 77
		new ActionEntry(   19,  36,		-1), // 78
		new ActionEntry(   68,  39,		-1), // 79
		new ActionEntry(   69,  28,		76), // 80
		new ActionEntry(   62,  35,		-1), // 81
		new ActionEntry(   63,  27,		-1), // 82
		new ActionEntry(   13, 129,		-1), // 83
		new ActionEntry(    5,  41,		-1), // 84
		new ActionEntry(   24,  29,		-1), // 85
		new ActionEntry(   29,  23,		-1), // 86
		new ActionEntry(   75,   0,		-1), // 87
		new ActionEntry(   19,  36,		-1), // 88
		new ActionEntry(   68,  42,		-1), // 89
		new ActionEntry(   69,  28,		86), // 90
		new ActionEntry(   62,  35,		-1), // 91
		new ActionEntry(   63,  27,		-1), // 92
		new ActionEntry(   13, 128,		-1), // 93
		new ActionEntry(    5,  44,		-1), // 94
		new ActionEntry(   24,  29,		-1), // 95
		new ActionEntry(   29,  23,		-1), // 96
		new ActionEntry(   75,   0,		-1), // 97
		new ActionEntry(   19,  36,		-1), // 98
		new ActionEntry(   68,  45,		-1), // 99
		new ActionEntry(   69,  28,		96), // 100
		new ActionEntry(   62,  35,		-1), // 101
		new ActionEntry(   63,  27,		-1), // 102
		new ActionEntry(   13, 127,		-1), // 103
		new ActionEntry(    5,  47,		-1), // 104
		new ActionEntry(   24,  29,		-1), // 105
		new ActionEntry(   29,  23,		-1), // 106
		new ActionEntry(   75,   0,		-1), // 107
		new ActionEntry(   19,  36,		-1), // 108
		new ActionEntry(   68,  48,		-1), // 109
		new ActionEntry(   69,  28,	   106), // 110
		new ActionEntry(   62,  35,		-1), // 111
		new ActionEntry(   63,  27,		-1), // 112
		new ActionEntry(   13, 126,		-1), // 113
		new ActionEntry(    0, 116,		-1), // 114
		new ActionEntry(   23,  51,		-1), // 115
		new ActionEntry(   52,  52,		-1), // 116
		new ActionEntry(   24,  29,	   119), // 117
		new ActionEntry(   49,  55,		-1), // 118
		new ActionEntry(   16,  53,		-1), // 119
		new ActionEntry(   29,  23,		-1), // 120
		new ActionEntry(   75,   0,		-1), // 121
		new ActionEntry(   69,  28,	   120), // 122
		new ActionEntry(   62,  56,		-1), // 123
		new ActionEntry(   63,  27,		-1), // 124
		new ActionEntry(   30,  54,		-1), // 125
		new ActionEntry(   10, 118,		-1), // 126
		new ActionEntry(   75,   0,		-1), // 127
		new ActionEntry(    5,  57,		-1), // 128
		new ActionEntry(   24,  29,		-1), // 129
		new ActionEntry(   29,  23,		-1), // 130
		new ActionEntry(   50,  58,		-1), // 131
		new ActionEntry(   75,   0,		-1), // 132
		new ActionEntry(   44,  60,		-1), // 133
		new ActionEntry(   69,  28,	   130), // 134
		new ActionEntry(   62,  84,		-1), // 135
		new ActionEntry(   63,  27,		-1), // 136
		new ActionEntry(   30,  59,		-1), // 137
		new ActionEntry(   75,   0,		-1), // 138
		new ActionEntry(   64,  61,		-1), // 139
		new ActionEntry(    1,  78,		-1), // 140
		new ActionEntry(    2,  69,		-1), // 141
		new ActionEntry(    3,  75,		-1), // 142
		new ActionEntry(    4,  72,		-1), // 143
		new ActionEntry(   75,   0,		-1), // 144
		new ActionEntry(   38,  66,		-1), // 145
		new ActionEntry(   39,  65,		-1), // 146
		new ActionEntry(   30, 159,	   148), // 147
		new ActionEntry(   18,  63,		-1), // 148
		new ActionEntry(   66,  62,	   147), // 149
		new ActionEntry(   75,   0,		-1), // 150
		new ActionEntry(   30, 136,		-1), // 151
		new ActionEntry(   24,  29,		-1), // 152
		new ActionEntry(   29,  23,		-1), // 153
		new ActionEntry(   75,   0,		-1), // 154
		new ActionEntry(   75,   0,		-1), // 155
		new ActionEntry(   75,   0,		-1), // 156
		new ActionEntry(   69,  28,	   153), // 157
		new ActionEntry(   62,  64,		-1), // 158
		new ActionEntry(   63,  27,		-1), // 159
		new ActionEntry(   30, 160,		-1), // 160
		new ActionEntry(   75,   0,		-1), // 161
		new ActionEntry(    1, 161,		-1), // 162
		new ActionEntry(   65,  67,	   162), // 163
		new ActionEntry(   18, 154,	   169), // 164
		new ActionEntry(    3, 161,		-1), // 165
		new ActionEntry(    4, 161,		-1), // 166
		new ActionEntry(   13,  83,		-1), // 167
		new ActionEntry(   30, 154,		-1), // 168
		new ActionEntry(    2, 161,		-1), // 169
		new ActionEntry(   75,   0,		-1), // 170
		new ActionEntry(    1,  78,		-1), // 171
		new ActionEntry(    2,  69,		-1), // 172
		new ActionEntry(    3,  75,		-1), // 173
		new ActionEntry(    4,  72,		-1), // 174
		new ActionEntry(   75,   0,		-1), // 175
		new ActionEntry(   38,  66,		-1), // 176
		new ActionEntry(   39,  68,		-1), // 177
		new ActionEntry(   75,   0,		-1), // 178
		new ActionEntry(    5,  70,		-1), // 179
		new ActionEntry(   24,  29,		-1), // 180
		new ActionEntry(   29,  23,		-1), // 181
		new ActionEntry(   75,   0,		-1), // 182
		new ActionEntry(   75,   0,		-1), // 183
		new ActionEntry(   75,   0,		-1), // 184
		new ActionEntry(   69,  28,	   181), // 185
		new ActionEntry(   62,  71,		-1), // 186
		new ActionEntry(   63,  27,		-1), // 187
		new ActionEntry(   75,   0,		-1), // 188
		new ActionEntry(    5,  73,		-1), // 189
		new ActionEntry(   19,  74,		-1), // 190
		new ActionEntry(   75,   0,		-1), // 191
		new ActionEntry(    5,  76,		-1), // 192
		new ActionEntry(   19,  77,		-1), // 193
		new ActionEntry(   75,   0,		-1), // 194
		new ActionEntry(    5,  79,		-1), // 195
		new ActionEntry(   40,  80,	   197), // 196
		new ActionEntry(    8,  81,		-1), // 197
		new ActionEntry(   75,   0,		-1), // 198
		new ActionEntry(    7,  82,		-1), // 199
		new ActionEntry(   75,   0,		-1), // 200
		new ActionEntry(   75,   0,		-1), // 201
		new ActionEntry(   75,   0,		-1), // 202
		new ActionEntry(   75,   0,		-1), // 203
		new ActionEntry(    1, 137,		-1), // 204
		new ActionEntry(   65,  85,	   204), // 205
		new ActionEntry(   18, 137,	   209), // 206
		new ActionEntry(    3, 137,		-1), // 207
		new ActionEntry(   20, 161,	   210), // 208
		new ActionEntry(    2, 137,		-1), // 209
		new ActionEntry(    4, 137,		-1), // 210
		new ActionEntry(    9, 161,		-1), // 211
		new ActionEntry(   75,   0,		-1), // 212
		new ActionEntry(   25, 161,	   211), // 213
		new ActionEntry(   26, 161,		-1), // 214
		new ActionEntry(   75,   0,		-1), // 215
		new ActionEntry(   75,   0,		-1), // 216
		new ActionEntry(   13,  83,		-1), // 217
		new ActionEntry(   30, 137,		-1), // 218
		new ActionEntry(   15, 161,		-1), // 219
		new ActionEntry(    9,  90,		-1), // 220
		new ActionEntry(   25, 107,	   220), // 221
		new ActionEntry(   58, 110,	   225), // 222
		new ActionEntry(   59,  86,		-1), // 223
		new ActionEntry(   20, 101,		-1), // 224
		new ActionEntry(   26,  89,		-1), // 225
		new ActionEntry(   75,   0,		-1), // 226
		new ActionEntry(   15, 104,		-1), // 227
		new ActionEntry(    1, 138,		-1), // 228
		new ActionEntry(   65,  87,	   228), // 229
		new ActionEntry(   18, 138,	   233), // 230
		new ActionEntry(    3, 138,		-1), // 231
		new ActionEntry(   20, 161,	   234), // 232
		new ActionEntry(    2, 138,		-1), // 233
		new ActionEntry(    4, 138,		-1), // 234
		new ActionEntry(    9, 161,		-1), // 235
		new ActionEntry(   75,   0,		-1), // 236
		new ActionEntry(   25, 161,	   235), // 237
		new ActionEntry(   26, 161,		-1), // 238
		new ActionEntry(   75,   0,		-1), // 239
		new ActionEntry(   75,   0,		-1), // 240
		new ActionEntry(   13,  83,		-1), // 241
		new ActionEntry(   30, 138,		-1), // 242
		new ActionEntry(   15, 161,		-1), // 243
		new ActionEntry(    9,  90,		-1), // 244
		new ActionEntry(   25, 107,	   244), // 245
		new ActionEntry(   58,  88,	   247), // 246
		new ActionEntry(   26,  89,		-1), // 247
		new ActionEntry(   20, 101,		-1), // 248
		new ActionEntry(   75,   0,		-1), // 249
		new ActionEntry(   75,   0,		-1), // 250
		new ActionEntry(   15, 104,		-1), // 251
		new ActionEntry(   75,   0,		-1), // 252
		new ActionEntry(   75,   0,		-1), // 253
		new ActionEntry(   27,  92,		-1), // 254
		new ActionEntry(   43,  91,	   254), // 255
		new ActionEntry(   75,   0,		-1), // 256
		new ActionEntry(   42,  93,		-1), // 257
		new ActionEntry(   28, 161,		-1), // 258
		new ActionEntry(   65,  95,	   260), // 259
		new ActionEntry(   13,  83,		-1), // 260
		new ActionEntry(   11,  94,		-1), // 261
		new ActionEntry(   75,   0,		-1), // 262
		new ActionEntry(   28,  97,		-1), // 263
		new ActionEntry(   41,  96,		-1), // 264
		new ActionEntry(   75,   0,		-1), // 265
		new ActionEntry(    5,  98,		-1), // 266
		new ActionEntry(   29, 100,		-1), // 267
		new ActionEntry(   63,  99,	   267), // 268
		new ActionEntry(   75,   0,		-1), // 269
		new ActionEntry(   31,  24,		-1), // 270
		new ActionEntry(    5, 102,		-1), // 271
		new ActionEntry(   40, 103,	   273), // 272
		new ActionEntry(    8,  81,		-1), // 273
		new ActionEntry(   75,   0,		-1), // 274
		new ActionEntry(    7,  82,		-1), // 275
		new ActionEntry(   75,   0,		-1), // 276
		new ActionEntry(    5, 105,		-1), // 277
		new ActionEntry(   40, 106,	   279), // 278
		new ActionEntry(    8,  81,		-1), // 279
		new ActionEntry(   75,   0,		-1), // 280
		new ActionEntry(    7,  82,		-1), // 281
		new ActionEntry(   75,   0,		-1), // 282
		new ActionEntry(    5, 108,		-1), // 283
		new ActionEntry(   29,  23,		-1), // 284
		new ActionEntry(   69, 109,	   284), // 285
		new ActionEntry(   75,   0,		-1), // 286
		new ActionEntry(   63,  27,		-1), // 287
		new ActionEntry(   75,   0,		-1), // 288
		new ActionEntry(   75,   0,		-1), // 289
		new ActionEntry(    5, 112,		-1), // 290
		new ActionEntry(   19, 113,		-1), // 291
		new ActionEntry(   30, 114,		-1), // 292
		new ActionEntry(   22, 117,		-1), // 293
		}; // yyActionTable

		// For each state: where its entries start in the action table, the hash mask, and the
		// default action that will be returned if there is no matching token following that state.
		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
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
		};

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private static readonly yyStateEntry[] yyStateTable = {
		new yyStateEntry(   0,  3, 180), // 0     180
		new yyStateEntry(   4,  3, 180), // 1     180
		new yyStateEntry(   8,  1, 180), // 2     180
		new yyStateEntry(  10,  0, 180), // 3     180
		new yyStateEntry(  11,  0, 180), // 4     180
		new yyStateEntry(  12,  0, 123), // 5     123
		new yyStateEntry(  13,  3, 180), // 6     180
		new yyStateEntry(  17,  0, 180), // 7     180
		new yyStateEntry(  18,  0, 180), // 8     180
		new yyStateEntry(  19,  0, 124), // 9     124
		new yyStateEntry(  20,  0, 180), // 10    180
		new yyStateEntry(  21,  1, 180), // 11    180
		new yyStateEntry(  23,  0, 180), // 12    180
		new yyStateEntry(  24,  1, 180), // 13    180
		new yyStateEntry(  26,  0, 180), // 14    180
		new yyStateEntry(  27,  1, 180), // 15    180
		new yyStateEntry(  29,  0, 180), // 16    180
		new yyStateEntry(  30,  1, 130), // 17    130
		new yyStateEntry(  32,  7, 180), // 18    180
		new yyStateEntry(  40,  1, 180), // 19    180
		new yyStateEntry(  42,  0, 125), // 20    125
		new yyStateEntry(  43,  7, 180), // 21    180
		new yyStateEntry(  51,  0, 133), // 22    133
		new yyStateEntry(  52,  1, 180), // 23    180
		new yyStateEntry(  54,  0, 180), // 24    180
		new yyStateEntry(  55,  0, 163), // 25    163
		new yyStateEntry(  56,  0, 165), // 26    165
		new yyStateEntry(  57,  0, 164), // 27    164
		new yyStateEntry(  58,  0, 166), // 28    166
		new yyStateEntry(  59,  0, 167), // 29    167
		new yyStateEntry(  60,  0, 132), // 30    132
		new yyStateEntry(  61,  0, 180), // 31    180
		new yyStateEntry(  62,  7, 180), // 32    180
		new yyStateEntry(  70,  0, 180), // 33    180
		new yyStateEntry(  71,  0, 131), // 34    131
		new yyStateEntry(  72,  0, 180), // 35    180
		new yyStateEntry(  73,  0, 180), // 36    180
		new yyStateEntry(  74,  0, 180), // 37    180
		new yyStateEntry(  75,  7, 180), // 38    180
		new yyStateEntry(  83,  0, 180), // 39    180
		new yyStateEntry(  84,  0, 180), // 40    180
		new yyStateEntry(  85,  7, 180), // 41    180
		new yyStateEntry(  93,  0, 180), // 42    180
		new yyStateEntry(  94,  0, 180), // 43    180
		new yyStateEntry(  95,  7, 180), // 44    180
		new yyStateEntry( 103,  0, 180), // 45    180
		new yyStateEntry( 104,  0, 180), // 46    180
		new yyStateEntry( 105,  7, 180), // 47    180
		new yyStateEntry( 113,  0, 180), // 48    180
		new yyStateEntry( 114,  0, 180), // 49    180
		new yyStateEntry( 115,  0, 180), // 50    180
		new yyStateEntry( 116,  0, 119), // 51    119
		new yyStateEntry( 117,  7, 180), // 52    180
		new yyStateEntry( 125,  0, 180), // 53    180
		new yyStateEntry( 126,  0, 180), // 54    180
		new yyStateEntry( 127,  0, 120), // 55    120
		new yyStateEntry( 128,  0, 180), // 56    180
		new yyStateEntry( 129,  7, 180), // 57    180
		new yyStateEntry( 137,  0, 180), // 58    180
		new yyStateEntry( 138,  0, 121), // 59    121
		new yyStateEntry( 139,  7, 151), // 60    151
		new yyStateEntry( 147,  3, 180), // 61    180
		new yyStateEntry( 151,  0, 180), // 62    180
		new yyStateEntry( 152,  7, 180), // 63    180
		new yyStateEntry( 160,  0, 180), // 64    180
		new yyStateEntry( 161,  0, 152), // 65    152
		new yyStateEntry( 162,  7, 180), // 66    180
		new yyStateEntry( 170,  7, 180), // 67    180
		new yyStateEntry( 178,  0, 153), // 68    153
		new yyStateEntry( 179,  0, 180), // 69    180
		new yyStateEntry( 180,  7, 180), // 70    180
		new yyStateEntry( 188,  0, 155), // 71    155
		new yyStateEntry( 189,  0, 180), // 72    180
		new yyStateEntry( 190,  0, 180), // 73    180
		new yyStateEntry( 191,  0, 156), // 74    156
		new yyStateEntry( 192,  0, 180), // 75    180
		new yyStateEntry( 193,  0, 180), // 76    180
		new yyStateEntry( 194,  0, 157), // 77    157
		new yyStateEntry( 195,  0, 180), // 78    180
		new yyStateEntry( 196,  3, 180), // 79    180
		new yyStateEntry( 200,  0, 158), // 80    158
		new yyStateEntry( 201,  0, 168), // 81    168
		new yyStateEntry( 202,  0, 169), // 82    169
		new yyStateEntry( 203,  0, 162), // 83    162
		new yyStateEntry( 204, 15, 180), // 84    180
		new yyStateEntry( 220,  7, 180), // 85    180
		new yyStateEntry( 228, 15, 180), // 86    180
		new yyStateEntry( 244,  7, 180), // 87    180
		new yyStateEntry( 252,  0, 140), // 88    140
		new yyStateEntry( 253,  0, 141), // 89    141
		new yyStateEntry( 254,  1, 146), // 90    146
		new yyStateEntry( 256,  0, 142), // 91    142
		new yyStateEntry( 257,  0, 148), // 92    148
		new yyStateEntry( 258,  3, 180), // 93    180
		new yyStateEntry( 262,  0, 147), // 94    147
		new yyStateEntry( 263,  1, 180), // 95    180
		new yyStateEntry( 265,  0, 149), // 96    149
		new yyStateEntry( 266,  0, 180), // 97    180
		new yyStateEntry( 267,  1, 180), // 98    180
		new yyStateEntry( 269,  0, 150), // 99    150
		new yyStateEntry( 270,  0, 180), // 100    180
		new yyStateEntry( 271,  0, 180), // 101    180
		new yyStateEntry( 272,  3, 180), // 102    180
		new yyStateEntry( 276,  0, 143), // 103    143
		new yyStateEntry( 277,  0, 180), // 104    180
		new yyStateEntry( 278,  3, 180), // 105    180
		new yyStateEntry( 282,  0, 144), // 106    144
		new yyStateEntry( 283,  0, 180), // 107    180
		new yyStateEntry( 284,  3, 180), // 108    180
		new yyStateEntry( 288,  0, 145), // 109    145
		new yyStateEntry( 289,  0, 139), // 110    139
		new yyStateEntry( 290,  0, 180), // 111    180
		new yyStateEntry( 291,  0, 180), // 112    180
		new yyStateEntry( 292,  0, 180), // 113    180
		new yyStateEntry( 293,  0, 180), // 114    180
		}; // yyStateTable

		// The following table contains a short string for each terminal and non-terminal symbol
		// for debug/trace purposes.
		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private static readonly string[] yyTokenName = {
		"$",                      "AC_IGNORE_STUCK",        "AC_INSTRUCTION",         "AC_MIN_PULSES",          
		"AC_MIN_TIME",            "ASSIGN",                 "AUTHOR",                 "BOOL_FALSE",             
		"BOOL_TRUE",              "BSDL",                   "CHAIN",                  "CLOSE_BRACKET",          
		"CODE",                   "COMMA",                  "COMPAT_VERSION",         "CONNECT",                
		"END",                    "FILES",                  "IN",                     "INTEGER",                
		"INTERNAL_PULLS",         "INVALID",                "JTAG",                   "LIST",                   
		"NAME",                   "NOTE",                   "NOWARN",                 "OPEN_BRACKET",           
		"PACKAGE",                "QUOTE",                  "SEMICOLON",              "STRING",                 
		"TCK",                    "TDI",                    "TDO",                    "TEST_RESET",             
		"TMS",                    "WIDE_INTEGER",           "acParam",                "acParams",               
		"boolean",                "bsdlArg",                "bsdlArgList",            "bsdlArgs",               
		"bsdlFile",               "chain",                  "chainList",              "chains",                 
		"configValue",            "core",                   "coreDefinition",         "coreNameList",           
		"cores",                  "error",                  "fieldAuthor",            "fieldCompatVersion",     
		"includeFileList",        "includeFiles",           "jtagDeviceParam",        "jtagDeviceParams",       
		"jtagList",               "mcdFile",                "name",                   "nonemptyString",         
		"optionalACParams",       "optionalComma",          "optionalInstruction",    "optionalTrstPin",        
		"pinNum",                 "quotedString",           "tckPin",                 "tdiPin",                 
		"tdoPin",                 "tmsPin",                 
		}; // yyTokenName

		// The following table contains a one-entry rule declaration for every rule in the parser.
		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private static readonly YYRULEINFO[] yyRuleInfo = {
		new YYRULEINFO(  61,  3), // 0
		new YYRULEINFO(  61,  2), // 1
		new YYRULEINFO(  55,  4), // 2
		new YYRULEINFO(  60,  5), // 3
		new YYRULEINFO(  52,  0), // 4
		new YYRULEINFO(  52,  2), // 5
		new YYRULEINFO(  49,  4), // 6
		new YYRULEINFO(  46,  5), // 7
		new YYRULEINFO(  47,  0), // 8
		new YYRULEINFO(  47,  2), // 9
		new YYRULEINFO(  45, 11), // 10
		new YYRULEINFO(  71,  3), // 11
		new YYRULEINFO(  72,  3), // 12
		new YYRULEINFO(  73,  3), // 13
		new YYRULEINFO(  70,  3), // 14
		new YYRULEINFO(  67,  0), // 15
		new YYRULEINFO(  67,  4), // 16
		new YYRULEINFO(  51,  1), // 17
		new YYRULEINFO(  51,  3), // 18
		new YYRULEINFO(  68,  1), // 19
		new YYRULEINFO(  68,  1), // 20
		new YYRULEINFO(  50,  3), // 21
		new YYRULEINFO(  44,  1), // 22
		new YYRULEINFO(  44,  3), // 23
		new YYRULEINFO(  59,  1), // 24
		new YYRULEINFO(  59,  3), // 25
		new YYRULEINFO(  58,  1), // 26
		new YYRULEINFO(  58,  2), // 27
		new YYRULEINFO(  58,  3), // 28
		new YYRULEINFO(  58,  3), // 29
		new YYRULEINFO(  58,  3), // 30
		new YYRULEINFO(  43,  0), // 31
		new YYRULEINFO(  43,  3), // 32
		new YYRULEINFO(  42,  0), // 33
		new YYRULEINFO(  42,  3), // 34
		new YYRULEINFO(  41,  3), // 35
		new YYRULEINFO(  64,  0), // 36
		new YYRULEINFO(  64,  1), // 37
		new YYRULEINFO(  39,  3), // 38
		new YYRULEINFO(  39,  1), // 39
		new YYRULEINFO(  38,  3), // 40
		new YYRULEINFO(  38,  3), // 41
		new YYRULEINFO(  38,  3), // 42
		new YYRULEINFO(  38,  3), // 43
		new YYRULEINFO(  66,  0), // 44
		new YYRULEINFO(  66,  2), // 45
		new YYRULEINFO(  65,  0), // 46
		new YYRULEINFO(  65,  1), // 47
		new YYRULEINFO(  63,  3), // 48
		new YYRULEINFO(  69,  1), // 49
		new YYRULEINFO(  69,  2), // 50
		new YYRULEINFO(  62,  1), // 51
		new YYRULEINFO(  62,  1), // 52
		new YYRULEINFO(  40,  1), // 53
		new YYRULEINFO(  40,  1), // 54
		new YYRULEINFO(  54,  3), // 55
		new YYRULEINFO(  57,  0), // 56
		new YYRULEINFO(  57,  4), // 57
		new YYRULEINFO(  57,  4), // 58
		new YYRULEINFO(  56,  0), // 59
		new YYRULEINFO(  56,  3), // 60
		new YYRULEINFO(  56,  3), // 61
		new YYRULEINFO(  48,  1), // 62
		new YYRULEINFO(  48,  1), // 63
		new YYRULEINFO(  48,  1), // 64
		}; // yyRuleInfo

		// The following structure represents the union of member values within a MinorType
		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
		private struct MinorType
		{
			public LexVal yy0;
			public BsdlFile yy48;
			public DeviceDot6Parameters yy56;
			public BoardConfigValue yy60;
			public List<string> yy82;
			public BsdlParams yy86;
			public List<McdChainDefinition> yy127;
			public List<CoreDefinition> yy129;
			public CoreDefinition yy135;
			public string yy136;
			public McdChainDefinition yy137;
			public bool yy141;
			public int yy149;
			public int yyLineNo;

			public void SetError(int value) { yy149 = value; }

			public void SetLineNumber(LexVal yyminor)
			{
				yyLineNo = yyminor.yyLineNo;
			}
		};

		[System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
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
	}
}
