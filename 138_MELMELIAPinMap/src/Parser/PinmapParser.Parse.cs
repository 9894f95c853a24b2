using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;

using MELMELIA.Common;

#pragma warning disable 219
namespace MELMELIA.PinMap.Parser
{
    public partial class PinmapParser : IDisposable, IPinmapParserHost
    {
        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_parse_failed()
        {
            while (idx >= 0)
            {
                yy_pop_parser_stack();
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_syntax_error(int yymajor, MinorType yyminor)
        {
            if (yymajor == 0)
            {
                SyntaxError(CurrentLocation.LineNumber, $"Unexpected end of file");
            }
            else
            {
                SyntaxError(CurrentLocation.LineNumber, $"Unexpected '{yyminor.yy0.RawText}'");
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        private void yy_accept()
        {
            while (idx >= 0)
            {
                yy_pop_parser_stack();
            }
        }

        [GeneratedCode("lemon", "1.0-melmelia17")]
        internal void Parse(PinmapToken majorToken, LexVal yyminor)
        {
            MinorType yyminorunion = new MinorType();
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
                        while (idx >= 0 && top.major != ErrorSymbol &&
                            ((yyact = yy_find_parser_action(ErrorSymbol)) >= StateCount))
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
    }
}
