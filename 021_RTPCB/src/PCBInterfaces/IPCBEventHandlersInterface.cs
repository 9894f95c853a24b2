/*
 * Declares a COM IUnknown interface whose two methods add and remove an INotificationHandler, each
 * passed in as an input-only interface pointer, so handlers can be attached and later detached
 * through it.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
    [Guid("7AB78713-CAAF-4F6C-8856-179A4C5F037F")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCBEventHandlersInterface
    {
        void RegisterNotificationHandler([MarshalAs(UnmanagedType.Interface), In] RT_ClientServerInterface.INotificationHandler argNotificationHandler);
        void UnregisterNotificationHandler([MarshalAs(UnmanagedType.Interface), In] RT_ClientServerInterface.INotificationHandler argNotificationHandler);
    }
}
