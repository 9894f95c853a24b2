/*
 * Declares an IUnknown-based COM interface for sending messages, looking up a robot handle by
 * name, and bracketing batched changes between BeginUpdate and EndUpdate.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    [Guid("3B6A2943-AD76-4FBB-9845-A2EC791E0B0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IRobotManager
    {
        void SendMessage([In][MarshalAs(UnmanagedType.Interface)] object argSource, IntPtr argDestination, UInt16 argMessageID, [In][MarshalAs(UnmanagedType.Interface)] object argMessageData);
        IntPtr GetStateRobotByName([In] string argName);
        void BeginUpdate();
        void EndUpdate();
    }
}
