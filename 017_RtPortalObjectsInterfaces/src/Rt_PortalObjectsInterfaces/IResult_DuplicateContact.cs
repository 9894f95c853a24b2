/*
 * Defines the COM contract for a result holding a success flag and message plus a contact GUID and
 * an account name, with every string marshaled as a BSTR.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{

[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("483ACDA4-63DF-4075-87B7-E20E3BB5644F")]
    public interface IResult_DuplicateContact : IPRT_Result, IPortalObject
    {
[return: MarshalAs(UnmanagedType.Interface)]
    IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
        /// <summary>
        /// ObjectAddress returns a raw pointer-sized value with no marshaling conversion.
        /// </summary>
        IntPtr ObjectAddress();
[return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
[return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
/// <summary>
/// I1 sends the flag as a single byte instead of the default wider boolean, so the native side
/// reads one byte.
/// </summary>
[return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetContactGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetAccountName([MarshalAs(UnmanagedType.BStr)] string argValue);
[return: MarshalAs(UnmanagedType.BStr)]
        string GetContactGUID();
[return: MarshalAs(UnmanagedType.BStr)]
        string GetAccountName();
    }
}
