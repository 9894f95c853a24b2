/*
 * Lets managed code reach an IPCBView through an IUnknown-based COM proxy and ask it about a GUID,
 * with the answer marshaled as a one-byte boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace GraphicalInterface
{
    [Guid("02E19208-A70D-4E8D-B342-9A8C88DE2EA1")]
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCBView_Proxy
    {
        [return: MarshalAs(UnmanagedType.Interface)]    IPCBView GetInternalView();

        [return: MarshalAs(UnmanagedType.I1)]   Boolean   SupportsGUIDInternally([In]
                                                                           Guid argGuid);

    } //interface IPCBView_Proxy
}
