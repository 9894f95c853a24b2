/*
 * Destination images, pairing an on-premises server or cloud workspace with an online, offline,
 * unsupported or error state.
 */
namespace ComponentSync.Server.ViewModels
{
    public enum DestinationImage
    {
        OnPremServerOnline,
        OnPremServerOffline,
        OnPremServerNotSupported,
        OnPremServerError,
        CloudWorkspaceOnline,
        CloudWorkspaceOffline,
        CloudWorkspaceNotSupported,
        CloudWorkspaceError,
    }
}
