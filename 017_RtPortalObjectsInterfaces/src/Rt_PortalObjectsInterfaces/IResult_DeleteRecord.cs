/*
 * Defines the COM contract for a result holding a success flag, a message and one GUID string,
 * each crossing to native code with a fixed wire type.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_PortalObjectsInterfaces
{

/// <summary>
/// Slots follow declaration order, so the inherited members are repeated first, because COM interop
/// does not copy base interface methods into this vtable.
/// </summary>
[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("D400946F-3495-4C8A-B30F-38E1EC4F20FC")]
    public interface IResult_DeleteRecord : IPRT_Result, IPortalObject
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
        void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
[return: MarshalAs(UnmanagedType.BStr)]
        string GetGUID();
    }
}
