using System;
using System.Diagnostics;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Compilation.Parser.DocTags;
using MELMELIA.XJEase.Language;
using MELMELIA.XJEase.Compilation.Properties;
using MELMELIA.Errors;
using System.Collections.Generic;
using System.CodeDom;
using System.Diagnostics.CodeAnalysis;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.XjeRuntime;
using MELMELIA.Common;
using MELMELIA.Plugin.Framework;
using MELMELIA.Hardware;
using MELMELIA.PinMap;

namespace MELMELIA.XJEase.Compilation {
  internal partial class XJEaseParser : IDisposable {
    [System.CodeDom.Compiler.GeneratedCode("lemon", "1.0-melmelia17")]
    private void yy_reduce(
      int yyruleno          /* Number of the rule by which to reduce */
    ){
      var yygotominor = new MinorType();
      XJEaseStackEntry[] yymsp = this.stack;
      int yysp = this.idx;
      switch( yyruleno ){
      /* Beginning here are the reduction cases.  A typical example
      ** follows:
      **   case 0:
      **  #line <lineno> <grammarfile>
      **     { ... }           // User supplied code
      **  #line <lineno> <thisfile>
      **     break;
      */
      case 3:
{
      if (yymsp[yysp - 1].minor.yy420.Variables != null)
      {
        ReduceTopLevelVariables(yymsp[yysp - 2].minor.yy272, yymsp[yysp - 1].minor.yy420.Variables);
      }
      if (yymsp[yysp - 1].minor.yy420.Functions != null)
      {
        ReduceTopLevelFunctions(yymsp[yysp - 2].minor.yy272, yymsp[yysp - 1].minor.yy420.Functions, yymsp[yysp - 3].minor.yy437);
      }
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 4:
{
    if (yymsp[yysp].minor.yy376 == null) {
      yygotominor.yy420 = new TopLevelDeclaration();
    } else {
      yygotominor.yy420 = new TopLevelDeclaration{Functions = new List<FunctionDefinition>(1){yymsp[yysp].minor.yy376}};
    }
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 5:
{
    if (yymsp[yysp].minor.yy376 == null) {
      yygotominor.yy420 = new TopLevelDeclaration();
    } else {
      yygotominor.yy420 = new TopLevelDeclaration{Functions = new List<FunctionDefinition>(1){yymsp[yysp].minor.yy376}};
    }
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 6: /* topleveldeclaration1 ::= variabledeclaration */
{
  yygotominor.yy420 = new TopLevelDeclaration{Variables = yymsp[yysp].minor.yy327};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 7: /* testlist ::= TEST expr */
{
    m_testListItem = yymsp[yysp].minor.yy328;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 8:
{
    yygotominor.yy327 = yymsp[yysp].minor.yy327;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 9: /* variabledeclaration ::= VAR */
{
    yygotominor.yy327 = new List<VariableDeclaration>();
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 10: /* variabledeclaration1 ::= data_type declaredvar_List */
{
     foreach(var v in yymsp[yysp].minor.yy327) v.Type = yymsp[yysp - 1].minor.yy371;
    yygotominor.yy327 = yymsp[yysp].minor.yy327;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 11:
{
      foreach (var v in yymsp[yysp].minor.yy327)
      {
        AddCompatVersion(ProjectClasses.XJEaseCompatVersion.Arrays, "The code uses XJEase arrays");
        v.Type = ExpressionType.Array;
        v.ArrayType = yymsp[yysp - 2].minor.yy371;
        v.Depth = yymsp[yysp - 1].minor.yy221;
      }
    yygotominor.yy327 = yymsp[yysp].minor.yy327;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 12: /* declaredvar_list ::= declaredvar */
{
      yygotominor.yy327 = new List<VariableDeclaration>(1){yymsp[yysp].minor.yy314};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 13: /* declaredvar_list ::= declaredvar_list COMMA declaredvar */
{
      yymsp[yysp - 2].minor.yy327.Add(yymsp[yysp].minor.yy314);
      yygotominor.yy327 = yymsp[yysp - 2].minor.yy327;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 14:
{
    yygotominor.yy327 = yymsp[yysp - 1].minor.yy327;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 15:
{
  var tmp = new VariableDeclaration(yymsp[yysp - 2].minor.yy0.String, yymsp[yysp - 1].minor.yy12, MakeLocation(yymsp[yysp - 2].minor.yyLineNo));
  tmp.Value = yymsp[yysp].minor.yy328;
  yygotominor.yy314 = tmp;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 16: /* visibilityopt ::= */
{
      yygotominor.yy272 = new DefinitionModifiers();
}
        break;
      case 17:
{
      yygotominor.yy272 = yymsp[yysp - 1].minor.yy272.Combine(yymsp[yysp].minor.yy272, out var error);
      
      if (error != null)
      {
        SyntaxError( CurrentLocation, $"{error.Message}" );

      }
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 18: /* visibilityopt ::= CONFIDENTIAL */
{
      yygotominor.yy272 = new DefinitionModifiers( isConfidential : true);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 19: /* visibilityopt ::= SHARED */
{
      yygotominor.yy272 = new DefinitionModifiers( visibility : Visibility.Shared );
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 20: /* visibilityopt ::= LOCAL */
{
      yygotominor.yy272 = new DefinitionModifiers( visibility : Visibility.Local );
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 21: /* visibilityopt ::= FUNCTION */
{
      yygotominor.yy272 = new DefinitionModifiers( visibility : Visibility.Function );
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 22: /* data_type ::= INTEGER */
{
    yygotominor.yy371 = ExpressionType.Integer;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 23: /* data_type ::= FILE */
{
    yygotominor.yy371 = ExpressionType.File;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 24: /* data_type ::= STRING */
{
    yygotominor.yy371 = ExpressionType.String;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 25: /* optional_array_indices ::= ARRAY_BRACES_OPEN */
{
  yygotominor.yy221 = 1;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 26: /* optional_array_indices ::= optional_array_indices ARRAY_BRACES_OPEN */
{
  yygotominor.yy221 = yymsp[yysp - 1].minor.yy221 + 1;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 28: /* optional_width ::= */
{
      yygotominor.yy12 = null;
}
        break;
      case 29: /* optional_width ::= WIDTH exprx */
{
       yygotominor.yy12 = ReduceVariableWidth(yymsp[yysp].minor.yy328, yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 30: /* optional_value ::= */
{
      yygotominor.yy328 = null;
}
        break;
      case 31: /* optional_value ::= ASSIGN exprx */
{
       yygotominor.yy328 = yymsp[yysp].minor.yy328;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 32: /* exprx ::= INTEGER */
{
      yygotominor.yy328 = yymsp[yysp].minor.yy0.ConstantInt.WrapExpression(CodeGen);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 33: /* exprx ::= TRUE */
{
      yygotominor.yy328 = true.WrapExpression(CodeGen);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 34: /* exprx ::= FALSE */
{
      yygotominor.yy328 = false.WrapExpression(CodeGen);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 35: /* exprx ::= INPUTDATA */
{
      yygotominor.yy328 = CodeGenerator.InputWriteValueReference;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 36: /* exprx ::= QUOTEDSTRING */
{
     yygotominor.yy328 = ReduceQuotedString(yymsp[yysp].minor.yy0.String);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 37: /* exprx ::= VARIABLE */
{
      yygotominor.yy328 = ReduceSymbolExpression(yymsp[yysp].minor.yy0.String, 0, false);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 38: /* exprx ::= PARENTHOPEN exprx PARENTHCLOSE */
{
      yygotominor.yy328 = yymsp[yysp - 1].minor.yy328;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 39:
{
      yygotominor.yy328 = CreateInitialisedArrayExpression(new List<CodeExpression>{new CodePrimitiveExpression(null)});
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 40: /* exprx ::= ARRAY_OPEN exprList ARRAY_CLOSE */
{
      yygotominor.yy328 = CreateInitialisedArrayExpression(yymsp[yysp - 1].minor.yy406);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 41: /* exprx ::= ARRAY_OPEN exprList ARRAY_SEP ARRAY_CLOSE */
{
      yygotominor.yy328 = CreateInitialisedArrayExpression(yymsp[yysp - 2].minor.yy406);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 42: /* exprList ::= exprList ARRAY_SEP exprx */
{
      yymsp[yysp - 2].minor.yy406.Add(yymsp[yysp].minor.yy328);
      yygotominor.yy406 = yymsp[yysp - 2].minor.yy406;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 43: /* exprList ::= exprx */
{
      yygotominor.yy406 = new List<CodeExpression>{yymsp[yysp].minor.yy328};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 44: /* exprx ::= exprx array_range */
{
      yygotominor.yy328 = ReduceArrayRangeSelection(yymsp[yysp - 1].minor.yy328, yymsp[yysp].minor.yy349, false);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 45: /* exprx ::= WIDTH_OF PARENTHOPEN expr PARENTHCLOSE */
{
      yygotominor.yy328 = ReduceWidthOfExpression(yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 46: /* exprx ::= NOT exprx */
{
      yygotominor.yy328 = ReduceLogicalNotExpression(yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 47: /* exprx ::= TILDE exprx */
{
      yygotominor.yy328 = ReduceBitwiseNotExpression(yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 48: /* exprx ::= exprx MULT exprx */
{
      yygotominor.yy328 = ReduceMultiplyExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 49: /* exprx ::= exprx DIV exprx */
{
      yygotominor.yy328 = ReduceDivideExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 50: /* exprx ::= exprx MOD exprx */
{
      yygotominor.yy328 = ReduceModulusExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 51: /* exprx ::= exprx PLUS exprx */
{
      yygotominor.yy328 = ReduceAddExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 52: /* exprx ::= exprx MINUS exprx */
{
      yygotominor.yy328 = ReduceSubtractExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 53: /* exprx ::= exprx CONCAT exprx */
{
      yygotominor.yy328 = ReduceConcatExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 54: /* exprx ::= exprx SHIFT_RIGHT exprx */
{
      yygotominor.yy328 = ReduceShiftRightExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 55: /* exprx ::= exprx SHIFT_LEFT exprx */
{
      yygotominor.yy328 = ReduceShiftLeftExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 56: /* exprx ::= exprx GT exprx */
{
      yygotominor.yy328 = ReduceGreaterThanExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 57: /* exprx ::= exprx LT exprx */
{
      yygotominor.yy328 = ReduceLessThanExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 58: /* exprx ::= exprx GTE exprx */
{
      yygotominor.yy328 = ReduceGreaterThanOrEqualExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 59: /* exprx ::= exprx LTE exprx */
{
      yygotominor.yy328 = ReduceLessThanOrEqualExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 60: /* exprx ::= exprx EQUAL exprx */
{
      yygotominor.yy328 = ReduceEqualExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 61: /* exprx ::= exprx NOT_EQUAL exprx */
{
      yygotominor.yy328 = ReduceNotEqualExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 62: /* exprx ::= exprx AMPERSAND exprx */
{
      yygotominor.yy328 = ReduceBitwiseAndExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 63: /* exprx ::= exprx XOR exprx */
{
      yygotominor.yy328 = ReduceBitwiseXorExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 64: /* exprx ::= exprx BITWISE exprx */
{
      yygotominor.yy328 = ReduceBitwiseOrExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 65: /* exprx ::= exprx AND exprx */
{
      yygotominor.yy328 = ReduceLogicalAndExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 66: /* exprx ::= exprx SCAND exprx */
{
      yygotominor.yy328 = ReduceShortCircuitLogicalAndExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 67: /* exprx ::= exprx OR exprx */
{
      yygotominor.yy328 = ReduceLogicalOrExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 68: /* exprx ::= exprx SCOR exprx */
{
      yygotominor.yy328 = ReduceShortCircuitLogicalOrExpression(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 69: /* exprx ::= VARIABLE PARENTHOPEN exprList PARENTHCLOSE */
{
      yygotominor.yy328 = ReduceFunctionExpression(yymsp[yysp - 3].minor.yy0.String, yymsp[yysp - 1].minor.yy406, yymsp[yysp - 3].minor.yyLineNo, FunctionCallType.Expression);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 70:
{
      yygotominor.yy328 = ReducePinFrequencyPio(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy0.String, null);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 71:
{
      yygotominor.yy328 = ReducePinFrequencyJtag(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy37, null);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 72: /* exprx ::= FREQUENCY PARENTHOPEN PIN PARENTHCLOSE */
{
      yygotominor.yy328 = ReducePinFrequency(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy328, null);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 73:
{
      yygotominor.yy328 = ReducePinFrequencyPio(yymsp[yysp - 3].minor.yyLineNo, yymsp[yysp - 3].minor.yy0.String, yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 7].minor.yyLineNo;
}
        break;
      case 74: /* exprx ::= JTAG_FREQ PARENTHOPEN exprx_pinusage COMMA exprx PARENTHCLOSE */
{
      yygotominor.yy328 = ReducePinFrequencyJtag(yymsp[yysp - 3].minor.yyLineNo, yymsp[yysp - 3].minor.yy37, yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 75: /* exprx ::= FREQUENCY PARENTHOPEN PIN COMMA exprx PARENTHCLOSE */
{
      yygotominor.yy328 = ReducePinFrequency(yymsp[yysp - 3].minor.yyLineNo, yymsp[yysp - 3].minor.yy328, yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 76:
{
      yygotominor.yy328 = ReducePinVoltagePio(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy0.String);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 77: /* exprx ::= JTAG_VOLTAGE PARENTHOPEN exprx_pinusage PARENTHCLOSE */
{
      yygotominor.yy328 = ReducePinVoltageJtag(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy37);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 78: /* exprx ::= VOLTAGE PARENTHOPEN PIN PARENTHCLOSE */
{
      yygotominor.yy328 = ReducePinVoltage(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 79:
{
      yygotominor.yy44 = null;
}
        break;
      case 80:
{
      yygotominor.yy44 = yymsp[yysp - 1].minor.yy157;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 81: /* array_range_list ::= */
{
      yygotominor.yy451 = null;
}
        break;
      case 82:
{
      if (yymsp[yysp - 1].minor.yy451 == null)
      {
        yymsp[yysp - 1].minor.yy451 = new List<BitRangeExpression>(1){yymsp[yysp].minor.yy157};
      }
      else
      {
        yymsp[yysp - 1].minor.yy451.Add(yymsp[yysp].minor.yy157);
      }
      yygotominor.yy451 = yymsp[yysp - 1].minor.yy451;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 83: /* bit_range ::= SQUARE_OPEN bit_range1 SQUARE_CLOSE */
{
      yygotominor.yy157 = yymsp[yysp - 1].minor.yy157;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 84:
{
      yygotominor.yy349 = new ArrayRange(yymsp[yysp].minor.yy451);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 85:
{
      yymsp[yysp - 1].minor.yy349.Add(yymsp[yysp].minor.yy451);
      yygotominor.yy349 = yymsp[yysp - 1].minor.yy349;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 86: /* array_range_list ::= SQUARE_OPEN bit_range_list SQUARE_CLOSE */
{
      yygotominor.yy451 = yymsp[yysp - 1].minor.yy451;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 87: /* bit_range_list ::= bit_range1 */
{
      yygotominor.yy451 = new List<BitRangeExpression>(1){yymsp[yysp].minor.yy157};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 88: /* bit_range_list ::= bit_range_list SQ_SEP bit_range1 */
{
      yymsp[yysp - 2].minor.yy451.Add(yymsp[yysp].minor.yy157);
      yygotominor.yy451 = yymsp[yysp - 2].minor.yy451;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 89: /* bit_range1 ::= exprx */
{
      if (yymsp[yysp].minor.yy328.GetXJEaseType() == ExpressionType.Integer)
      {
        yygotominor.yy157 = new BitRangeExpression(yymsp[yysp].minor.yy328);
      }
      else
      {
        SyntaxError($"Range must be an integer.");
        yygotominor.yy157 = new BitRangeExpression(CodeGen.DummyRight(ExpressionType.Integer));
      }
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 90:
{
      if (yymsp[yysp].minor.yy328.GetXJEaseType() == ExpressionType.Integer
          && yymsp[yysp - 3].minor.yy328.GetXJEaseType() == ExpressionType.Integer)
      {
        yygotominor.yy157 = new BitRangeExpression(yymsp[yysp].minor.yy328, yymsp[yysp - 3].minor.yy328);
      }
      else
      {
        SyntaxError($"Range must be an integer.");
        yygotominor.yy157 = new BitRangeExpression(CodeGen.DummyRight(ExpressionType.Integer));
      }
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 91:
{
      yygotominor.yy313 = false;
}
        break;
      case 92:
{
      yygotominor.yy313 = true;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 93:
{
      if (yymsp[yysp].minor.yy178 == null)
      {
        yygotominor.yy437 = XJEaseFunctionDocTagCollection.Null;
      }
      else
      {
        yygotominor.yy437 = ReduceXJEaseFunctionDoc(yymsp[yysp].minor.yy178);
      }
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 94: /* XJEaseFunctionDocTags ::= */
{
      yygotominor.yy178 = null;
}
        break;
      case 95: /* XJEaseFunctionDocTags ::= XJEaseFunctionDocTags NEWDOCCOMMENT */
{
      if (yymsp[yysp - 1].minor.yy178 == null)
      {
        yygotominor.yy178 = new List< string >{yymsp[yysp].minor.yy0.String};
      }
      else
      {
        yymsp[yysp - 1].minor.yy178.Add( yymsp[yysp].minor.yy0.String );
        yygotominor.yy178 = yymsp[yysp - 1].minor.yy178;
      }
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 96:
{
      yygotominor.yy376 = ReduceFunctionDeclaration(yymsp[yysp - 6].minor.yy0.String, yymsp[yysp - 6].minor.yyLineNo, yymsp[yysp - 4].minor.yy339, yymsp[yysp - 1].minor.yy339);
  yygotominor.yyLineNo = yymsp[yysp - 7].minor.yyLineNo;
}
        break;
      case 97:
{
     yygotominor.yy376 = null;
   yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 98:
{
      yygotominor.yy339 = new List<VariableSymbol>(0);
}
        break;
      case 99:
{
      yygotominor.yy339 = yymsp[yysp].minor.yy339;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 100:
{
      yygotominor.yy339 = new List< VariableSymbol >{yymsp[yysp].minor.yy61};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 101:
{
      yymsp[yysp - 2].minor.yy339.Add(yymsp[yysp].minor.yy61);
      yygotominor.yy339 = yymsp[yysp - 2].minor.yy339;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 102:
{
   yygotominor.yy61 = ReduceParameterDeclaration(yymsp[yysp - 1].minor.yy164 ?? "dummy", yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp - 2].minor.yy371, 0, yymsp[yysp].minor.yy12);
 yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo; }
        break;
      case 103:
{
   yygotominor.yy61 = ReduceParameterDeclaration(yymsp[yysp - 1].minor.yy164 ?? "dummy", yymsp[yysp - 3].minor.yyLineNo, yymsp[yysp - 3].minor.yy371, yymsp[yysp - 2].minor.yy221, yymsp[yysp].minor.yy12);
 yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo; }
        break;
      case 104: /* modifiableopt ::= */
{
      yygotominor.yy164 = null;
}
        break;
      case 105: /* modifiableopt ::= MODIFIABLE */
{
       yygotominor.yy164 = yymsp[yysp].minor.yy0.String;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 106:
{
     yygotominor.yy376 = null;
   m_symbols.CloseScope(yymsp[yysp].minor.yyLineNo);
 yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 107:
{
  // Add the statement block to the function definition.
      yymsp[yysp - 1].minor.yy387.Add(yymsp[yysp].minor.yy245);
      yymsp[yysp - 3].minor.yy376.Statements = yymsp[yysp - 1].minor.yy387;
      yygotominor.yy376 = yymsp[yysp - 3].minor.yy376;
      m_symbols.CloseScope(yymsp[yysp].minor.yyLineNo);
      m_currentFunction = null;
      m_lexer.EndFunctionSection();
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 108:
{
      yygotominor.yy376 = yymsp[yysp].minor.yy376;
      m_currentFunction = null;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 109:
{
      yygotominor.yy376 = ReduceApiFunctionDefinition(yymsp[yysp - 15].minor.yy164, yymsp[yysp - 15].minor.yyLineNo, yymsp[yysp - 13].minor.yy339, yymsp[yysp - 10].minor.yy339, yymsp[yysp - 6].minor.yy328, yymsp[yysp - 2].minor.yy328);
      m_symbols.CloseScope(yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 17].minor.yyLineNo;
}
        break;
      case 110:
{
       yygotominor.yy376 = null;
     m_symbols.CloseScope(yymsp[yysp].minor.yyLineNo);
   yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 111:
{
      m_lexer.StartFunctionSection();
      yygotominor.yy376 = m_currentFunction = ReduceFunctionDefinition(yymsp[yysp - 5].minor.yy164, yymsp[yysp - 5].minor.yyLineNo, yymsp[yysp - 3].minor.yy339, yymsp[yysp].minor.yy339);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 112:
{
     m_symbols.OpenScope(MakeLocation(yymsp[yysp].minor.yyLineNo), Visibility.Function, m_mode.ToScopeType());
     yygotominor.yy164 = yymsp[yysp].minor.yy0.String;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 113:
      case 115: /* localsopt ::= */
{
      yygotominor.yy339 = new List<VariableSymbol>();
}
        break;
      case 114:
      case 116: /* localsopt ::= localvars */
{
      yygotominor.yy339 = yymsp[yysp].minor.yy339;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 117: /* parameterlist ::= parameterdeclaration */
{
      yygotominor.yy339 = new List< VariableSymbol >{yymsp[yysp].minor.yy61};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 118:
{
      yymsp[yysp - 2].minor.yy339.Add(yymsp[yysp].minor.yy61);
      yygotominor.yy339 = yymsp[yysp - 2].minor.yy339;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 119:
{
    yygotominor.yy61 = ReduceParameterDeclaration(yymsp[yysp - 1].minor.yy0.String, yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 2].minor.yy371, 0, yymsp[yysp].minor.yy12);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 120:
{
    yygotominor.yy61 = ReduceParameterDeclaration(yymsp[yysp - 1].minor.yy0.String, yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 3].minor.yy371, yymsp[yysp - 2].minor.yy221, yymsp[yysp].minor.yy12);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 121:
{
    yygotominor.yy387 = yymsp[yysp].minor.yy387;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 122:
{
      yygotominor.yy387 = new List< CodeStatement >(yymsp[yysp - 1].minor.yy387);
      yygotominor.yy387.AddRange( yymsp[yysp].minor.yy387 );
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 123:
{
      yygotominor.yy387 = new List< CodeStatement >(yymsp[yysp].minor.yy387);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 124:
{
      yymsp[yysp - 1].minor.yy387.AddRange( yymsp[yysp].minor.yy387 );
      yygotominor.yy387 = yymsp[yysp - 1].minor.yy387;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 125:
{
      yygotominor.yy387 = ReduceLocalVariableDeclaration(yymsp[yysp - 1].minor.yy327, yymsp[yysp - 2].minor.yy313);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 126:
{
      yygotominor.yy387 = new List<CodeStatement>(0);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 127: /* localsAttemptedModification ::= */
{
      yygotominor.yy313 = false;
}
        break;
      case 128: /* localsAttemptedModification ::= CONST */
{
      yygotominor.yy313 = true;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 129: /* statementsopt ::= */
{
      yygotominor.yy387 = new List< CodeStatement >();
}
        break;
      case 130:
{
     yygotominor.yy387 = yymsp[yysp - 1].minor.yy387;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 131:
{
      yygotominor.yy387 = ReduceStatements(yymsp[yysp - 2].minor.yy387, yymsp[yysp - 1].minor.yy8, yymsp[yysp - 1].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 132:
{
       yygotominor.yy387 = yymsp[yysp - 2].minor.yy387;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 133: /* statement ::= assignmentstatement */
      case 134: /* statement ::= returnstatement */
      case 135: /* statement ::= exitstatement */
      case 136: /* statement ::= ifstatement */
      case 137: /* statement ::= switchstatement */
      case 138: /* statement ::= dowhilestatement */
      case 139: /* statement ::= forstatement */
      case 140: /* statement ::= funcstatement */
      case 141: /* statement ::= safestatement */
      case 143:
      case 144:
      case 147:
      case 148:
      case 149:
      case 150:
      case 151:
      case 152:
      case 153:
      case 154:
      case 155:
      case 242:
      case 243:
      case 289:
      case 291:
      case 292:
{
      yygotominor.yy8 = yymsp[yysp].minor.yy8;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 142: /* statement ::= endstatement */
      case 145:
      case 146:
      case 244:
      case 245:
      case 246:
      case 247:
      case 248:
      case 249:
      case 290:
        {
  yygotominor.yy8 = (XJEaseStatement)yymsp[yysp].minor.yy245;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 156:
{
      yygotominor.yy245 = ReduceEndStatement(yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 157:
{
      var assignment = ReduceAssignment(yymsp[yysp - 3].minor.yy0.String, yymsp[yysp - 2].minor.yy451, yymsp[yysp].minor.yy328);
      yygotominor.yy8 = CreateAssignment(assignment);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 158:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceReturnStatement();
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 159:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceExitStatement(yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 160:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceExitStatement(null);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 161:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceExitStatement(null);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 162:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceIfStatement(yymsp[yysp - 5].minor.yy328, yymsp[yysp - 3].minor.yy387, yymsp[yysp - 2].minor.yy415, yymsp[yysp - 1].minor.yy163, yymsp[yysp].minor.yy245);
  yygotominor.yyLineNo = yymsp[yysp - 6].minor.yyLineNo;
}
        break;
      case 163:
{
      yygotominor.yy163 = default(ElseClause);
}
        break;
      case 164:
{
      yygotominor.yy163 = new ElseClause(yymsp[yysp].minor.yy387, yymsp[yysp - 1].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 165:
{
      yygotominor.yy415 = null;
}
        break;
      case 166:
{
      if (yymsp[yysp - 1].minor.yy415 == null)
      {
        yygotominor.yy415 = new List<ElsifClause>{yymsp[yysp].minor.yy161};
      }
      else
      {
        yymsp[yysp - 1].minor.yy415.Add(yymsp[yysp].minor.yy161);
        yygotominor.yy415 = yymsp[yysp - 1].minor.yy415;
      }
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 167:
{
      yygotominor.yy161 = new ElsifClause(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy387, yymsp[yysp - 2].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 168:
{
      yygotominor.yy8 = ReduceSwitchStatement(yymsp[yysp - 2].minor.yy328, yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp].minor.yyLineNo, yymsp[yysp - 1].minor.yy464, yymsp[yysp].minor.yy245);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 169:
{
      ClearControlFlowConstruct(ControlFlowType.Switch);
      yygotominor.yy8 = XJEaseStatement.Empty;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 170:
{
      PushControlFlowConstruct(new ControlFlowConstruct(ControlFlowType.Switch));
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 171:
{
      yygotominor.yy464 = new List<SwitchCaseClause>();
}
        break;
      case 172:
{
      yymsp[yysp - 1].minor.yy464.Add(yymsp[yysp].minor.yy84);
      yygotominor.yy464 = yymsp[yysp - 1].minor.yy464;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 173:
{
      yymsp[yysp - 2].minor.yy387.Add(yymsp[yysp - 1].minor.yy245);
      yygotominor.yy84 = new SwitchCaseClause(yymsp[yysp - 3].minor.yy214, MakeLocation(yymsp[yysp - 3].minor.yyLineNo), yymsp[yysp - 2].minor.yy387);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 174:
{
      yymsp[yysp - 2].minor.yy387.Add(yymsp[yysp - 1].minor.yy245);
      yygotominor.yy84 = SwitchCaseClause.CreateDefault(MakeLocation(yymsp[yysp - 3].minor.yyLineNo), yymsp[yysp - 2].minor.yy387);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 175:
{
      yygotominor.yy214 = yymsp[yysp].minor.yy214;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 176:
{
      yygotominor.yy214 = yymsp[yysp - 1].minor.yy214;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 177:
{
      yygotominor.yy214 = new List<SwitchCaseValue>(1){yymsp[yysp].minor.yy232};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 178:
{
      yymsp[yysp - 2].minor.yy214.Add(yymsp[yysp].minor.yy232);
      yygotominor.yy214 = yymsp[yysp - 2].minor.yy214;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 179:
{
      yygotominor.yy232 = new SwitchCaseValue(yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 180:
{
      yygotominor.yy232 = new SwitchCaseValue(yymsp[yysp - 3].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 181:
{
      ClearControlFlowConstruct(ControlFlowType.DoWhile);
      yygotominor.yy8 = XJEaseStatement.Empty;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 182:
      case 183:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceDoWhileStatement(yymsp[yysp - 2].minor.yy328, yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp - 3].minor.yy387, yymsp[yysp - 1].minor.yy387);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 184:
{
      PushControlFlowConstruct(new ControlFlowConstruct(ControlFlowType.DoWhile));
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 185:
{
      yygotominor.yy328 = ReduceLogicalNotExpression(yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 186:
      case 188:
{
      yygotominor.yy328 = yymsp[yysp - 1].minor.yy328;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 187:
{
      yygotominor.yy328 = yymsp[yysp].minor.yy328;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 189:
{
      if (yymsp[yysp].minor.yy328.GetXJEaseType() == ExpressionType.Integer)
      {
        yygotominor.yy328 = yymsp[yysp].minor.yy328;
      }
      else
      {
        SyntaxError($"{yymsp[yysp].minor.yy328.GetXJEaseType().GetOutputFormat()} type does not form a logical expression.");
        yygotominor.yy328 = CodeGen.DummyRight(ExpressionType.Integer);
      }
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 190:
{
      ClearControlFlowConstruct(ControlFlowType.For);
      yygotominor.yy8 = XJEaseStatement.Empty;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 191:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceForToStatement(yymsp[yysp - 4].minor.yy102, yymsp[yysp - 2].minor.yy328, yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp - 1].minor.yy387);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 192:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceForForStatement(yymsp[yysp - 4].minor.yy102, yymsp[yysp - 2].minor.yy328, yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp - 1].minor.yy387);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 193:
{
      PushControlFlowConstruct(new ControlFlowConstruct(ControlFlowType.For));
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 194:
{
      yygotominor.yy102 = ReduceAssignment(yymsp[yysp - 3].minor.yy0.String, yymsp[yysp - 2].minor.yy451, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 195:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceBreakStatement(yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 196:
{
      yygotominor.yy245 = ReduceFlushStatement(yymsp[yysp - 1].minor.yyLineNo);
      if (yymsp[yysp].minor.yy313)
      {
        AddCompatVersion(MELMELIA.ProjectClasses.XJEaseCompatVersion.ImprovedFreqFunctions, "The code uses FLUSH with brackets");
      }
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 197:
{
      yygotominor.yy8 = ReduceHoldoffStatement(yymsp[yysp - 1].minor.yy387);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 198:
{
      HoldoffStart();
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 199:
      case 200:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceSetStatement(yymsp[yysp].minor.yy480);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 201:
{
      yygotominor.yy480 = new SetStatementInfo(yymsp[yysp].minor.yy325, yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 202:
{
      yygotominor.yy480 = new SetStatementInfo(yymsp[yysp].minor.yy424, yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 203:
{
      yygotominor.yy480 = yymsp[yysp - 2].minor.yy480.Add(yymsp[yysp].minor.yy325);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 204:
      case 214:
{
      yygotominor.yy480 = yymsp[yysp - 2].minor.yy480.Add(yymsp[yysp].minor.yy424);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 205:
      case 215:
{
      yygotominor.yy480 = yymsp[yysp - 2].minor.yy480;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 206:
{
      yygotominor.yy325 = ReduceBusSetAssignment(yymsp[yysp - 3].minor.yy0.String, yymsp[yysp - 2].minor.yy44, yymsp[yysp].minor.yy328, yymsp[yysp - 3].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 207:
{
      yygotominor.yy325 = ReduceBusSetAssignmentInOut(yymsp[yysp - 4].minor.yy0.String, yymsp[yysp - 3].minor.yy44, yymsp[yysp - 1].minor.yy0.String, yymsp[yysp].minor.yy44, yymsp[yysp - 4].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 208:
{
      yygotominor.yy424 = ReducePioSetAssignmentWrite(yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp - 2].minor.yy0.String, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 209:
{
      yygotominor.yy424 = ReducePioSetAssignmentRead(yymsp[yysp - 5].minor.yyLineNo, yymsp[yysp - 5].minor.yy0.String, yymsp[yysp - 4].minor.yy44, yymsp[yysp].minor.yy0.String, true);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 210:
{
      AddCompatVersion(MELMELIA.ProjectClasses.XJEaseCompatVersion.PioSetInOut, "The :=* operator has been used with a PIO pin");
      yygotominor.yy424 = ReducePioSetAssignmentRead(yymsp[yysp - 5].minor.yyLineNo, yymsp[yysp - 5].minor.yy0.String, yymsp[yysp - 4].minor.yy44, yymsp[yysp].minor.yy0.String, false);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 211:
{
      yygotominor.yy480 = new SetStatementInfo(yymsp[yysp].minor.yy200, yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 212:
      case 213:
{
      yygotominor.yy480 = yymsp[yysp - 2].minor.yy480.Add(yymsp[yysp].minor.yy200);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 216:
{
      yygotominor.yy200 = ReduceTapSetAssignmentWrite(yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp - 2].minor.yy37, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 217:
{
      yygotominor.yy200 = ReduceTapSetAssignmentRead(yymsp[yysp].minor.yyLineNo, yymsp[yysp - 3].minor.yy0.String, yymsp[yysp - 2].minor.yy44, yymsp[yysp].minor.yy37, true);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 218:
{
      AddCompatVersion(MELMELIA.ProjectClasses.XJEaseCompatVersion.PioSetInOut, "The :=* operator has been used with a PIO pin");
      yygotominor.yy200 = ReduceTapSetAssignmentRead(yymsp[yysp].minor.yyLineNo, yymsp[yysp - 3].minor.yy0.String, yymsp[yysp - 2].minor.yy44, yymsp[yysp].minor.yy37, false);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 219:
{
      yygotominor.yy37 = (PinUsage)14;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 220:
{
      yygotominor.yy37 = (PinUsage)15;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 221:
{
      yygotominor.yy37 = (PinUsage)16;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 222:
{
      yygotominor.yy37 = (PinUsage)17;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 223:
{
      yygotominor.yy37 = (PinUsage)18;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 224:
{
      yygotominor.yy37 = (PinUsage)19;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 225:
{
      yygotominor.yy37 = (PinUsage)20;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 226:
{
      yygotominor.yy37 = (PinUsage)21;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 227:
{
      yygotominor.yy37 = (PinUsage)10;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 228:
{
      yygotominor.yy37 = (PinUsage)11;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 229:
{
      yygotominor.yy37 = (PinUsage)12;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 230:
{
      yygotominor.yy37 = (PinUsage)13;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 231:
{
      yygotominor.yy37 = (PinUsage)6;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 232:
{
      yygotominor.yy37 = (PinUsage)7;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 233:
{
      yygotominor.yy37 = (PinUsage)8;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 234:
{
      yygotominor.yy37 = (PinUsage)9;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 235:
{
      yygotominor.yy37 = (PinUsage)28;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 236:
{
      yygotominor.yy245 = ReduceSafeStatement(yymsp[yysp - 1].minor.yyLineNo);
      if (yymsp[yysp].minor.yy313)
      {
        AddCompatVersion(MELMELIA.ProjectClasses.XJEaseCompatVersion.ImprovedFreqFunctions, "The code uses SAFE with brackets");
      }
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 237:
{
      yygotominor.yy245 = ReduceExternalSafeStatement(yymsp[yysp - 1].minor.yyLineNo);
      if (yymsp[yysp].minor.yy313)
      {
        AddCompatVersion(MELMELIA.ProjectClasses.XJEaseCompatVersion.ImprovedFreqFunctions, "The code uses EXTERNAL_SAFE with brackets");
      }
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 238:
{
      yygotominor.yy8 = ReduceSwdBlock(yymsp[yysp - 1].minor.yy387);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 239:
{
      SwdBlockStart(yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 240:
{
      yygotominor.yy8 = ReduceJtagBlock(yymsp[yysp - 1].minor.yy387, yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 241:
{
      JtagBlockStart(yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 250:
{
      yygotominor.yy352 = new RawJtagAssignment(yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 251:
{
      yygotominor.yy352 = new RawJtagAssignment(yymsp[yysp].minor.yy44);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 252:
      case 259:
{
      CheckInRawJtag(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy0.RawText);
      yygotominor.yy8 = (XJEaseStatement)yymsp[yysp].minor.yy387;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 253:
      case 260:
{
      yygotominor.yy387 = CodeGen.AppendToStatementList(new List<CodeStatement>(), yymsp[yysp].minor.yy8, MakeLocation(yymsp[yysp].minor.yyLineNo));
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 254:
      case 261:
{
      yygotominor.yy387 = CodeGen.AppendToStatementList(yymsp[yysp - 2].minor.yy387, yymsp[yysp].minor.yy8, MakeLocation(yymsp[yysp].minor.yyLineNo));
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 255:
{
      yygotominor.yy8 = ReduceRawJtagChainStore(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328, true, null, null);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 256:
{
      yygotominor.yy8 = ReduceRawJtagChainStore(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328, true, yymsp[yysp - 3].minor.yy157, null);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 257:
{
      yygotominor.yy8 = ReduceRawJtagChainStore(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328, true, null, yymsp[yysp - 2].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 258:
{
      yygotominor.yy8 = ReduceRawJtagDrDeviceAccess(yymsp[yysp - 3].minor.yyLineNo, yymsp[yysp - 3].minor.yy328, yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy352, true);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 262:
{
      yygotominor.yy8 = ReduceRawJtagChainStore(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328, false, null, null);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 263:
{
      yygotominor.yy8 = ReduceRawJtagChainStore(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328, false, yymsp[yysp - 3].minor.yy157, null);
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 264:
{
      yygotominor.yy8 = ReduceRawJtagChainStore(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328, false, null, yymsp[yysp - 2].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 265:
{
      yygotominor.yy8 = ReduceRawJtagIrDeviceAccess(yymsp[yysp - 3].minor.yyLineNo, yymsp[yysp - 3].minor.yy328, yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy352, false);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 266:
      case 270:
{
      yygotominor.yy328 = null;
}
        break;
      case 267:
{
      yygotominor.yy328 = yymsp[yysp].minor.yy328;
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 268:
{
      yygotominor.yy245 = ReduceRawJtagScan(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp].minor.yy328, true);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 269:
{
      yygotominor.yy245 = ReduceRawJtagScan(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp].minor.yy328, false);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 271:
{
      yygotominor.yy328 = yymsp[yysp].minor.yy328;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 272:
{
      yygotominor.yy245 = ReduceJtagStateStatement(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 273:
{
      yygotominor.yy245 = ReduceInJtagStateStatement(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 274:
{
      yygotominor.yy245 = ReduceJtagWaitStatement(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 275:
{
      yygotominor.yy245 = ReduceSetFreqStatement(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 276:
{
      yygotominor.yy245 = ReduceSetFreqStatement(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 277:
{
      yygotominor.yy245 = ReduceSetFreqStatement(yymsp[yysp - 3].minor.yyLineNo, yymsp[yysp - 3].minor.yy328);
      AddCompatVersion(MELMELIA.ProjectClasses.XJEaseCompatVersion.ImprovedFreqFunctions, "The code uses SETFREQ with brackets around its argument");
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 278:
{
      yygotominor.yy328 = ReduceSafeExpression(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 279:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceSetDefault(yymsp[yysp].minor.yy452);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 280:
{
      yygotominor.yy452 = new SetDefaultStatementInfo(yymsp[yysp].minor.yy462, yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 281:
{
      yygotominor.yy452 = yymsp[yysp - 2].minor.yy452.AddDefaultSet(yymsp[yysp].minor.yy462);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 282:
{
      yygotominor.yy452 = yymsp[yysp - 2].minor.yy452;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 283:
{
      yygotominor.yy462 = ReduceDefaultAssign(yymsp[yysp - 2].minor.yy328, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 284:
{
      yygotominor.yy462 = ReduceDefaultAssignNone(yymsp[yysp - 2].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 285:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceResetDefault(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy406);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 286:
      case 308:
      case 312:
{
      yygotominor.yy406 = new List<CodeExpression>{yymsp[yysp].minor.yy328};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 287:
      case 296:
      case 309:
      case 313:
{
      yymsp[yysp - 2].minor.yy406.Add(yymsp[yysp].minor.yy328);
      yygotominor.yy406 = yymsp[yysp - 2].minor.yy406;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 288:
{
      yygotominor.yy406 = yymsp[yysp - 2].minor.yy406;
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 293:
{
      yygotominor.yy8 = (XJEaseStatement)ReducePrintFunction(yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp - 2].minor.yy406, null);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 294:
{
      yygotominor.yy8 = (XJEaseStatement)ReducePrintFunction(yymsp[yysp - 4].minor.yyLineNo, yymsp[yysp - 2].minor.yy406, yymsp[yysp - 4].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 6].minor.yyLineNo;
}
        break;
      case 295:
{
      yygotominor.yy406 = new List<CodeExpression>(1){yymsp[yysp].minor.yy328};
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 297:
{
      yygotominor.yy245 = ReduceSetOscOutputFrequencyStatement(yymsp[yysp].minor.yyLineNo, yymsp[yysp].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 298:
{
      yygotominor.yy245 = ReduceSetOscOutputFrequencyStatement(yymsp[yysp - 1].minor.yyLineNo, yymsp[yysp - 1].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 3].minor.yyLineNo;
}
        break;
      case 299:
{
      yygotominor.yy245 = ReduceSetOscOutputFrequencyStatement(yymsp[yysp - 3].minor.yyLineNo, yymsp[yysp - 3].minor.yy328);
      AddCompatVersion(MELMELIA.ProjectClasses.XJEaseCompatVersion.ImprovedFreqFunctions, "The code uses SET_OSC_OUTPUT_FREQ with brackets around its argument");
  yygotominor.yyLineNo = yymsp[yysp - 5].minor.yyLineNo;
}
        break;
      case 300:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceTestDetailsFunction(yymsp[yysp - 2].minor.yyLineNo, yymsp[yysp - 2].minor.yy406, null);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 301:
{
      yygotominor.yy8 = (XJEaseStatement)ReduceTestDetailsFunction(yymsp[yysp - 4].minor.yyLineNo, yymsp[yysp - 2].minor.yy406, yymsp[yysp - 4].minor.yy328);
  yygotominor.yyLineNo = yymsp[yysp - 6].minor.yyLineNo;
}
        break;
      case 302:
{
      FunctionCallType type = yymsp[yysp].minor.yy406 == null ? FunctionCallType.Bool : FunctionCallType.Void;
      yygotominor.yy8 = (XJEaseStatement)ReduceFunctionCall(yymsp[yysp - 4].minor.yy0.String, yymsp[yysp - 2].minor.yy406, yymsp[yysp].minor.yy406, yymsp[yysp - 4].minor.yyLineNo, type);
  yygotominor.yyLineNo = yymsp[yysp - 4].minor.yyLineNo;
}
        break;
      case 303:
      case 306:
      case 310:
{
      yygotominor.yy406 = null;
}
        break;
      case 304:
{
      yygotominor.yy406 = yymsp[yysp - 1].minor.yy406 ?? new List<CodeExpression>();
  yygotominor.yyLineNo = yymsp[yysp - 2].minor.yyLineNo;
}
        break;
      case 305:
{
 if(yymsp[yysp].minor.yy406 == null) AddCompatVersion(MELMELIA.ProjectClasses.XJEaseCompatVersion.v3_13, "The code uses a CALL statement without the third set of brackets");
      yygotominor.yy8 = (XJEaseStatement)ReduceCallStatement(yymsp[yysp - 7].minor.yy328, yymsp[yysp - 5].minor.yy0.String, yymsp[yysp - 2].minor.yy406, yymsp[yysp].minor.yy406, yymsp[yysp - 7].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp - 9].minor.yyLineNo;
}
        break;
      case 307:
      case 311:
{
      yygotominor.yy406 = yymsp[yysp].minor.yy406;
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 314:
{
      yygotominor.yy328 = ReduceFunctionCallReturnArg(yymsp[yysp].minor.yy0.String);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 315:
{
      yygotominor.yy328 = ReduceRefArrayRangeSelection(yymsp[yysp - 1].minor.yy0.String, yymsp[yysp].minor.yy349);
  yygotominor.yyLineNo = yymsp[yysp - 1].minor.yyLineNo;
}
        break;
      case 316:
{
      yygotominor.yy8 = ReduceBareBuiltinFunctionStatement(yymsp[yysp].minor.yy0.String, yymsp[yysp].minor.yyLineNo);
  yygotominor.yyLineNo = yymsp[yysp].minor.yyLineNo;
}
        break;
      case 0:
      case 1:
      case 2:
        break;
    }
    int yygoto = yyRuleInfo[yyruleno].lhs;
    int yysize = yyRuleInfo[yyruleno].nrhs;
    this.idx -= yysize;
    this.top = stack[this.idx];
    int yyact = yy_find_parser_action(yygoto);
    if( yyact < this.StateCount ){
      yy_shift(yyact, yygoto, yygotominor);
    }else if( yyact == this.AcceptAction ){
      yy_accept();
    }
  }
}
}
