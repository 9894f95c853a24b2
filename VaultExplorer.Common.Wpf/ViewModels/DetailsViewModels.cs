using Melnotro.Controls.Wpf;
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

        public string Id { get; set; }

        public IView HeaderModel { get; set; }

        public IEDMS_Vault Vault { get => vault; private set => Set(ref vault, value); }

        public IULB_Folder Folder { get => folder; private set => Set(ref folder, value); }

        public void SetState(IEDMS_Vault argVault, IULB_Folder argFolder)
        {
            Vault = argVault;
            Folder = argFolder;
        }
    }

    /// <summary>
    /// The revision details pane: the revision whose aspects are shown.
    /// </summary>
    public class RevisionAllDetailsViewModel : NotifyPropertyChangedBase, IRevisionDetailsView
    {
        private IULB_ItemRevision revision;

        public IEDMS_Vault Vault { get; private set; }

        public IULB_Item Item { get; private set; }

        public IULB_ItemRevision Revision { get => revision; private set => Set(ref revision, value); }

        public void SetState(IEDMS_Vault argVault, IULB_Item argItem, IULB_ItemRevision argRevision)
        {
            Vault = argVault;
            Item = argItem;
            Revision = argRevision;
        }
    }
}
