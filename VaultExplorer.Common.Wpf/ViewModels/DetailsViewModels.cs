using System;
using System.Collections.Generic;
using System.Linq;
using DXP;
using Melnotro.Controls.Wpf;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Entities.SDK.FolderEntities;
using VaultExplorer.Common.Entities.SDK.RevisionEntities;
using VaultExplorer.Common.Framework;
using VaultExplorer.Common.NotificationEntities;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.UI;

namespace VaultExplorer.Common.Wpf.ViewModels
{
    /// <summary>
    /// The folder details pane of an explorer view: the vault folder it shows and its header.
    /// </summary>
    public class FolderDetailsViewModel : NotifyPropertyChangedBase, IFolderDetailsView
    {
        private IEDMS_Vault vault;
        private IULB_Folder folder;
        private IEDM_SearchFilter filter;
        private bool isEmptyMessageVisible;

        public string Id { get; set; }

        public IView HeaderModel { get; set; }

        public IEDMS_Vault Vault { get => vault; private set => Set(ref vault, value); }

        public IULB_Folder Folder { get => folder; private set => Set(ref folder, value); }

        public void SetState(IEDMS_Vault argVault, IULB_Folder argFolder)
        {
            SetState(argVault, argFolder, null);
        }

        /// <summary>The search whose results the folder shows; null for a vault folder.</summary>
        public IEDM_SearchFilter Filter { get => filter; private set => Set(ref filter, value); }

        public void SetState(IEDMS_Vault argVault, IULB_Folder argFolder, IEDM_SearchFilter argFilter)
        {
            Filter = argFilter;
            Vault = argVault;
            Folder = argFolder;
        }

        public FolderDetailsFrame FolderDetailsFrame { get; set; }

        public IFolderDetailsHeaderView HeaderView { get; } = new ComponentHeader();

        /// <summary>Raised by the pane when the user changes how the items are browsed.</summary>
        public event EventHandler OnBrowseOptionsChanged;

        public bool IsEmptyMessageVisible { get => isEmptyMessageVisible; private set => Set(ref isEmptyMessageVisible, value); }

        public void ShowEmptyMessage(bool show) => IsEmptyMessageVisible = show;

        /// <summary>The browse options the user set, by the GUID of the search they were set for.</summary>
        public IDictionary<string, TBrowseItemsOptionSet> UserDefinedBrowseItemsOptions { get; } = new Dictionary<string, TBrowseItemsOptionSet>(StringComparer.OrdinalIgnoreCase);

        public void SaveUserDefinedBrowseItemsOptions(IEDM_SearchFilter argFilter)
        {
            if (argFilter == null || FolderDetailsFrame?.BrowseItemsOptionSet == null)
            {
                return;
            }
            UserDefinedBrowseItemsOptions[argFilter.GetGUID() ?? string.Empty] = FolderDetailsFrame.BrowseItemsOptionSet;
        }

        public void ChangeBrowseOptions(TBrowseItemsOptionSet options)
        {
            if (FolderDetailsFrame != null)
            {
                FolderDetailsFrame.BrowseItemsOptionSet = options;
            }
            OnBrowseOptionsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The item and revisions selected in the pane's aspect.</summary>
        public IULB_Item SelectedItem { get; set; }

        public List<IULB_ItemRevision> SelectedRevisions { get; } = new List<IULB_ItemRevision>();

        public IULB_Item GetSelectedItem => SelectedItem;

        public IInterfaceList GetSelectedItems => ToList(SelectedItem == null ? new object[0] : new object[] { SelectedItem });

        public IULB_ItemRevision GetSelectedRevision => SelectedRevisions.FirstOrDefault();

        public IInterfaceList GetSelectedRevisions => ToList(SelectedRevisions);

        private static IInterfaceList ToList(IEnumerable<object> items)
        {
            var list = new InterfaceListDxp();
            foreach (var item in items)
            {
                list.Add(item);
            }
            return list;
        }
    }

    /// <summary>
    /// The revision details pane: the revision whose aspects are shown.
    /// </summary>
    public class RevisionAllDetailsViewModel : NotifyPropertyChangedBase, IRevisionDetailsView
    {
        private IULB_ItemRevision revision;
        private bool isEmptyMessageVisible;

        public IEDMS_Vault Vault { get; private set; }

        public IULB_Item Item { get; private set; }

        public IULB_ItemRevision Revision { get => revision; private set => Set(ref revision, value); }

        public void SetState(IEDMS_Vault argVault, IULB_Item argItem, IULB_ItemRevision argRevision)
        {
            Vault = argVault;
            Item = argItem;
            Revision = argRevision;
        }

        public RevisionDetailsFrame DetailsFrame { get; set; }

        public bool IsEmptyMessageVisible { get => isEmptyMessageVisible; private set => Set(ref isEmptyMessageVisible, value); }

        /// <summary>The aspects shown for the revision (one tab each), for its content type.</summary>
        public IList<AspectViewInfo> Aspects { get; private set; } = new List<AspectViewInfo>();

        public string ContentTypeGUID { get; private set; }

        public void ShowEmptyMessage(bool show) => IsEmptyMessageVisible = show;

        public void UpdateUI(IEnumerable<AspectViewInfo> viewInfos, string contentTypeGUID, VaultNotification notification)
        {
            Aspects = viewInfos.ToList();
            ContentTypeGUID = contentTypeGUID;
            SetState(notification?.Vault, notification?.Item, notification?.Revision);
            RaisePropertyChanged(nameof(Aspects));
        }
    }
}
