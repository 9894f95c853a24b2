/*
 * Host notification with code 11 and type name "UpdateIPPMessage" that carries no data. GetCode
 * returns the same value as GetNotificationCode, and the MarshalAs attributes set the interop
 * return types: an interface pointer and a BSTR.
 */
using System.Runtime.InteropServices;
using ProtoBuf;
using RT_ClientServerInterface;
using RT_MBA.Notifications;

namespace CSharpPlugin.Messages
{
    class UpdateIPPMessage : IMBA_UpdateIPPNotification
    {
        public int GetCode()
        {
            return GetNotificationCode();
        }


        public int GetNotificationCode()
        {
            return 11;
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        public object GetNotificationData()
        {
            return null;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        public string GetNotificationType()
        {
            return "UpdateIPPMessage";
        }
    }
}
