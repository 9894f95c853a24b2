/*
 * Defines the COM contract for a result holding a success flag and message plus one body string,
 * with strings passed as BSTR and the flag as one byte.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{

[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("EB6F8EA7-8220-4C45-8BB4-C183FBE3909E")]
    public interface IResult_GetAttachmentBody : IPRT_Result, IPortalObject
    {
[return: MarshalAs(UnmanagedType.Interface)]
    IPortalObject Replicate();
        void CopyTo([MarshalAs(UnmanagedType.Interface)]IPortalObject argSerializable);
        IntPtr ObjectAddress();
[return: MarshalAs(UnmanagedType.BStr)]
        string GetClassName();
        void SetMessage([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSuccess([MarshalAs(UnmanagedType.I1)] bool argValue);
[return: MarshalAs(UnmanagedType.BStr)]
        string GetMessage();
[return: MarshalAs(UnmanagedType.I1)]
        bool GetSuccess();
        void SetBody([MarshalAs(UnmanagedType.BStr)] string argValue);
/// <summary>
/// GetBody hands back a newly allocated BSTR that, under COM convention, the caller frees.
/// </summary>
[return: MarshalAs(UnmanagedType.BStr)]
        string GetBody();
    }
}
