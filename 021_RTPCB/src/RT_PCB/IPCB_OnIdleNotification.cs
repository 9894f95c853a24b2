/*
 * Lets managed code attach and detach a notification handler on the native idle notifier through a
 * two-slot IUnknown vtable in declaration order. Both calls pass the handler In only, as a COM
 * interface pointer.
 */
namespace RT_PCB
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This Interface represents the CAPI IPCB_OnIdleNotification Interface
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("5F3D353B-2B16-4DC6-9BA0-E6F260B23EA9")]
    public interface IPCB_OnIdleNotification
    {
        
        void RegisterHandlerNotification([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_ClientServerInterface.INotificationHandler argHandler);
        
        /// <summary>
        /// Passing the same managed object as at registration yields the same COM wrapper pointer,
        /// since the runtime keeps one wrapper per object.
        /// </summary>
        void UnRegisterHandlerNotification([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_ClientServerInterface.INotificationHandler argHandler);
    }
}
