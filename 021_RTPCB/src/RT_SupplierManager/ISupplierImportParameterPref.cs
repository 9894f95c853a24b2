/*
 * Exposes one parameter's import preference through read-only COM getters: the parameter name, the
 * name used on import, and three flags returned as one-byte booleans through I1 marshaling.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_SupplierManager
{
    [ComVisible(true)]
    [Guid("BF6EEF7B-7387-46CE-B480-A170394B22F6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISupplierImportParameterPref
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_ParameterName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Get_ImportName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Visible();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Exclude();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Get_Suffix();
    }
}
