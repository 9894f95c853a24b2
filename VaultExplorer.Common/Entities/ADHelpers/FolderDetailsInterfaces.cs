using System.Runtime.InteropServices;

// The explorer's late-bound (IDispatch) view of the host's folder details frame, its notifications and
// the folder aspects it hosts.
namespace VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces
{
    public enum TVaultActionNotification
    {
        vanNone,
        vanRefresh,
        vanReloadView,
        vanFolderRenamed,
        vanDeleteFolder,
        vanItemCreated,
        vanItemUpdated,
        vanItemDeleted,
        vanItemRevisionCreated,
        vanItemRevisionUpdated,
        vanItemRevisionStateChanged,
        vanItemRevisionDeleted,
        vanItemRevisionRestored,
        VA_FolderSelected,
        VAULT_ACTION_NOTIFICATION_VIEW_UPDATE_TASKS,
        // Names the life cycle aspect uses: what its views did (VIEW_*) and what it reloads on (eVAN_*).
        VAULT_ACTION_NOTIFICATION_VIEW_INSERT_ITEM = vanItemCreated,
        VAULT_ACTION_NOTIFICATION_VIEW_INSERT_ITEM_REVISION = vanItemRevisionCreated,
        VAULT_ACTION_NOTIFICATION_VIEW_EDIT_ITEM_REVISION = vanItemRevisionUpdated,
        VAULT_ACTION_NOTIFICATION_VIEW_UPDATE_ITEM_REVISION = vanItemRevisionStateChanged,
        VAULT_ACTION_NOTIFICATION_VIEW_REMOVE_ITEM = vanItemDeleted,
        VAULT_ACTION_NOTIFICATION_VIEW_REMOVE_ITEM_REVISION = vanItemRevisionDeleted,
        eVAN_UpgradeRevision = vanItemRevisionCreated,
        eVAN_DeleteRevision = vanItemRevisionDeleted,
        eVAN_UpdateStatusChangeComment = vanItemRevisionStateChanged
    }

    /// <summary>A vault action the explorer broadcasts: its kind and "Name=Value|..." parameters.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVEN_Revision_VaultAction
    {
        TVaultActionNotification GetAction();
        string GetParameters();
    }

    public static class IVEN_Revision_VaultActionHelper
    {
        /// <summary>The notification's action; vanNone for no notification.</summary>
        public static TVaultActionNotification GetAction(IVEN_Revision_VaultAction notification)
        {
            return notification?.GetAction() ?? TVaultActionNotification.vanNone;
        }
    }

    public interface IVEN_Broadcaster
    {
        void BroadcastNotification(object argNotification);
    }

    public interface INotificationTransmiter
    {
        void TransmitToManager(object argNotification);
    }

    public interface IFolderDetailsFrame : INotificationTransmiter
    {
        string GetContentTypeFilter();

        /// <summary>Whether the frame lets the user place the selected items (in the active document).</summary>
        bool GetAllowPlace();

        void SetAllowPlace(bool argValue);
    }

    public interface IFolderAspectView
    {
        string GetAspectName();
        void SetAspectName(string argValue);
        void SetState(object argVault, object argFolder, object argContext);
        void SetParentFolderDetailsFrame(object argFolderDetailsFrame);
        void ReceiveNotification(object argNotification);
        bool GetHitRevision(int argX, int argY, out IULB_ItemRevision argRevision);
        object Internal_GetState_Item();
        object Internal_GetState_Items();
        object Internal_GetState_Revision();
        object Internal_GetState_Revisions();
    }

    public interface IExternalFolderAspectView
    {
        object Internal_View();
    }
}

namespace VaultExplorer.Common.Entities.SDK.Notifications
{
    using VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces;

    /// <summary>A vault action raised by the explorer's own (managed) views.</summary>
    public class RevisionVaultAction : IVEN_Revision_VaultAction, VaultExplorer.Aspect.Interfaces.IVaultExplorerNotification
    {
        public RevisionVaultAction()
        {
        }

        public RevisionVaultAction(TVaultActionNotification action, string parameters)
        {
            Action = (int)action;
            Parameters = parameters;
        }

        /// <summary>The action (a TVaultActionNotification value).</summary>
        public int Action { get; set; }

        public string Parameters { get; set; }

        /// <summary>The vault the action happened in.</summary>
        public IEDMS_Vault Vault { get; set; }

        public object Context { get; set; }

        public TVaultActionNotification GetAction() => (TVaultActionNotification)Action;

        public string GetParameters() => Parameters;
    }
}

namespace VaultExplorer.Common.Entities.SDK.Notifications
{
    /// <summary>Tells the folder details frame how many items a folder view has loaded (for its pager).</summary>
    public class FolderItemsLoaded
    {
        public int TotalItemsCount { get; set; }

        public int CurrentPageItemsCount { get; set; }

        public int CurrentPage { get; set; }
    }

    /// <summary>Tells the explorer a folder view loaded no items (nothing is selected).</summary>
    public class FolderEmptyLoaded
    {
        public FolderEmptyLoaded(string vaultGuid, string folderGuid)
        {
            VaultGUID = vaultGuid;
            FolderGUID = folderGuid;
        }

        public string VaultGUID { get; }

        public string FolderGUID { get; }
    }
}
