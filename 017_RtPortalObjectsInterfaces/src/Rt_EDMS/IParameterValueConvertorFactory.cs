/*
 * COM contract for converting between a displayed string and a double for a parameter type
 * identified by a GUID string. It offers a validity check and two try-style conversions.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_EDMS
{
    [Guid("0093659A-FFD4-4443-B5DB-B5E2235CC37E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IParameterValueConvertorFactory
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsValidateDisplayValue([In, MarshalAs(UnmanagedType.BStr)] string argDisplayValue, [In, MarshalAs(UnmanagedType.BStr)] string argParameterTypeGUID);
        /// <summary>
        /// Each Try method reports success as a one-byte boolean and passes the converted value
        /// back by reference: here a double, and in TryParseRealValue a BSTR that is both sent in
        /// and returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool TryParseDisplayValue([In, MarshalAs(UnmanagedType.BStr)] string argDisplayValue, [In, MarshalAs(UnmanagedType.BStr)] string argParameterTypeGUID, ref double argRealValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool TryParseRealValue([In] double argRealValue, [In, MarshalAs(UnmanagedType.BStr)] string argParameterTypeGUID, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string argDisplayValue);
    }
}
