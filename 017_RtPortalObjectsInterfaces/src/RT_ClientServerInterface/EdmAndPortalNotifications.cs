using System.Runtime.InteropServices;

// Notifications of the vault (EDM) and portal subsystems, as the plug-ins read them.
namespace RT_ClientServerInterface
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEDM_Notification : INotification
    {
        int GetCode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDItemGUID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMelnotroPortalNotification : INotification
    {
        int GetCode();
    }
}
