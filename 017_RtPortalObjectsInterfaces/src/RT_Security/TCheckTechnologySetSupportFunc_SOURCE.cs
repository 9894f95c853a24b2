/*
 * Delegate that takes one string and returns a bool marshalled as a single byte.
 */
using System;

using System.Runtime.InteropServices;

using RT_Security;
using Basic;

namespace RT_Security
{
    [return: MarshalAs(UnmanagedType.I1)]
    public delegate bool TCheckTechnologySetSupportFunc(String ATechnologySet);
}
