/*
 * Notification that reports many affected objects. Besides the single ID from the base interface,
 * it returns an ID array that is read by count and index.
 */
using RT_MBA.Types;
using System;
using System.Runtime.InteropServices;

namespace RT_MBA.Notifications;

[Guid("481126B7-152A-4649-B430-DC879B0AFF98")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_BulkNotification : IMBA_Notification
{
    /// <summary>
    /// The new modifier redeclares the base method so its slot appears first in this interface's
    /// own vtable.
    /// </summary>
    new TMBA_NotificationKind GetKind();

    Guid GetAffectedObjectID();

    [return: MarshalAs(UnmanagedType.Interface)]
    IMBA_ObjectIDArray GetAffectedObjectIDArray();
}
