// The aspects' user-interface texts (their resource table is not in the code base).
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
        internal static string Text_RetrievingChildren => "Retrieving children...";
        internal static string Text_ChildrenInformationNotAvailable => "Children information is not available";
        internal static string Text_ItemDoesNotUseAnyItem => "{0} does not use any item";
        internal static string Text_ItemHasNoChildren => "{0} has no children";
        internal static string Text_ItemIsUnmanagedAndCannotBeFound => "The item is not managed in a vault and cannot be found";
        internal static string GridColumn_ItemRevision => "Item Revision";
        internal static string GridColumn_Quantity => "Quantity";
        internal static string GridColumn_Designator => "Designator";
        internal static string GridColumn_Vault => "Vault";
        internal static string Text_RetrievingLifecycleInf => "Retrieving lifecycle information...";
        internal static string Text_LifecycleInfNotAvailable => "Lifecycle information is not available";
        internal static string Text_NolifecycleInfAvailable => "No lifecycle information available";
        internal static string Text_ItemLifecycleInf => "Item lifecycle information";
        internal static string Text_RevisionHasNotYetBeenReleased => "{0} has not yet been released";
        internal static string Text_RevisionHasUndergone => "{0} has undergone {1} state change(s)";
        internal static string Text_RevisionIsInTheState => "{0} is in the {1} state";
        internal static string ContextMenu_EstablishStateGroupTypeRevisionId => "{0} {1} {2}";
        internal static string ContextMenu_EstablishStateItem => "{0} New Item...";
        internal static string ContextMenu_EstablishGroupTypeRevisionIdWithDashAndPoints => "{0} {1} - {2}...";
        internal static string ContextMenu_ViewRevisionProperties => "Properties...";
        internal static string ContextMenu_EditRevision => "Edit Revision...";
        internal static string ContextMenu_DeleteRevision => "Delete Revision...";
        internal static string ContextMenuAction_Requests => "Request";
        internal static string ContextMenuAction_Approve => "Approve";
        internal static string ContextMenuAction_Reject => "Reject";
        internal static string ContextMenuAction_Cancel => "Cancel";
        internal static string ContextMenuAction_Awaiting => "Awaiting";
        internal static string ContextMenuAction_Remind => "Remind";
        internal static string DeleteRevision_ConfirmMessage => "Are you sure you want to delete this revision?";
        internal static string DeleteLastRevision_ConfirmMessage => "This is the last revision of the item: the item is deleted too.";
        internal static string DeleteRevision_CantUndoMessage => "This cannot be undone.";
        internal static string DeleteRevision_DialogCaption => "Delete Revision";
        internal static string Text_UnableToDeleteRevision => "Unable to delete the revision";
        internal static string Text_FailedToPerformStateTransition => "Failed to perform the state transition";
        internal static string Text_CannotSendReminder => "Cannot send the reminder: the event service is not available";
    }
}
