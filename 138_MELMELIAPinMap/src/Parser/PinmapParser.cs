using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Preamble;

namespace MELMELIA.PinMap.Parser
{
	using Token = LexVal;

	public partial class PinmapParser : IDisposable, IPinmapParserHost
	{
		private readonly PinmapCompatVersion m_currentCompatVersion;
		private readonly string m_filename;
		private readonly Func<PinmapLexer> m_lexerFactory;
		private PinMapping m_pinmap;
		private PinmapLexer m_lexer;
		private IPinmapParserHost PinmapHost => this;

		internal FileLocation CurrentLocation => m_lexer.CurrentLocation;

		public PinmapParser(IIoContext context, string filename)
			: this()
		{
			Guard.AgainstNull(context, nameof(context));
			m_currentCompatVersion = CompatVersion<PinmapCompatVersion>.Max();
			m_filename = filename ?? throw new ArgumentNullException(nameof(filename));
			m_lexerFactory = () => new PinmapLexer(context, m_filename);
		}

		public PinmapParser(string contents)
			: this()
		{
			m_currentCompatVersion = CompatVersion<PinmapCompatVersion>.Max();
			m_filename = "Pin Mapping file";
			m_lexerFactory = () => new PinmapLexer(contents, m_filename);
		}

		public PinMapping Parse()
		{
			Error err = null;
			try
			{
				m_lexer = m_lexerFactory();

				Token token;
				do
				{
					token = m_lexer.Lex();

					Parse(token.Value, token);
				} while (token.Value != 0);
			}
			catch (ParseException parseException)
			{
				err = new Error(parseException.Location, $"{parseException.Message}");
			}
			catch (FileNotFoundException)
			{
				err = new Error($"Pinmap file {m_filename} not found.");
			}
			catch (IOException ioException)
			{
				err = new Error(ioException);
			}

			m_pinmap ??= PinmapFactory.Create(PinMappingType.Safe, false, PowerFromUsb.Neither);

			if (err != null)
			{
				m_pinmap.AddParseError(err);
			}

			return m_pinmap;
		}

		private void SyntaxError(uint lineNo, FormattableString message)
		{
			throw new ParseException(new FileLocation(m_filename, lineNo), message.ToString());
		}

		#region Implementation of IPinmapParserHost

		void IPinmapParserHost.SyntaxError(FormattableString message)
		{
			throw new ParseException(CurrentLocation, message.ToString());
		}

		void IPinmapParserHost.OnObjectCreated(object obj, int lineNo)
		{
			if (obj is IPreambleItem preambleItem)
			{
				preambleItem.Location = new FileLocation(CurrentLocation.FileName, (uint)lineNo);
			}
		}

		#endregion

		private const int NoCode = 214;

		private const string yyversion = "1.0-melmelia17";

		private const int StackDepth = 2000;

		private const int StateCount = 518;

		private const int RuleCount = 262;

		private const int ErrorSymbol = 101;

		private const int ActionCount = 782;

		private const int AcceptAction = 781;

		private const int ErrorAction = 780;

		private int idx = -1;

		private int errcnt;

		private PinmapStackEntry top;

		private PinmapStackEntry[] stack;

		private string m_tracePrompt = "";

		private TextWriter m_writer;

		private PinmapParser()
		{
			Initialise();
		}

		// Disposable
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Uninitialise();
				OnDispose(disposing);
			}
		}

		private void OnDispose(bool disposing)
		{
			if (disposing)
			{
				m_lexer?.Dispose();
			}
		}

		protected void Initialise()
		{
			stack = new PinmapStackEntry[StackDepth];
			for (var i = 0; i < StackDepth; i++)
			{
				stack[i] = new PinmapStackEntry();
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
		/// turns on debug trace
		/// </summary>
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
			for (var index = 1; index <= idx; index++)
			{
				sb.AppendFormat(" {0}", yyTokenName[stack[index].major]);
			}
		}

		[GeneratedCode("lemon", yyversion)]
		private void yy_destructor(int yymajor, MinorType yypminor)
		{
		}

		[GeneratedCode("lemon", yyversion)]
		private int yy_pop_parser_stack()
		{
			if (idx < 0)
			{
				return 0;
			}

			var yyMajor = top.major;
			yy_destructor(yyMajor, top.minor);
			idx--;
			if (idx >= 0)
			{
				top = stack[idx];
			}

			return yyMajor;
		}

		[GeneratedCode("lemon", yyversion)]
		private int yy_find_parser_action(int iLookAhead)
		{
			var sta = yyStateTable[top.stateno];

			if (iLookAhead != NoCode)
			{
				var act = yyActionTable[sta.HashtblStart + (iLookAhead & sta.Mask)];
				while (true)
				{
					if (act.Lookahead == iLookAhead)
					{
						return act.Action;
					}
					if (act.Next < 0)
					{
						break;
					}
					act = yyActionTable[act.Next];
				}
			}
			else
			{
				if (sta.Mask != 0 || yyActionTable[sta.HashtblStart].Lookahead != NoCode)
				{
					return ActionCount;
				}
			}
			return sta.ActionDefault;
		}

		[GeneratedCode("lemon", yyversion)]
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
				/* Here code is inserted which will execute if the parser
				** stack ever overflows */
				SyntaxError(CurrentLocation.LineNumber, $"Parser Stack Overflow");
				return;
			}
			top = stack[idx];
			top.stateno = yyNewState;
			top.major = yyMajor;
			top.minor = yypMinor;
			TraceStack();
		}
	}
}
