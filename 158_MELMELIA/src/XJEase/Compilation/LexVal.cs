/*
 * Holds one lexer token's data: the token kind, its text forms, any constant string or integer
 * value and its line number. ToString shows the raw text.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Compilation
{
    internal struct LexVal
    {
        public XJEaseToken Value;
        public String String;
        public string ConstantString;
        public IntValue ConstantInt;
        public String RawText;
        public int yyLineNo;

        public override string ToString()
        {
            return RawText;
        }
    }
}
