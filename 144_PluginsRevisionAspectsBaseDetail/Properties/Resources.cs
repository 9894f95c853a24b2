// The aspects' user-interface texts (their resource table is not in the first commit).
namespace Plugins.RevisionAspects.BaseDetails.Wpf.Properties
{
    internal static class Resources
    {
        internal static string Text_RetrievingSourceItems => "Retrieving source items...";
        internal static string Text_VaultNotFound => "Vault {0} not found";
        internal static string Text_RevisionWasNotAcquired => "Revision {0} was not acquired";
        internal static string Text_Unknown => "Unknown";
        internal static string Text_RevisionFromUnavailableResource => "Revision {0} comes from an unavailable resource";
        internal static string Text_RetrievingOriginInformation => "Retrieving origin information...";
        internal static string Text_OriginInformationNotAvailable => "Origin information not available";
        internal static string Text_RevisionInfo => "{0} was acquired from {1} in {2}";
    }
}
