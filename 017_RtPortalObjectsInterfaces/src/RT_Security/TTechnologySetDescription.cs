/*
 * Packed record holding two string fields, a name and then a value, laid out without padding.
 */
using System;

using System.Runtime.InteropServices;

using RT_Security;
using Basic;

namespace RT_Security
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TTechnologySetDescription
    {
        public  String DoNotUse_Name;
        public  String DoNotUse_Value;
    }
}
