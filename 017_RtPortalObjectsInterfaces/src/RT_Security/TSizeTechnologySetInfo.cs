/*
 * Packed record of a name plus two single-precision sizes, X then Y, laid out in declared order
 * without padding.
 */
using System;

using System.Runtime.InteropServices;

using RT_Security;
using Basic;

namespace RT_Security
{
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct TSizeTechnologySetInfo
    {
        public  String DoNotUse_Name;
        public  Single XSize;
        public  Single YSize;
    }
}
