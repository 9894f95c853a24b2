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
        internal static string Text_FailedToRetrieveInformation => "Failed to retrieve information";
        internal static string Text_RetrievingInformation => "Retrieving information...";
        internal static string Text_ItemIsUsedBy => "{0} is used by {1}";
        internal static string Text_ItemIsNotUsed => "{0} is not used";
        internal static string Text_ItemIsNotIsedInConnectedVaults => "{0} is not used in the connected vaults";
        internal static string Text_NoWhereUsedInformationAvailable => "No where-used information available";
        internal static string GridColumn_Item => "Item";
        internal static string GridColumn_Revision => "Revision";
        internal static string GridColumn_State => "State";
        internal static string GridColumn_Description => "Description";
        internal static string GridColumn_Comment => "Comment";
        internal static string GridColumn_Note => "Note";
        internal static string Text_Parameters => "Parameters";
        internal static string Text_NoParameters => "No parameters";
        internal static string Text_RevisionHasNoParameters => "{0} has no parameters";
        internal static string Text_ParametersOf => "{0} parameters of {1}";
    }
}
