/*
 * Carries one scanned token's value: integer, real, managed or unmanaged quoted string, plus the
 * line number.
 */
using System;

using MELMELIA.Common;
using MELMELIA.Common.ValtaTec;


namespace MELMELIA.Bsdl
{
    struct BsdlLexVal
    {
        public uint IntVal;
        public double RealVal;
        public String MgdString;
        public unsafe STRINGBUF* QuotedString;
        public int yyLineNo;
    }
}
