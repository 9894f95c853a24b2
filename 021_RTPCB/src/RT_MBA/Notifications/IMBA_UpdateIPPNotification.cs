/*
 * Typed notification exposing a type string, an integer code and a data object. Because the data
 * comes back as a plain object, the receiver must infer its shape from the type and code.
 */
using RT_ClientServerInterface;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.Notifications;

[Guid("071A96EB-AE81-492D-ACBD-FF783F61A764")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_UpdateIPPNotification : ITypedNotification
{
    /// <summary>
    /// Marshalled as a BSTR, which interop turns into a managed string and releases.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetNotificationType();

    int GetNotificationCode();

    [return: MarshalAs(UnmanagedType.Interface)]
    object GetNotificationData();
}
