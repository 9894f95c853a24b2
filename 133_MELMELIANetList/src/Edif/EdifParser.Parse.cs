#pragma warning disable 1591

using System;

using MELMELIA.Common;
using System.CodeDom.Compiler;

namespace MELMELIA.NetList.Edif
{
    internal partial class EdifParser : INetListParser, IDisposable
    {
        #region Parser Support Functions
        #pragma warning disable 1591
        [GeneratedCodeAttribute("lemon", "1.0-melmelia17")]
        void yy_parse_failed() {
            while( idx >= 0 ) yy_pop_parser_stack();
            throw new ParseException();
        }

        [GeneratedCodeAttribute("lemon", "1.0-melmelia17")]
        void yy_syntax_error( int yymajor, MinorType yyminor ) {
            if( yymajor == 0 )
                throw new ParseException("Unexpected end of file.");
            else
                throw new ParseException("Unexpected '" + yyminor.yy0.Text + "'");

        }

        [GeneratedCodeAttribute("lemon", "1.0-melmelia17")]
        void yy_accept() {
            while( idx >= 0 ) yy_pop_parser_stack();
            m_done = true;
        }
        #pragma warning restore 1591

        #endregion

        [GeneratedCodeAttribute("lemon", "1.0-melmelia17")]
        internal void Parse(EdifToken majorToken, LexVal yyminor) {
        MinorType yyminorunion = new MinorType();
        int majorCode = (int)majorToken;
        int yyact;            /* The parser action. */
        bool yyendofinput;     /* True if we are at the end of input */
        bool yyerrorhit = false;   /* True if yymajor has invoked an error */

        /* (re)initialize the parser, if necessary */
        if( idx < 0 ){
            if( majorCode == 0 ) return;
            idx = 0;
            errcnt = -1;
            top = stack[0]; 
            top.stateno = 0;
            top.major = 0;
        }

        yyminorunion.yy0 = yyminor;

        yyminorunion.SetLineNumber(yyminor);

        yyendofinput = (majorCode==0);

        do{
            yyact = yy_find_parser_action(majorCode);
            if( yyact < StateCount ){
                yy_shift(yyact,majorCode,yyminorunion);
                errcnt--;

                if(yyendofinput && idx >= 0)
                    majorCode = 0;
                else
                    majorCode = NoCode;
            }else if( yyact < ErrorAction ){
                   yy_reduce( yyact-StateCount );
            }else if( yyact == ErrorAction ){
                if( errcnt < 0 ){
                    yy_syntax_error(majorCode,yyminorunion);
                }
                if( top.major == ErrorSymbol || yyerrorhit ){
                    yy_destructor(majorCode,yyminorunion);
                    majorCode = NoCode;
                }else{
                    while( idx >= 0 && top.major != ErrorSymbol &&
                            ((yyact = yy_find_parser_action(ErrorSymbol)) >= StateCount)
                ){
                        yy_pop_parser_stack();
                    }
                    if( idx < 0 || majorCode == 0 ){
                        yy_destructor(majorCode,yyminorunion);
                        yy_parse_failed();
                        majorCode = NoCode;                      
                    }else if( top.major != ErrorSymbol ){
                        MinorType error = new MinorType();
                        error.SetError(0);
                        yy_shift(yyact,ErrorSymbol,error);
                      }
                }
                errcnt = 3;
                yyerrorhit = true;
            }else{
                yy_accept();
                majorCode = NoCode;
            }
        }while( majorCode != NoCode && idx >= 0);
        }
    }
}
