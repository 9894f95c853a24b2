using System;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Hardware.SVF.SVFData;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Compilation.ExternalApi;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation
{
  internal partial class XJEaseParser : IDisposable
  {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("lemon", "1.0-melmelia16")]
    partial struct MinorType
    {
      public void SetError(int value)
      {
        yy689 = value;
      }
      public void SetLineNumber(LexVal yyminor)
          {
        yyLineNo = yyminor.yyLineNo;
          }
    }
  }
}
