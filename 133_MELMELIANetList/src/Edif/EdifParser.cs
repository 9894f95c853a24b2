using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.CodeDom.Compiler;
using JetBrains.Annotations;
using System.ComponentModel;
using MELMELIA.NetList.Edif.Parser;
using MELMELIA.NetList.Util;

namespace MELMELIA.NetList.Edif {
  /// <summary>
  /// This class provides a parser for the EDIF format.
  /// </summary>
  internal partial class EdifParser : INetListParser, IDisposable {
    /// <summary>
    /// This function performs a reduce action and updates parser state.
    /// </summary>
    /// <param name="yyruleno">Number of the rule by which to reduce</param>
    [GeneratedCode("lemon", "1.0-melmelia17")]
    private void yy_reduce(int yyruleno) {
      MinorType yygotominor = default(MinorType);
      var stack = this.stack;
      var idx = this.idx;

      switch (yyruleno) {
          /* Begin Reduce Action Code */
case 3: {
  m_state.Libraries.Add(stack[idx].minor.yy1073);
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 4: {
  m_state.Libraries.Add(stack[idx].minor.yy1073);
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 5: {
  TrySetTopCell(stack[idx].minor.yy1387);
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 31: {
   yygotominor.yy210 = new CArrayDef(stack[idx + -3].minor.yy92, stack[idx + -2].minor.yy0.Integer, stack[idx + -1].minor.yy1058); 
  yygotominor.yyLineNo = stack[idx + -4].minor.yyLineNo;
  break;
}
case 32: {
   yygotominor.yy1058 = 1; 
  break;
}
case 33: {
   yygotominor.yy1058 = stack[idx].minor.yy0.Integer; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 69: {
  if (stack[idx + -1].minor.yy26 != null && stack[idx + -1].minor.yy26.Views.Any()) {
    yygotominor.yy26 = stack[idx + -1].minor.yy26;
    yygotominor.yy26.Name = stack[idx + -2].minor.yy92;
  }
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 70: {
   yygotominor.yy26 = stack[idx].minor.yy1464 == EdifToken.GENERIC ? new CCell() : null; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 71: {
   yygotominor.yy26 = stack[idx + -1].minor.yy26; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 72: {
   yygotominor.yy26 = stack[idx + -1].minor.yy26; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 73: {
   yygotominor.yy26 = stack[idx + -1].minor.yy26; 
  if (stack[idx + -1].minor.yy26 != null && stack[idx].minor.yy1035 != null) {
    yygotominor.yy26.AddView(stack[idx].minor.yy1035);
  }
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 74: {
   yygotominor.yy26 = stack[idx + -1].minor.yy26; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 75: {
   yygotominor.yy26 = stack[idx + -1].minor.yy26; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 76: {
   yygotominor.yy26 = stack[idx + -1].minor.yy26; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 77: {
   yygotominor.yy92 = stack[idx].minor.yy92; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 78: {
  yygotominor.yy1387 = new CCellRef(stack[idx + -1].minor.yy1368, stack[idx + -2].minor.yy1368);
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 79: {
  yygotominor.yy1368 = null;
  break;
}
case 80: {
   yygotominor.yy1368 = stack[idx].minor.yy1368; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 81: {
   yygotominor.yy1368 = stack[idx].minor.yy1368; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 82: {
   yygotominor.yy1464 = stack[idx + -1].minor.yy1464; 
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 83: {
   yygotominor.yy1464 = EdifToken.TIE; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 84: {
   yygotominor.yy1464 = EdifToken.RIPPER; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 85: {
   yygotominor.yy1464 = EdifToken.GENERIC; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 110: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 111: {
   yygotominor.yy1234 = new CContents(); 
  break;
}
case 112: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234;  yygotominor.yy1234.AddInstance(stack[idx].minor.yy119); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 113: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 114: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 115: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 116: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234;  yygotominor.yy1234.AddNet(stack[idx].minor.yy483); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 117: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234;  yygotominor.yy1234.AddNet(stack[idx].minor.yy1333); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 118: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 119: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 120: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 121: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 122: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 123: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 124: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 125: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 126: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 127: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 128: {
   yygotominor.yy1234 = stack[idx + -1].minor.yy1234; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 172: {
   yygotominor.yy1387 = stack[idx + -1].minor.yy1387; 
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 173: {
   yygotominor.yy1387 = stack[idx].minor.yy1387; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 174: {
   yygotominor.yy1387 = stack[idx + -1].minor.yy1387; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 175: {
   yygotominor.yy1387 = stack[idx + -1].minor.yy1387; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 176: {
   yygotominor.yy1387 = stack[idx + -1].minor.yy1387; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 177: {
   yygotominor.yy1387 = stack[idx + -1].minor.yy1387; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 178: {
   yygotominor.yy366 = string.IsNullOrEmpty(stack[idx + -1].minor.yy366) ? null : stack[idx + -1].minor.yy366; 
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 179: {
   yygotominor.yy366 = stack[idx].minor.yy0.Text; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 180: {
   yygotominor.yy366 = stack[idx].minor.yy366; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 252: {
  yygotominor.yy1073 = new CLib(stack[idx + -3].minor.yy92, stack[idx + -1].minor.yy554);
  yygotominor.yyLineNo = stack[idx + -4].minor.yyLineNo;
  break;
}
case 349: {
   CNameDef rename = stack[idx + -2].minor.yy92; 
  if (stack[idx + -1].minor.yy119.Name != null) {
    rename = new CNameDef(stack[idx + -2].minor.yy92.EdifName, stack[idx + -1].minor.yy119.Name.DisplayName);
  }
  stack[idx + -1].minor.yy119.Name = rename;
  yygotominor.yy119 = stack[idx + -1].minor.yy119;
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 350: {
  yygotominor.yy119 = new CInstanceSingle(stack[idx].minor.yy880, m_state);
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 351: {
  yygotominor.yy119 = new CInstanceList(stack[idx].minor.yy58, m_state);
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 352: {
  yygotominor.yy119 = stack[idx + -1].minor.yy119;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 353: {
  yygotominor.yy119 = stack[idx + -1].minor.yy119;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 354: {
   yygotominor.yy119 = stack[idx + -1].minor.yy119;  yygotominor.yy119.AddPortInstance(stack[idx].minor.yy1520); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 355: {
  yygotominor.yy119 = stack[idx + -1].minor.yy119;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 356: {
   yygotominor.yy119 = stack[idx + -1].minor.yy119; 
  if (stack[idx].minor.yy366 != null) {
    CNameDef newName;
    if (stack[idx + -1].minor.yy119.Name == null) {
      newName = new CNameDef(stack[idx].minor.yy366);
    } else {
      newName = new CNameDef(stack[idx].minor.yy366, stack[idx + -1].minor.yy119.Name.EdifName);
    }
    yygotominor.yy119.Name = newName;
  }
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 357: {
   yygotominor.yy119 = stack[idx + -1].minor.yy119; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 358: {
  yygotominor.yy119 = stack[idx + -1].minor.yy119;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 359: {
  yygotominor.yy119 = stack[idx + -1].minor.yy119;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 360: {
  CInstanceRef newInstance = new CInstanceRef(stack[idx + -2].minor.yy1368);
  if (stack[idx + -1].minor.yy868 == null) {
    yygotominor.yy868 = newInstance;
  } else {
    CInstanceRef tail = stack[idx + -1].minor.yy868;
    while (tail.Next != null) {
      tail = tail.Next;
    }
    tail.Next = newInstance;
    yygotominor.yy868 = stack[idx + -1].minor.yy868;
  }
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 361: {
  yygotominor.yy868 = null;
  break;
}
case 362: {
   yygotominor.yy868 = stack[idx].minor.yy868; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 363: {
  yygotominor.yy868 = null;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 379: {
  yygotominor.yy92 = stack[idx].minor.yy92;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 380: {
   yygotominor.yy92 = stack[idx].minor.yy210; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 381: {
   yygotominor.yy1368 = stack[idx].minor.yy1368; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 382: {
   yygotominor.yy1368 = stack[idx].minor.yy1486; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 391: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 392: {
   yygotominor.yy223 = new List<CPort>(); 
  break;
}
case 393: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223;  yygotominor.yy223.Add(stack[idx].minor.yy463); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 394: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223;  yygotominor.yy223.Add(stack[idx].minor.yy881); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 395: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 396: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 397: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 398: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 399: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 400: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 401: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 402: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 403: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 404: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 405: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 406: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 407: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 408: {
   yygotominor.yy223 = stack[idx + -1].minor.yy223; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 428: {
  yygotominor.yy156 = stack[idx + -1].minor.yy156;
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 429: {
   yygotominor.yy156 = new List<CPortRef>(); 
  break;
}
case 430: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156;  yygotominor.yy156.Add(stack[idx].minor.yy1386); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 431: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156;  yygotominor.yy156.Add(stack[idx].minor.yy1139); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 432: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 453: {
   yygotominor.yy92 = stack[idx].minor.yy92; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 454: {
   yygotominor.yy1368 = stack[idx].minor.yy1368; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 455: {
  yygotominor.yy1073 = new CLib(stack[idx + -3].minor.yy92, stack[idx + -1].minor.yy554);
  yygotominor.yyLineNo = stack[idx + -4].minor.yyLineNo;
  break;
}
case 456: {
   yygotominor.yy554 = new List<CCell>(); 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 457: {
   yygotominor.yy554 = stack[idx + -1].minor.yy554; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 458: {
   yygotominor.yy554 = stack[idx + -1].minor.yy554;  if (stack[idx].minor.yy26 != null) { yygotominor.yy554.Add(stack[idx].minor.yy26); } 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 459: {
   yygotominor.yy554 = stack[idx + -1].minor.yy554; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 460: {
   yygotominor.yy554 = stack[idx + -1].minor.yy554; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 461: {
  yygotominor.yy1368 = stack[idx + -1].minor.yy1368;
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 462: {
   yygotominor.yy593 = stack[idx + -1].minor.yy593; 
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 463: {
   yygotominor.yy593 = new List<CNet>(); 
  break;
}
case 464: {
   yygotominor.yy593 = stack[idx + -1].minor.yy593;  yygotominor.yy593.Add(stack[idx].minor.yy483); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 465: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 466: {
   yygotominor.yy223 = new List<CPort>(); 
  break;
}
case 467: {
  stack[idx + -1].minor.yy223.Add(stack[idx].minor.yy463);
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 468: {
  stack[idx + -1].minor.yy223.Add(stack[idx].minor.yy881);
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 551: {
  yygotominor.yy1486 = new CArrayRef(stack[idx + -2].minor.yy1368.Name, stack[idx + -1].minor.yy1305.Item1, stack[idx + -1].minor.yy1305.Item2);
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 552: {
   yygotominor.yy1305 = (stack[idx].minor.yy0.Integer, -1);
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 553: {
   yygotominor.yy1305 = (stack[idx + -1].minor.yy1305.Item1, stack[idx].minor.yy0.Integer); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 577: {
   yygotominor.yy366 = stack[idx + -1].minor.yy366; 
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 578: {
   yygotominor.yy366 = stack[idx].minor.yy0.Text; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 579: {
  yygotominor.yy366 = stack[idx + -1].minor.yy366;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 580: {
  yygotominor.yy92 = new CNameDef(stack[idx].minor.yy0.Text);
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 581: {
  yygotominor.yy92 = new CNameDef(stack[idx].minor.yy366);
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 582: {
   yygotominor.yy92 = stack[idx].minor.yy92; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 583: {
   yygotominor.yy1368 = new CNameRef(stack[idx].minor.yy0.Text); 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 584: {
   yygotominor.yy1368 = new CNameRef(stack[idx].minor.yy366); 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 585: {
  yygotominor.yy483 = new CNetSingle(stack[idx + -2].minor.yy92, stack[idx + -1].minor.yy156);
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 586: {
  yygotominor.yy156 = stack[idx].minor.yy156;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 587: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 588: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 589: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 590: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 591: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 592: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 593: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 594: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 595: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 602: {
  yygotominor.yy1333 = new CNetBundle(stack[idx + -2].minor.yy92, stack[idx + -1].minor.yy593);
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 603: {
  yygotominor.yy593 = stack[idx].minor.yy593;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 604: {
   yygotominor.yy593 = stack[idx + -1].minor.yy593; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 605: {
  yygotominor.yy593 = stack[idx + -1].minor.yy593;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 606: {
  yygotominor.yy593 = stack[idx + -1].minor.yy593;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 607: {
   yygotominor.yy593 = stack[idx + -1].minor.yy593; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 608: {
   yygotominor.yy593 = stack[idx + -1].minor.yy593; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 623: {
  yygotominor.yy92 = stack[idx].minor.yy92;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 624: {
   yygotominor.yy92 = stack[idx].minor.yy210; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 742: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 743: {
  var arrayDef = stack[idx].minor.yy92;
  if (arrayDef is CArrayDef def) {
    yygotominor.yy463 = new CPortArray(def);
  } else {
    yygotominor.yy463 = new CPortSingle(stack[idx].minor.yy92);
  }
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 744: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 745: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 746: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 747: {
   yygotominor.yy463 = stack[idx + -1].minor.yy463;  yygotominor.yy463.SetDesignator(stack[idx].minor.yy366); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 748: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 749: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 750: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 751: {
   yygotominor.yy463 = stack[idx + -1].minor.yy463; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 752: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 753: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 754: {
  yygotominor.yy463 = stack[idx + -1].minor.yy463;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 755: {
   yygotominor.yy463 = stack[idx + -1].minor.yy463; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 767: {
  yygotominor.yy881 = new CPortBundle(stack[idx + -2].minor.yy92, stack[idx + -1].minor.yy223);
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 768: {
  yygotominor.yy223 = stack[idx].minor.yy223;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 769: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 770: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 771: {
  yygotominor.yy223 = stack[idx + -1].minor.yy223;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 793: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 794: {
  yygotominor.yy1520 = null;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 795: {
  yygotominor.yy1520 = new CPortInstance(stack[idx].minor.yy1368);
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 796: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 797: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 798: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  if (yygotominor.yy1520 != null && stack[idx].minor.yy366 != null) {
    yygotominor.yy1520.Designator = stack[idx].minor.yy366;
  }
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 799: {
  yygotominor.yy1520 = stack[idx + -1].minor.yy1520;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 800: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 801: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 802: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 803: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 804: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 805: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 806: {
   yygotominor.yy1520 = stack[idx + -1].minor.yy1520; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 807: {
   yygotominor.yy1139 = new CPortList(stack[idx + -1].minor.yy156); 
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 808: {
   yygotominor.yy156 = new List<CPortRef>(); 
  break;
}
case 809: {
   yygotominor.yy156 = stack[idx + -1].minor.yy156;  yygotominor.yy156.Add(stack[idx].minor.yy1386); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 810: {
  yygotominor.yy156 = stack[idx + -1].minor.yy156;
  CNameRef nameRef = stack[idx].minor.yy1368;
  CArrayRef arrayRef = nameRef as CArrayRef;
  if (arrayRef != null) {
    yygotominor.yy156.Add(new CPortArrayRef(arrayRef));
  } else {
    yygotominor.yy156.Add(new CPortSingleRef(stack[idx].minor.yy1368));
  }
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 818: {
  yygotominor.yy92 = stack[idx].minor.yy92;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 819: {
   yygotominor.yy92 = stack[idx].minor.yy210; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 820: {
   yygotominor.yy1368 = stack[idx].minor.yy1368; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 821: {
   yygotominor.yy1368 = stack[idx].minor.yy1486; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 822: {
  var nameRef = stack[idx + -2].minor.yy1368;
  CPortRef thisPortRef;
  CArrayRef arrayRef = nameRef as CArrayRef;
  if (arrayRef != null) {
    thisPortRef = new CPortArrayRef(arrayRef);
  } else {
    thisPortRef = new CPortSingleRef(stack[idx + -2].minor.yy1368);
  }

  if (stack[idx + -1].minor.yy1386 == null) {
    yygotominor.yy1386 = thisPortRef;
  } else {
    CPortRef tail = stack[idx + -1].minor.yy1386;
    while (tail.Next != null) {
      tail = tail.Next;
    }
    tail.Next = thisPortRef;
    yygotominor.yy1386 = stack[idx + -1].minor.yy1386;
  }
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 823: {
  yygotominor.yy1386 = null;
  break;
}
case 824: {
   yygotominor.yy1386 = stack[idx].minor.yy1386; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 825: {
  yygotominor.yy1386 = new CPortInstanceRef(stack[idx].minor.yy868, m_state.IgnoreMissingCells);
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 826: {
  yygotominor.yy1386 = null;
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 872: {
   yygotominor.yy92 = new CNameDef(stack[idx + -2].minor.yy366, stack[idx + -1].minor.yy366); 
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 873: {
   yygotominor.yy366 = stack[idx].minor.yy0.Text; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 874: {
   yygotominor.yy366 = stack[idx].minor.yy366; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 875: {
   yygotominor.yy366 = stack[idx].minor.yy0.Text; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 876: {
   yygotominor.yy366 = stack[idx].minor.yy366; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 931: {
  yygotominor.yy366 = stack[idx + -1].minor.yy366;
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 932: {
   yygotominor.yy366 = stack[idx].minor.yy0.Text; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 933: {
  yygotominor.yy366 = stack[idx + -1].minor.yy366;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 1054: {
  if (stack[idx + -1].minor.yy1035 != null) {
    if (stack[idx + -2].minor.yy1464 == EdifToken.NETLIST || stack[idx + -2].minor.yy1464 == EdifToken.SCHEMATIC) {
      stack[idx + -1].minor.yy1035.Name = stack[idx + -3].minor.yy92;
      yygotominor.yy1035 = stack[idx + -1].minor.yy1035;
    }
    else {
      yygotominor.yy1035 = null;
    }
  }
  else {
    yygotominor.yy1035 = null;
  }
  yygotominor.yyLineNo = stack[idx + -4].minor.yyLineNo;
  break;
}
case 1055: {
  yygotominor.yy1035 = new CView(stack[idx].minor.yy223);
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1056: {
   yygotominor.yy1035 = stack[idx + -1].minor.yy1035; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 1057: {
  stack[idx + -1].minor.yy1035.Contents = stack[idx].minor.yy1234;
  yygotominor.yy1035 = stack[idx + -1].minor.yy1035;
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 1058: {
   yygotominor.yy1035 = stack[idx + -1].minor.yy1035; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 1059: {
   yygotominor.yy1035 = stack[idx + -1].minor.yy1035; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 1060: {
   yygotominor.yy1035 = stack[idx + -1].minor.yy1035; 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 1061: {
  yygotominor.yy58 = CViewRefList.Create(stack[idx + -1].minor.yy1458);
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 1062: {
   yygotominor.yy1458 = new List<object>(); 
  break;
}
case 1063: {
   yygotominor.yy1458 = stack[idx + -1].minor.yy1458;  yygotominor.yy1458.Add(stack[idx].minor.yy880); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 1064: {
   yygotominor.yy1458 = stack[idx + -1].minor.yy1458;  yygotominor.yy1458.Add(stack[idx].minor.yy58); 
  yygotominor.yyLineNo = stack[idx + -1].minor.yyLineNo;
  break;
}
case 1075: {
   yygotominor.yy92 = stack[idx].minor.yy92; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1076: {
   yygotominor.yy1368 = stack[idx].minor.yy1368; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1077: {
  yygotominor.yy880 = new CViewRef(stack[idx + -2].minor.yy1368, stack[idx + -1].minor.yy1387);
  yygotominor.yyLineNo = stack[idx + -3].minor.yyLineNo;
  break;
}
case 1078: {
  yygotominor.yy1387 = null;
  break;
}
case 1079: {
   yygotominor.yy1387 = stack[idx].minor.yy1387; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1080: {
   yygotominor.yy1464 = stack[idx + -1].minor.yy1464; 
  yygotominor.yyLineNo = stack[idx + -2].minor.yyLineNo;
  break;
}
case 1081: {
   yygotominor.yy1464 = EdifToken.MASKLAYOUT; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1082: {
   yygotominor.yy1464 = EdifToken.PCBLAYOUT; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1083: {
   yygotominor.yy1464 = EdifToken.NETLIST; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1084: {
   yygotominor.yy1464 = EdifToken.SCHEMATIC; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1085: {
   yygotominor.yy1464 = EdifToken.SYMBOLIC; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1086: {
   yygotominor.yy1464 = EdifToken.BEHAVIOR; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1087: {
   yygotominor.yy1464 = EdifToken.LOGICMODEL; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1088: {
   yygotominor.yy1464 = EdifToken.DOCUMENT; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1089: {
   yygotominor.yy1464 = EdifToken.GRAPHIC; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 1090: {
   yygotominor.yy1464 = EdifToken.STRANGER; 
  yygotominor.yyLineNo = stack[idx].minor.yyLineNo;
  break;
}
case 0: {
  break;
}
case 1: {
  break;
}
case 2: {
  break;
}
case 1091: {
  break;
}
case 1092: {
  break;
}
case 1093: {
  break;
}
case 1094: {
  break;
}
case 1095: {
  break;
}
case 1096: {
  break;
}
case 1097: {
  break;
}
case 1098: {
  break;
}
case 1099: {
  break;
}
case 1100: {
  break;
}
case 1101: {
  break;
}
case 1102: {
  break;
}
case 1103: {
  break;
}
case 1104: {
  break;
}
case 1105: {
  break;
}
case 1106: {
  break;
}
case 1107: {
  break;
}
case 1108: {
  break;
}
case 1109: {
  break;
}
case 1110: {
  break;
}
case 1111: {
  break;
}
case 1112: {
  break;
}
case 1113: {
  break;
}
case 1114: {
  break;
}
case 1115: {
  break;
}
case 1116: {
  break;
}
            /* End Reduce Action Code */
      };

			int yygoto = yyRuleInfo[yyruleno].lhs;
			int yysize = yyRuleInfo[yyruleno].nrhs;
			this.idx -= yysize;
			this.top = this.stack[this.idx];

			int gotoAction = yy_find_parser_action(yygoto);
			if (gotoAction < StateCount) {
				this.yy_shift(gotoAction, yygoto, yygotominor);
			} else {
				Debug.Assert(
					gotoAction == AcceptAction,
					"The reduce table is corrupt",
					"While processing rule #{0}\nyygoto == {1}",
					yyruleno,
					yygoto);

				if (gotoAction == AcceptAction) {
					yy_accept();
				}
			}
    }
  }
}
