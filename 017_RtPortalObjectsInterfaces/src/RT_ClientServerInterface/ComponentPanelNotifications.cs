using System.Runtime.InteropServices;

// Host notification codes and data the Components panel filters on, declared from its call sites.
// Codes the DXP NotificationCode tables also list have the same values.
namespace RT_ClientServerInterface
{
    public enum ApplicationNotification
    {
        ApplicationStartupComplete = 6,
        ApplicationShutdownStarted = 7,
    }

    public enum DocumentNotificationCode
    {
        DocumentClosing = 2,
        DocumentActivating = 3,
        DocumentSaved = 10,
        DocumentProjectActivating = 15,
        DocumentReleased = 43,
    }

    public enum System_Notification
    {
        DXPServerConnected = 24,
        DXPServerDisconnected = 25,
        GenerateUnmanagedLibrariesList = 40,
        ActiveAUD_ConfigurationChanged,
        SharedLayerParametersListChanged,
        KnownServersChanged,
    }

    /// <summary>
    /// Codes of IEDM_Notification (vault content events).
    /// </summary>
    public enum EDM_Notification
    {
        ContentWasChanged,
        ServerFolderUpdated,
        DItemDeleted,
    }

    /// <summary>
    /// The data of a GUI manager notification (type "melnotro.dxp.guimanager"), e.g. the name of
    /// the refreshed action tree.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGUIManagerNotification
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetData();
    }
}
