/*
 * Notification of a view configuration change that names no specific object; Guid.Empty is its
 * affected ID.
 */
using System;
using ProtoBuf;
using RT_ClientServerInterface;
using RT_MBA.Notifications;

namespace CSharpPlugin.Messages
{
    class UpdateViewConfigurationMessage : IMBA_Notification
    {
        public Guid GetAffectedObjectID()
        {
            return Guid.Empty;
        }

        public TMBA_NotificationKind GetKind()
        {
            return TMBA_NotificationKind.MBA_ObjectChanged_ViewConfiguration;
        }
    }
}
