using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Melnotro.Controls.Wpf.ColumnSettings;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Entities.SDK;
using VaultExplorer.Common.Services;
using VaultExplorer.Common.Utils;
using VaultExplorer.Common.Wpf.Classes;

namespace VaultExplorer.Common.Wpf.ViewModels
{
    public static class AspectViewModelBase
    {
        /// <summary>The first revision the vault gives for the item with the options (waits for the vault).</summary>
        public static IULB_ItemRevision GetFirstItemRevisionByGuid(string itemGuid, IEDMS_Vault vault, IEDM_AsyncContext context, DXP.TEDMS_GetOption[] options)
        {
            if (vault == null || string.IsNullOrWhiteSpace(itemGuid))
            {
                return null;
            }
            var result = DXP.IEDMS_VaultHelper.GetItemsByGUID(vault, itemGuid, new DXP.TEDMS_GetOptionSet(options), new DXP.TEDMS_VaultFlagSet(DXP.TEDMS_VaultFlag.edmsWait), null, context);
            return result?.GetResult()?.GetSuccess() == true ? result.GetFirstItemRevision() : null;
        }
    }

    /// <summary>
    /// Base of the revision aspects that show their rows in a grid: the grid's columns as the user
    /// chose them (per vault), the summary of the rows by content type, and the rows' context menu
    /// (navigate, edit, history, export).
    /// </summary>
    public abstract class RevisionAspectGridViewModelBase : RevisionAspectViewModelBase
    {
        protected abstract string ColumnsSettingsKeyForItems { get; }

        /// <summary>Where the grid's column choice is kept: per vault, under the grid's key.</summary>
        protected string ColumnsSettingsID => string.IsNullOrEmpty(VaultID) ? null : VaultID + "." + ColumnsSettingsKeyForItems;

        protected abstract IList<string> ColumnsDefaultNames { get; }

        protected abstract IEDMS_GridDataProvider CreateAndInitExportDataProvider();

        protected virtual void SelectColumnsImpl()
        {
        }

        /// <summary>The content type of a row that counts in the summary; false for rows that do not count.</summary>
        protected virtual bool TryGetContentType<TItem>(TItem item, out string contentType) where TItem : VaultExplorer.Common.Interfaces.IContentTypeGUIDProvider
        {
            contentType = string.Empty;
            return false;
        }

        protected virtual string ConvertContentTypeGUIDToFriendlyName(string contentTypeGUID)
        {
            var name = string.IsNullOrEmpty(contentTypeGUID) ? null : EDesignData?.GetContentTypeCodeFromContentTypeGUID(contentTypeGUID);
            return string.IsNullOrWhiteSpace(name) ? contentTypeGUID : name;
        }

        /// <summary>The explorer deleted these items.</summary>
        public virtual void NotifyItemsDeleted(List<string> itemGuids)
        {
        }

        protected virtual bool GetItemNavigateToIDs(out string vaultID, out string itemID, out string revisionID)
        {
            vaultID = itemID = revisionID = string.Empty;
            return false;
        }

        /// <summary>Shows the selected row's item (or revision) in the explorer.</summary>
        public virtual void DoNavigateTo(object args)
        {
            if (!GetItemNavigateToIDs(out var vaultID, out var itemID, out var revisionID))
            {
                return;
            }
            DXP.IEDesignDataInterfaceHelper.GetState_ReleaseManager(EDesignData)?.ShowInVaultExplorer(vaultID, string.Empty, itemID, revisionID);
        }

        protected void UpdateFrameSummary()
        {
            RevisionDetailsFrame?.SetOnSummaryFrame_UpdateAspectSummary(AspectName);
        }

        /// <summary>"2 Component, 1 Project": the counted rows (those passing the filter) by content type.</summary>
        protected string ComputeSummaryString<TItem>(IEnumerable<TItem> items, Func<TItem, bool> filter) where TItem : VaultExplorer.Common.Interfaces.IContentTypeGUIDProvider
        {
            var counts = new List<KeyValuePair<string, int>>();
            foreach (var item in items.Where(i => filter == null || filter(i)))
            {
                if (!TryGetContentType(item, out var contentType))
                {
                    continue;
                }
                var name = ConvertContentTypeGUIDToFriendlyName(contentType);
                var index = counts.FindIndex(c => c.Key == name);
                if (index < 0)
                {
                    counts.Add(new KeyValuePair<string, int>(name, 1));
                }
                else
                {
                    counts[index] = new KeyValuePair<string, int>(name, counts[index].Value + 1);
                }
            }
            return string.Join(", ", counts.Select(c => string.IsNullOrEmpty(c.Key) ? c.Value.ToString() : c.Value + " " + c.Key));
        }

        /// <summary>Shows the columns the user chose for this grid in this vault (else the default ones), in that order.</summary>
        protected void ApplyColumnsVisibilityPreferencesCore(IEnumerable<ColumnVisibilityViewModel> columns)
        {
            var visible = UserPreferencesService.GetVisibleColumns(Vault?.GetVaultGUID() ?? string.Empty, ColumnsSettingsKeyForItems, Vault, ColumnsDefaultNames);
            foreach (var column in columns)
            {
                column.VisibleIndex = visible.IndexOf(column.FieldName);
                column.Visible = column.VisibleIndex >= 0;
            }
        }

        /// <summary>Lets the user choose the columns and keeps the choice for this grid and vault.</summary>
        protected void SelectColumnsCore(IEnumerable<ColumnVisibilityViewModel> columns)
        {
            var list = columns.ToList();
            if (ColumnsConfigurationService.ConfigureSelectedColumns(list, Vault))
            {
                UserPreferencesService.SetVisibleColumns(Vault?.GetVaultGUID() ?? string.Empty, ColumnsSettingsKeyForItems, list.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Select(c => c.FieldName));
            }
        }

        protected void ShowSelectColumnsPopup(Point screenPosition)
        {
            var popup = CreateNewPopup();
            popup.AddItem("Select Columns...", SelectColumnsImpl);
            popup.Show(screenPosition);
        }

        protected VaultAspectItemsPopup CreateNewPopup() => new VaultAspectItemsPopup();

        protected void AddNavigateToMenuItemToPopup(Rt_EDesignData.IEDesignData_VaultAspectItemsPopup popup, string hrid)
        {
            (popup as VaultAspectItemsPopup)?.AddItem("Navigate to " + hrid, () => DoNavigateTo(null));
        }

        /// <summary>The folder of the focused revision (else of the first item), in its vault.</summary>
        protected IULB_Folder GetItemsFolder(InterfaceListDxp items, IULB_ItemRevision focusedRevision, IEDMS_Vault vault, bool useItemFolder)
        {
            var folderGuid = focusedRevision?.GetFolderGUID();
            if (string.IsNullOrEmpty(folderGuid) && (useItemFolder || focusedRevision == null))
            {
                folderGuid = items?.AsEnumerable<IULB_Item>().FirstOrDefault()?.GetFolderGUID();
            }
            return vault == null || string.IsNullOrEmpty(folderGuid) ? null : vault.FolderByGUID(folderGuid);
        }

        /// <summary>
        /// The rows' context menu: the popup's own entries, then edit and clone of a single revision,
        /// the history of a single item, and the export of the grid's rows.
        /// </summary>
        protected void ShowPopupExCore(Point screenPosition, Rt_EDesignData.IEDesignData_VaultAspectItemsPopup popup, IEDMS_GridDataProvider dataProvider, IEDMS_Vault vault,
            IULB_Folder folder, InterfaceListDxp items, InterfaceListDxp revisions, bool allowBatchEdit = false, string caption = null)
        {
            var menu = popup as VaultAspectItemsPopup ?? new VaultAspectItemsPopup();
            var item = items?.GetCount() == 1 ? items.AsEnumerable<IULB_Item>().First() : null;
            var revision = revisions?.GetCount() == 1 ? revisions.AsEnumerable<IULB_ItemRevision>().First() : null;
            if (vault != null && revision != null && popup.CanEditItemRevision(vault, folder, revision))
            {
                menu.AddItem("Edit...", () => popup.EditItemRevision(vault, folder, item, revision));
            }
            if (vault != null && revision != null && popup.CanCloneItemRevision(vault, folder, revision))
            {
                menu.AddItem("Clone...", () => popup.CloneItemRevision(vault, folder, item, revision));
            }
            if (allowBatchEdit && vault != null && revisions?.GetCount() > 1)
            {
                menu.AddItem("Batch Edit...", () => popup.BatchEditItemRevision(vault, folder, items, revisions));
            }
            if (vault != null && item != null)
            {
                menu.AddItem("Item History", () => popup.OpenItemHistory(vault, item.GetGUID()));
            }
            if (dataProvider is GridViewDataProvider provider)
            {
                menu.AddItem(string.IsNullOrEmpty(caption) ? "Export..." : caption, () => ExportRows(provider));
            }
            menu.Show(screenPosition);
        }

        /// <summary>Writes the grid's rows (shown columns, tab separated) to a file the user picks.</summary>
        internal static void ExportRows(GridViewDataProvider provider)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { Filter = "Text (*.txt)|*.txt|All files (*.*)|*.*" };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            var lines = new List<string> { string.Join("\t", provider.VisibleColumns()) };
            provider.LoadData((sender, row) => lines.Add(string.Join("\t", row.Values)));
            File.WriteAllLines(dialog.FileName, lines);
        }
    }

    /// <summary>
    /// The context menu of an aspect's rows: its entries, and the item actions, which the host runs
    /// (WorkspaceManager commands).
    /// </summary>
    public class VaultAspectItemsPopup : Rt_EDesignData.IEDesignData_VaultAspectItemsPopup
    {
        private readonly List<KeyValuePair<string, Action>> entries = new List<KeyValuePair<string, Action>>();

        public void AddItem(string header, Action action)
        {
            entries.Add(new KeyValuePair<string, Action>(header, action));
        }

        public void Show(Point screenPosition)
        {
            var menu = new System.Windows.Controls.ContextMenu { Placement = System.Windows.Controls.Primitives.PlacementMode.AbsolutePoint, HorizontalOffset = screenPosition.X, VerticalOffset = screenPosition.Y };
            foreach (var entry in entries)
            {
                var item = new System.Windows.Controls.MenuItem { Header = entry.Key };
                var action = entry.Value;
                item.Click += (sender, e) => action();
                menu.Items.Add(item);
            }
            menu.IsOpen = true;
        }

        public void BatchEditItemRevision(IEDMS_Vault argVault, IULB_Folder argFolder, object argItems, object argRevisions)
        {
            var guids = (argRevisions as IInterfaceList).AsEnumerable<IULB_ItemRevision>().Select(r => r.GetGUID());
            Launch("BatchEditItemRevisions", $"VaultGUID={argVault.GetVaultGUID()}|FolderGUID={argFolder?.GetGUID()}|RevisionGUIDs={string.Join(";", guids)}");
        }

        /// <summary>A revision can be edited or cloned when the host has its vault's session.</summary>
        public bool CanCloneItemRevision(IEDMS_Vault argVault, IULB_Folder argFolder, IULB_ItemRevision argRevision) => argRevision != null && argVault.IsVaultSessionStarted();

        public bool CanEditItemRevision(IEDMS_Vault argVault, IULB_Folder argFolder, IULB_ItemRevision argRevision) => argRevision != null && argVault.IsVaultSessionStarted();

        public void CloneItemRevision(IEDMS_Vault argVault, IULB_Folder argFolder, IULB_Item argItem, IULB_ItemRevision argItemRevision)
        {
            Launch("CloneItemRevision", $"VaultGUID={argVault.GetVaultGUID()}|FolderGUID={argFolder?.GetGUID()}|RevisionGUID={argItemRevision.GetGUID()}");
        }

        public void EditItemRevision(IEDMS_Vault argVault, IULB_Folder argFolder, IULB_Item argItem, IULB_ItemRevision argRevision)
        {
            Launch("EditItemRevision", $"VaultGUID={argVault.GetVaultGUID()}|FolderGUID={argFolder?.GetGUID()}|ItemGUID={argItem?.GetGUID()}|RevisionGUID={argRevision.GetGUID()}");
        }

        /// <summary>Asks the host to place the revision in the active document.</summary>
        public void PlaceItemRevision(IEDMS_Vault argVault, IULB_ItemRevision argRevision)
        {
            Launch("PlaceItemRevision", $"VaultGUID={argVault.GetVaultGUID()}|ItemGUID={argRevision.GetItemGUID()}|RevisionGUID={argRevision.GetGUID()}");
        }

        public void OpenItemHistory(IEDMS_Vault argVault, string argItemGuid)
        {
            Launch("ItemHistory", $"VaultGUID={argVault.GetVaultGUID()}|ItemGUID={argItemGuid}");
        }

        public void CreateAndEditItem(IEDMS_Vault argVault, IULB_Folder argFolder, string argContentTypeGuid, object argParameters)
        {
            Launch("CreateItem", $"VaultGUID={argVault.GetVaultGUID()}|FolderGUID={argFolder?.GetGUID()}|ContentTypeGUID={argContentTypeGuid}");
        }

        /// <summary>Exports the rows of the grid exporter the parameters name ("GridExporter").</summary>
        public void ExportData(Rt_EDMS.IEDMS_NamedInterfaceList argParameters)
        {
            var exporter = argParameters.AsEnumerable<Rt_EDMS.IEDMS_PairNamedInterface>().FirstOrDefault(p => p.GetName() == "GridExporter")?.GetValue();
            if (exporter is GridViewDataProvider provider)
            {
                RevisionAspectGridViewModelBase.ExportRows(provider);
            }
        }

        private static void Launch(string process, string parameters)
        {
            DXP.GlobalVars.Client?.GetCommandLauncher().LaunchCommand("WorkspaceManager:" + process, ref parameters);
        }
    }
}
