/*
 * Declares a view notification that exposes only its code, with the state getters kept as
 * placeholder vtable slots.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SchViewNotifications
{
    [Guid("6D001D6B-9AF1-4694-9DB7-DC538424D4DF")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IViewNotification_ExportToScreenShow : RT_ClientServerInterface.IViewNotification, RT_ClientServerInterface.INotification
    {
        int GetCode();
        /// <summary>
        /// All four slots must stay in this order, because COM callers bind by position and not by
        /// name.
        /// </summary>
        void DoNotUse_GetState_GrafObject_0();
        void DoNotUse_GetState_DrawQuality_1();
        void DoNotUse_GetState_AllowHandles_2();
        void DoNotUse_GetState_AllowGuideLines_3();
    }}
