/*
 * Declares a view notification whose only callable member returns its code; the state getters are
 * kept as empty slots in a fixed order.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SchViewNotifications
{
    [Guid("3F439C30-8AF2-43E7-8EAA-4B9D72C50693")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IViewNotification_AutoZoom : RT_ClientServerInterface.IViewNotification, RT_ClientServerInterface.INotification
    {
        int GetCode();
        /// <summary>
        /// These four slots only keep their positions; GetCode must stay first so that it keeps its
        /// own slot.
        /// </summary>
        void DoNotUse_GetState_Component_0();
        void DoNotUse_GetState_OldLibReference_1();
        void DoNotUse_GetState_NewLibReference_2();
        void DoNotUse_GetState_ZoomRect_3();
    }}
