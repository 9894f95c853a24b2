/*
 * Packed record pairing a name field with a 32-bit count; Pack=1 leaves no padding between the
 * fields.
 */
using System;

using System.Runtime.InteropServices;

using RT_Security;
using Basic;

namespace RT_Security
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TCountTechnologySetInfo
    {
        public  String DoNotUse_Name;
        public  Int32 Count;
    }
}
