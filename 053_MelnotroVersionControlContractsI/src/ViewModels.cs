using System;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Models;
using RT_ClientServerInterface;
using RT_VcsInterfaces;

// View model and view contracts of the Storage Manager panel, the history views and the
// preferences pages (implemented in 109); members are those the callers use.
namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// Commands that the panel's context menu and the host's command proxy share.
    /// </summary>
    public interface ICombinedCommandProxyHandler
    {
        ICommand CompareCommand { get; }
        ICommand DeleteVersionCommand { get; }
        ICommand LabelVersionCommand { get; }
        ICommand LocalRevertCommand { get; }
        ICommand OpenVersionCommand { get; }
        bool ShowAutobackups { get; }
    }

    public interface IContextMenuHandler
    {
    }

    public interface IAddressBarViewModel
    {
        string CurrentFolder { get; set; }
        bool DocumentIsSVNDBLibRelated { get; set; }
        bool HideProjectFilesNotInProject { get; }
        event EventHandler<ValueChangedEventArgs<bool>> HideProjectFilesNotInProjectChanged;
    }

    public interface ILocalHistoryViewModel
    {
        string CurrentFileName { get; }
        bool ShowAutobackups { get; set; }
        bool AsDialog { get; set; }
        void Refresh(string fileName);
        void Clear();
    }

    public interface ILocalHistoryDialogViewModel
    {
        ILocalHistoryViewModel LocalHistoryViewModel { get; }
        event EventHandler CloseDialog;
    }

    public interface ILocalHistoryDialog
    {
        void Show();
    }

    public interface ILocalHistoryView
    {
    }

    public interface IRevisionsHistoryViewModel : INotificationHandler
    {
        ICommand CompareCommand { get; }
        ICommand OpenRevisionCommand { get; }
        string CurrentFileName { get; }
        void FocusProject(IVcsProject vcsProject);
        void Refresh(string fileName);
        void RevisionsChanged(string[] fileNames);
    }

    public interface ICombinedHistoryViewModel : ICombinedCommandProxyHandler, INotificationHandler
    {
        new bool ShowAutobackups { get; set; }
        void Refresh(string fileName);
        void RevisionsChanged(string[] fileNames);
    }

    public interface IFilesInProjectViewModel
    {
    }

    public interface ISVNDBLibDocumentViewModel
    {
    }

    public interface IPurgeHistoryConfirmationViewModel : Melnotro.Dxp.Classes.Wpf.IDialogViewModel
    {
        PurgeHistoryData PurgeData { get; }
    }

    public interface IQueryLabelViewModel : Melnotro.Dxp.Classes.Wpf.IDialogViewModel
    {
        string NewLabel { get; set; }
    }

    public interface IQueryLabelView
    {
    }

    /// <summary>
    /// A preferences page's view model, given the page it drives.
    /// </summary>
    public interface IPreferencesViewModel
    {
        void SetView(UserControl view);
    }

    public interface IPreferencesVersionControlViewModel : IPreferencesViewModel
    {
    }

    public interface IPreferencesDesignRepositoriesViewModel : IPreferencesViewModel
    {
    }

    public interface IPreferencesLocalHistoryViewModel : IPreferencesViewModel
    {
    }

    public interface IPreferencesSvnLibrariesViewModel : IPreferencesViewModel
    {
    }

    public interface IPreferencesVersionControlView
    {
    }

    public interface IPreferencesDesignRepositoriesView
    {
    }

    public interface IPreferencesLocalHistoryView
    {
    }

    public interface IPreferencesSvnLibrariesView
    {
    }

    /// <summary>
    /// The Storage Manager panel as the host's commands reach it.
    /// </summary>
    public interface IStorageManagerCommandProxy
    {
        bool IsClassicView { get; set; }
        bool ShowAutobackups { get; set; }
        bool CanCompareHistory();
        bool CanCompareRevisions();
        bool CanCopy();
        bool CanCreateNewFolder();
        bool CanDeleteFolder();
        bool CanDeleteVersion();
        bool CanLabelVersion();
        bool CanLocalRevert();
        bool CanOpenRevision();
        bool CanOpenVersion();
        bool CanPaste();
        bool CanPurgeHistory();
        bool CanRenameFile();
        bool CanRenameFolder();
        void CompareHistory(bool useCopperCompareMode);
        bool CompareHistoryCommandVisible(bool useCopperCompareMode);
        void CompareRevisions(bool useCopperCompareMode);
        bool CompareRevisionsCommandVisible(bool useCopperCompareMode);
        void Copy();
        void CreateNewFolder();
        void DeleteFolder();
        void DeleteVersion();
        RT_VCSFileNames.IVcsFileNames GetFocusedFile();
        RT_VCSFileNames.IVcsFileNames GetFocusedFolder();
        IVcsProject GetFocusedVcsProject();
        RT_VCSFileNames.IVcsFileNames GetSelectedFolders();
        RT_VCSFileNames.IVcsFileNames GetSelectedObjects();
        void LabelVersion();
        void LocalRevert();
        void OpenObjects(StringBuilder args);
        void OpenRevision();
        void OpenStorageManager();
        void OpenVersion();
        void Paste();
        void PurgeHistory();
        void Refresh(bool forced = false);
        void StartEditingFile(string filePath);
        void StartEditingFolder(string folderPath);
    }
}

namespace Melnotro.VersionControl.Contracts.Interfaces.ViewModels
{
    public interface IFoldersViewModel : INotificationHandler
    {
        string Caption { get; set; }
        string CurrentProjectFullPath { get; set; }
        bool DocumentIsSVNDBLibRelated { get; set; }
        string FreeDocument { get; set; }
        bool IsFocused { get; }
        bool IsInEditMode { get; set; }
        ObservableItemsCollection<FolderModel> Folders { get; }
        FolderModel SelectedFolder { get; }
        ObservableItemsCollection<FolderModel> SelectedFolders { get; }
        event EventHandler<ValueChangedEventArgs<FolderModel>> SelectedFolderChanged;
        bool CanCopyFolders();
        bool CanDeleteFolder();
        bool CanRenameFolder();
        void ClearFolders();
        void CopyFolders();
        void CreateSubFolder();
        void DeleteFolder();
        FolderModel GetFolderByPath(string folderPath);
        void LocationInRepositoryChanged(string[] fileNames);
        bool Paste();
        void Refresh(bool forced = false);
        void RefreshDirectoryTree();
        void StatusChanged(string[] fileNames);
    }

    public interface IFilesViewModel : INotificationHandler
    {
        string CurrentDocument { get; set; }
        string CurrentFolder { get; }
        FolderModel CurrentFolderModel { get; set; }
        string CurrentProjectFullPath { get; set; }
        bool DocumentIsSVNDBLibRelated { get; set; }
        ObservableItemsCollection<FileModel> Files { get; }
        bool HideProjectFilesNotInProject { get; set; }
        bool IsFocused { get; }
        bool IsInEditMode { get; set; }
        ObservableItemsCollection<FileModel> SelectedFiles { get; }
        event EventHandler<ValueChangedEventArgs<FileModel>> SelectedFileChanged;
        void BeginUpdate();
        void EndUpdate();
        bool CanCopyFiles();
        bool CanRenameFiles();
        void CopyFiles();
        void FilesDeleted(string[] fileNames);
        void InitFolders(IFoldersViewModel foldersViewModel);
        void OpenObjects(StringBuilder args);
        void Refresh(bool forced = false);
        void ShowFreeDocumentFile(string filePath);
        void StatusChanged(string[] fileNames);
    }

    public interface IStorageManagerViewModel
    {
    }
}

namespace Melnotro.VersionControl.Contracts.Interfaces.Views
{
    public interface IAddProjectToVcsView
    {
    }

    public interface ICheckoutView
    {
    }

    public interface IEditCommentView
    {
    }

    public interface IImportToVcsView
    {
    }

    public interface IYesAllNoDialogView
    {
    }
}

namespace Melnotro.VersionControl.Contracts.Interfaces.Dialogs
{
    public interface IPurgeHistoryConfirmationDialog : Melnotro.Dxp.Interfaces.IWpfServerDialog
    {
        PurgeHistoryData PurgeData { get; }
    }

    public interface IPurgeHistoryConfirmationView
    {
    }
}

namespace Melnotro.VersionControl.Contracts.Interfaces.Tree
{
    /// <summary>
    /// A placeholder tree item shown while the real children are loaded.
    /// </summary>
    public interface IPreviewTreeItem
    {
    }
}
