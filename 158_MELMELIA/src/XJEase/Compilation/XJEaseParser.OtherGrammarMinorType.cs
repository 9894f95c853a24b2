using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using MELMELIA.Common;
using MELMELIA.Errors;

#pragma warning disable CA1502 // Method too complex

namespace MELMELIA.XJEase.Compilation
{
#pragma warning disable IDE1006 // Naming Styles

   [SuppressMessage("Style", "IDE0016:Use 'throw' expression", Justification="Will refactor at some point")]
   internal partial class XJEaseParser : IDisposable
   {
      //: This defines the structure of the state tables and tokens
      //: in the parser.
      [GeneratedCode("lemon", "1.0-melmelia17")]
      [StructLayout(LayoutKind.Sequential)]
      [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Unused data")]
      [SuppressMessage("Style", "IDE0044:Add readonly modifier", Justification = "Will refactor at some point")]
      private struct MinorType
      {
         //: Line number of the token, updated by the SetLineNumber method
         //: for debugger display purposes.
         public int yyLineNo;

         public int yy332;
         public int yy339;
         public int yy501;
         public int yy576;
         public int yy595;
         public int yy678;
         public int yy722;
         public int yy843;
         public int yy899;
         public int yy934;
         public int yy1054;
         public int yy1110;
         public int yy1137;
         public int yy1187;
         public int yy1209;
         public int yy1250;
         public int yy1339;
         public int yy1345;
         public int yy1396;
         public int yy1433;
         public int yy1509;
         public int yy1510;
         public int yy1511;
         public int yy1553;
         public int yy1605;
         public int yy1630;
         public int yy1731;
         public int yy1781;
         public int yy1794;
         public int yy1797;
         public int yy1913;
         public int yy2076;
         public int yy2244;
         public int yy2595;
         public int yy2604;
         public int yy2687;
         [SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Needed as shows debugging info.")]
         public void SetLineNumber(LexVal yyminor)
         {
            yyLineNo = yyminor.yyLineNo;
         }
         public void SetError(int value)
         {
            yy332 = value;
         }
      }
   }
}
