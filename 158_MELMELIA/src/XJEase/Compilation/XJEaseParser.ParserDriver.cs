using System;
using System.CodeDom.Compiler;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation
{
	/// <summary>
	/// The parser
	/// </summary>
	partial class XJEaseParser : IDisposable
	{
		[GeneratedCode ("lemon", "1.0-melmelia17")]
		private void yy_parse_failed ()
		{
			while (idx >= 0) yy_pop_parser_stack ();
			throw new ParseFailedException ("Parse failed.");
		}

		[GeneratedCode ("lemon", "1.0-melmelia17")]
		private void yy_syntax_error (int yymajor, MinorType yyminor)
		{
			if (yymajor == 0)
			{
				if (m_mode == CompilerMode.Condition || m_mode == CompilerMode.Argument)
					throw new ParseException ("The expression is incomplete.");
				else
					throw new ParseException ("Unexpected end of file found."); 
			}
			SyntaxError ($"Syntax Error: Unexpected '{yyminor.yy0!.RawText}'");
		}

		[GeneratedCode ("lemon", "1.0-melmelia17")]
		private void yy_accept ()
		{
			while (idx >= 0) yy_pop_parser_stack ();
			m_complete = true;
		}

		[GeneratedCode ("lemon", "1.0-melmelia17")]
		internal void Parse (XJEaseToken majorToken, LexVal yyminor)
		{
			MinorType _yyminorunion = new MinorType ();
			int yymajor = (int)majorToken;
			int yyact;
			bool yyendofinput, yyerrorhit = false;

			if (this.idx < 0)
			{
				if (yymajor == 0)
					return;
				idx = 0;
				errcnt = -1;
				top = stack[0];
				top.stateno = 0;
				top.major = 0;
			}
			_yyminorunion.yy0 = yyminor;
			yyendofinput = (yymajor == 0);
			_yyminorunion.SetLineNumber (yyminor);

			do
			{
				yyact = yy_find_parser_action (yymajor);
				if (yyact < StateCount)
				{
					yy_shift (yyact, yymajor, _yyminorunion);
					errcnt--;
					if (yyendofinput && idx >= 0)
						yymajor = 0;
					else
						yymajor = NoCode;
				}
				else if (yyact < ErrorAction)
				{
					yy_reduce (yyact - StateCount);
				}
				else if (yyact == ErrorAction)
				{
					if (errcnt < 0)
						yy_syntax_error (yymajor, _yyminorunion);

					if (top.major == ErrorSymbol || yyerrorhit)
					{
						yy_destructor (yymajor, _yyminorunion);
						yymajor = NoCode;
					}
					else
					{
						while (idx >= 0 && top.major != ErrorSymbol && (yyact = yy_find_parser_action (ErrorSymbol)) >= StateCount)
							yy_pop_parser_stack ();
						if (idx < 0 || yymajor == 0)
						{
							yy_destructor (yymajor, _yyminorunion);
							yy_parse_failed ();
							yymajor = NoCode;
						}
						else if (top.major != ErrorSymbol)
						{
							MinorType errMinor = new MinorType ();
							errMinor.SetError (0);
							yy_shift (yyact, ErrorSymbol, errMinor);
						}
					}
					errcnt = 3;
					yyerrorhit = true;
				}
				else
				{
					yy_accept ();
					yymajor = NoCode;
				}
			} while (yymajor != NoCode && idx >= 0);
		}

	}
}
