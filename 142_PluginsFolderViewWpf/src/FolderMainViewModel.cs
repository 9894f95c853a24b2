/*
 * Backs the folder screen with two sub-models, folder details and revision details, plus a
 * change-notifying flag for whether revision details are visible. The id and the header are not
 * stored here; they are read from, and written to, the folder-details model. The interface members
 * are implemented explicitly, so IFolderViewMain callers get the sub-models only as their
 * interface types and change the flag only through the three show and hide methods.
 */
using Melnotro.Controls.Wpf.Command;
using Melnotro.Controls.Wpf;
using System.Windows;
using VaultExplorer.Common.Interfaces;
using VaultExplorer.Common.Interfaces.UI;
using VaultExplorer.Common.Wpf.ViewModels;

namespace Plugins.FolderView.Wpf
{
    public class FolderMainViewModel : NotifyPropertyChangedBase, IFolderViewMain
    {
        public object ViewContent { get; internal set; }

        public FolderDetailsViewModel FolderDetails { get; } = new VaultExplorer.Common.Wpf.ViewModels.FolderDetailsViewModel();
        public RevisionAllDetailsViewModel RevisionDetails { get; } = new VaultExplorer.Common.Wpf.ViewModels.RevisionAllDetailsViewModel();

        public IView HeaderView => FolderDetails.HeaderModel;

        public string Id
        {
            get => FolderDetails.Id;
            set { FolderDetails.Id = value; }
        }

        private bool isRevisionDetailsVisible = true;
        public bool IsRevisionDetailsVisible { get => isRevisionDetailsVisible; set => Set(ref isRevisionDetailsVisible, value); }
        IFolderDetailsView IFolderViewMain.FolderDetailsView => FolderDetails;
        IRevisionDetailsView IFolderViewMain.RevisionDetailsView => RevisionDetails;

        void IFolderViewMain.HideRevisionDetails()
        {
            IsRevisionDetailsVisible = false;
        }

        void IFolderViewMain.ShowHideRevisionDetails()
        {
            // The flag starts true, so a first call with no other change hides revision details.
            IsRevisionDetailsVisible = !IsRevisionDetailsVisible;
        }

        void IFolderViewMain.ShowRevisionDetails()
        {
            IsRevisionDetailsVisible = true;
        }
    }
}
