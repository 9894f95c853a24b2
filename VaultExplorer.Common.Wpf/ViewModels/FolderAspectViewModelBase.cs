using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.ColumnSettings;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Entities.ADHelpers.FolderDetails.Interfaces;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.Entities.SDK.Notifications;
using VaultExplorer.Common.EventArguments;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf.Commands;

namespace VaultExplorer.Common.Wpf.ViewModels
{
    /// <summary>
    /// Base of the folder aspects' view models: the vault folder the explorer shows, the request context
    /// with its navigation parameters ("Nav_..."), the pending vault requests, and the notifications the
    /// aspect sends back through its broadcaster.
    /// </summary>
    public abstract class FolderAspectViewModelBase : NotifyPropertyChangedBase, System.ComponentModel.Composition.IPartImportsSatisfiedNotification
    {
        private IEDMS_Vault vault;
        private IULB_Folder folder;

        public string AspectName { get; set; }

        public IVEN_Broadcaster Broadcaster { get; set; }

        public IFolderDetailsFrame FolderDetailsFrame { get; set; }

        public IEDMS_Vault Vault { get => vault; protected set => Set(ref vault, value); }

        public IULB_Folder Folder { get => folder; protected set => Set(ref folder, value); }

        public IEDM_AsyncContext Context { get; protected set; }

        protected BusyMonitor ColumnsUpdateMonitor { get; } = new BusyMonitor();

        protected AsyncResultList AsyncResultList { get; } = new AsyncResultList();

        public virtual Task SetState(IEDMS_Vault vault, IULB_Folder folder, IEDM_AsyncContext context)
        {
            Vault = vault;
            Folder = folder;
            Context = context;
            return Task.FromResult(true);
        }

        /// <summary>Shows the folder again.</summary>
        public virtual Task Reload() => SetState(Vault, Folder, Context);

        public abstract Task Reload(object argNotification);

        /// <summary>Called once the composition service has set the view model's imports.</summary>
        public virtual void OnSatisfyImports()
        {
        }

        void System.ComponentModel.Composition.IPartImportsSatisfiedNotification.OnImportsSatisfied() => OnSatisfyImports();

        /// <summary>The native revision a grid row shows.</summary>
        public virtual IULB_ItemRevision GetRevisionFromItem(object item) => item as IULB_ItemRevision;

        /// <summary>The vault, item and revision GUIDs of the selected row, for navigating to it.</summary>
        protected virtual bool GetItemNavigateToIDs(out string vaultID, out string itemID, out string revisionID)
        {
            var revision = GetSelectedNativeRevision();
            vaultID = Vault?.GetVaultGUID();
            itemID = GetSelectedNativeItem()?.GetGUID();
            revisionID = revision?.GetGUID();
            return !string.IsNullOrWhiteSpace(vaultID) && !string.IsNullOrWhiteSpace(revisionID);
        }

        public virtual void ProcessDeleteItems(object argNotification)
        {
        }

        public virtual void ProcessDeleteRevision(IVEN_Revision_VaultAction notification)
        {
        }

        public virtual void Refresh()
        {
        }

        public abstract InterfaceListDxp GetNativeItems();

        public abstract InterfaceListDxp GetNativeRevisions();

        public abstract IULB_Item GetSelectedNativeItem();

        public abstract IULB_ItemRevision GetSelectedNativeRevision();

        protected abstract IEDMS_GridDataProvider CreateAndInitExportDataProvider();

        /// <summary>Actions after which a folder's items must be read again.</summary>
        public static bool IsVaultItemOrRevisionChanged(TVaultActionNotification action)
        {
            switch (action)
            {
                case TVaultActionNotification.vanItemCreated:
                case TVaultActionNotification.vanItemUpdated:
                case TVaultActionNotification.vanItemDeleted:
                case TVaultActionNotification.vanItemRevisionCreated:
                case TVaultActionNotification.vanItemRevisionUpdated:
                case TVaultActionNotification.vanItemRevisionStateChanged:
                case TVaultActionNotification.vanItemRevisionDeleted:
                case TVaultActionNotification.vanItemRevisionRestored:
                    return true;
                default:
                    return false;
            }
        }

        protected IEDM_AsyncCallback CreateCallback(EventHandler<AsyncCallbackEventArgs> handler)
        {
            var callback = new AsyncCallbackDXP();
            callback.OnRecieveResult += handler;
            return callback;
        }

        /// <summary>Tells the explorer which item and revision are selected (it shows their details).</summary>
        protected void SendNotificationFolderSelected(IULB_Item item, IULB_ItemRevision revision)
        {
            var parameters = $"VaultGUID={Vault?.GetVaultGUID()}|FolderGUID={Folder?.GetGUID()}|ItemGUID={item?.GetGUID()}|RevisionGUID={revision?.GetGUID()}";
            Broadcaster?.BroadcastNotification(new RevisionVaultAction(TVaultActionNotification.VA_FolderSelected, parameters));
        }

        /// <summary>The host asked to show one item (or revision) of the folder.</summary>
        protected bool IsNavigationOptionFilteredSet(IEDM_AsyncContext context)
        {
            return !string.IsNullOrWhiteSpace(context?.GetParameter("Nav_FocusItemGUID", string.Empty))
                || !string.IsNullOrWhiteSpace(context?.GetParameter("Nav_FocusRevisionGUID", string.Empty));
        }

        /// <summary>The frame lets the user place the selected items.</summary>
        protected bool AllowPlace => FolderDetailsFrame?.GetAllowPlace() ?? false;

        protected static string GetFocusedRevisionID(IEDM_AsyncContext context)
        {
            return context?.GetParameter("Nav_FocusRevisionGUID", string.Empty)?.Trim();
        }

        /// <summary>Tells the explorer the folder shows no items (so no item is selected).</summary>
        protected void SendNotificationEmptyFolderLoaded()
        {
            FolderDetailsFrame?.TransmitToManager(new FolderEmptyLoaded(Vault?.GetVaultGUID(), Folder?.GetGUID()));
        }

        /// <summary>Asks the host to place the selected revision in the active document.</summary>
        protected void DoPlaceSelection(object args)
        {
            var revision = GetSelectedNativeRevision();
            if (revision == null || !AllowPlace)
            {
                return;
            }
            var parameters = $"VaultGUID={Vault?.GetVaultGUID()}|ItemGUID={GetSelectedNativeItem()?.GetGUID()}|RevisionGUID={revision.GetGUID()}";
            DXP.GlobalVars.Client?.GetCommandLauncher().LaunchCommand("WorkspaceManager:PlaceItemRevision", ref parameters);
        }

        protected string GetFocusedItemID(IEDM_AsyncContext context)
        {
            return context?.GetParameter("Nav_FocusItemGUID", string.Empty)?.Trim();
        }

        protected IULB_Item GetFirstItemByGuid(string itemGuid, IEDMS_Vault vault, IEDM_AsyncContext context, Rt_EDMS.TEDMS_GetOptions options)
        {
            return string.IsNullOrWhiteSpace(itemGuid) ? null : vault?.ItemByGUID(itemGuid);
        }

        /// <summary>A forced refresh ("Nav_ForceRefresh") reads the items from the server rather than the cache.</summary>
        protected Rt_EDMS.TEDMS_GetOptions GetItemOptions()
        {
            bool.TryParse(Context?.GetParameter("Nav_ForceRefresh", bool.FalseString), out var refresh);
            return refresh ? Rt_EDMS.TEDMS_GetOptions.cwcgo_Refresh : new Rt_EDMS.TEDMS_GetOptions();
        }

        /// <summary>Planned revisions are left out of folder views unless the host asks to show them ("Nav_ShowPlannedRevisions").</summary>
        protected bool NeedExcludePlannedRevisions(bool forSearch)
        {
            bool.TryParse(Context?.GetParameter("Nav_ShowPlannedRevisions", bool.FalseString), out var show);
            return !forSearch && !show;
        }

        /// <summary>Asks the host to clone the selected revision into a new item.</summary>
        protected void DoCloneItemRevision(object args)
        {
            var revision = GetSelectedNativeRevision();
            if (revision == null)
            {
                return;
            }
            var parameters = $"VaultGUID={Vault?.GetVaultGUID()}|FolderGUID={Folder?.GetGUID()}|RevisionGUID={revision.GetGUID()}";
            DXP.GlobalVars.Client?.GetCommandLauncher().LaunchCommand("WorkspaceManager:CloneItemRevision", ref parameters);
        }

        protected virtual void DoProcessSelectionChanged(GridCommandParameterBase parameter)
        {
        }

        protected virtual void SelectColumnsImpl()
        {
        }

        protected virtual void PersistChangedColumnsImpl(IEnumerable<ColumnVisibilityViewModel> orderedColumns)
        {
        }

        protected void ShowSelectColumnsPopup(Point screenPosition)
        {
            ShowPopup(screenPosition, "Select Columns...", SelectColumnsImpl);
        }

        protected void ShowExportDataPopup(Point screenPosition)
        {
            ShowPopup(screenPosition, "Export...", () => ExportDataImpl(screenPosition, false));
        }

        protected void ShowAddNewItemPopup(Point screenPosition)
        {
            ShowAddNewItemPopupImpl(screenPosition, false);
        }

        protected void ShowAddNewItemPopup(Point screenPosition, bool addNavigateToItem)
        {
            ShowAddNewItemPopupImpl(screenPosition, addNavigateToItem);
        }

        /// <summary>Asks the host to create an item in the folder (and to show it when addNavigateToItem).</summary>
        protected virtual void ShowAddNewItemPopupImpl(Point screenPosition, bool addNavigateToItem)
        {
            var parameters = $"VaultGUID={Vault?.GetVaultGUID()}|FolderGUID={Folder?.GetGUID()}|NavigateTo={addNavigateToItem}";
            DXP.GlobalVars.Client?.GetCommandLauncher().LaunchCommand("WorkspaceManager:CreateItem", ref parameters);
        }

        /// <summary>Writes the grid's rows (shown columns, tab separated) to a file the user picks.</summary>
        protected virtual void ExportDataImpl(Point screenPosition, bool addNavigateToItem)
        {
            if (!(CreateAndInitExportDataProvider() is GridViewDataProvider provider))
            {
                return;
            }
            RevisionAspectGridViewModelBase.ExportRows(provider);
        }

        private static void ShowPopup(Point screenPosition, string header, Action action)
        {
            var item = new System.Windows.Controls.MenuItem { Header = header };
            item.Click += (sender, e) => action();
            var menu = new System.Windows.Controls.ContextMenu { Placement = System.Windows.Controls.Primitives.PlacementMode.AbsolutePoint, HorizontalOffset = screenPosition.X, VerticalOffset = screenPosition.Y };
            menu.Items.Add(item);
            menu.IsOpen = true;
        }
    }
}

namespace VaultExplorer.Common.Wpf.Classes
{
    using System.Collections.Generic;
    using System.Linq;
    using Melnotro.Controls.Wpf;
    using Melnotro.Controls.Wpf.ColumnSettings;

    /// <summary>The column chooser of the explorer's grids.</summary>
    public static class ColumnsConfigurationService
    {
        /// <summary>Lets the user choose the shown columns; true when the choice changed them.</summary>
        public static bool ConfigureSelectedColumns(IEnumerable<ColumnVisibilityViewModel> columns, IEDMS_Vault vault)
        {
            columns = columns.ToList();
            var before = columns.Select(c => c.VisibleIndex).ToList();
            if (!SelectColumns.ShowDialog(columns))
            {
                return false;
            }
            foreach (var column in columns)
            {
                column.Visible = column.VisibleIndex >= 0;
            }
            return !before.SequenceEqual(columns.Select(c => c.VisibleIndex));
        }
    }
}
