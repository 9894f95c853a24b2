/*
 * Destination states: consistent, or different, not connected, not supported, not allowed, or
 * failing to load data.
 */
namespace ComponentSync.Server.ViewModels
{
    public enum DestinationState
    {
        Consistent,
        DestinationIsDifferent,
        DestinationIsNotConnected,
        DestinationIsNotSupported,
        DestinationIsNotAllowed,
        DestinationHasDataLoadingError
    }
}
