using System;
using System.CodeDom.Compiler;
using MELMELIA.Bsdl.Lexer;

namespace MELMELIA.Bsdl.Parser
{
  internal partial class BsdlCoreParser : IDisposable
  {
    [GeneratedCode("lemon", "1.0-melmelia17")]
    private void yy_parse_failed()
    {
      while (idx >= 0)
        yy_pop_parser_stack();
      Done = false;
    }

    [GeneratedCode("lemon", "1.0-melmelia17")]
    private void yy_syntax_error(int yymajor, MinorType yyminor)
    {
      this.SyntaxError("Syntax error, unexpected '" + LastToken + "'");
    }

    [GeneratedCode("lemon", "1.0-melmelia17")]
    private void yy_accept()
    {
      while (idx >= 0)
        yy_pop_parser_stack();
      Done = true;
    }

    [GeneratedCode("lemon", "1.0-melmelia17")]
    internal void Parse(
      BsdlCoreToken majorToken, // The major token number for the terminal symbol
      LexVal yyminor) // The minor token value, from the lexer
    {
      var yyminor1 = new MinorType();
      var yymajor = (int)majorToken;
      var yyendofinput = yymajor == 0;
      int yyact;
      bool yyerrorhit = false;
      if (idx < 0)
      {
        if (yymajor == 0)
          return;
        idx = 0;
        errcnt = -1;
        top = stack[0];
        top.stateno = 0;
        top.major = 0;
      }

      yyminor1.yy0 = yyminor;
      yyminor1.SetLineNumber(yyminor);

      do
      {
        if ((yyact = this.yy_find_parser_action(yymajor)) < StateCount)
        {
          this.yy_shift(yyact, yymajor, yyminor1);
          --errcnt;
          if (yyendofinput && idx >= 0)
            yymajor = 0;
          else
            yymajor = NoCode;
        }
        else if (yyact < ErrorAction)
        {
          this.yy_reduce(yyact - StateCount);
        }
        else if (yyact == ErrorAction)
        {
          if (errcnt < 0)
            this.yy_syntax_error(yymajor, yyminor1);
          if (top.major == ErrorSymbol | yyerrorhit)
          {
            this.yy_destructor(yymajor, yyminor1);
            yymajor = NoCode;
          }
          else
          {
            while (idx >= 0 && top.major != ErrorSymbol && ((yyact = this.yy_find_parser_action(ErrorSymbol)) >= StateCount))
              this.yy_pop_parser_stack();
            if (idx < 0 || yymajor == 0)
            {
              this.yy_destructor(yymajor, yyminor1);
              this.yy_parse_failed();
              yymajor = NoCode;
            }
            else if (top.major != ErrorSymbol)
            {
              MinorType minorType = new MinorType();
              minorType.SetError(0);
              this.yy_shift(yyact, ErrorSymbol, minorType);
            }
          }
          this.errcnt = 3;
          yyerrorhit = true;
        }
        else
        {
          this.yy_accept();
          yymajor = NoCode;
        }
      }
      while (yymajor != NoCode && idx >= 0);
    }
  }
}
