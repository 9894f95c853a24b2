/*
 * Backs a dialog for creating a repository, holding a vault name and the chosen repository folder.
 * Its folder command opens a browse dialog through the UI factory. The dialog starts from the
 * current folder only if the file-system service reports that it exists, and the pick is stored
 * only when the dialog returns true.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;

namespace Melnotro.Vcs.Git.UI.ViewModels
{
    public class CreateRepositoryViewModel : NotifyPropertyChangedBase, ICreateRepositoryViewModel
    {
        private readonly IFileSystemService fileSystemService;
        private readonly IUIFactory uiFactory;

        private string vaultName;
        private string selectedRepositoryFolder;

        public CreateRepositoryViewModel(
            IFileSystemService fileSystemService,
            IUIFactory uiFactory)
        {
            this.fileSystemService = fileSystemService;
            this.uiFactory = uiFactory;
            // The string command parameter is passed in but not used by the handler.
            SelectRepositoryFolderCommand = new RelayCommand<string>(OnSelectRepositoryFolder);
        }

        public string VaultName
        {
            get => vaultName;
            set => Set(ref vaultName, value);
        }

        public string SelectedRepositoryFolder
        {
            get => selectedRepositoryFolder;
            set => Set(ref selectedRepositoryFolder, value);
        }

        public ICommand SelectRepositoryFolderCommand { get; private set; }

        private void OnSelectRepositoryFolder(string p)
        {
            // A folder the service reports as absent seeds the dialog with an empty path instead.
            string defaultFolderPath = fileSystemService.IsDirectoryExists(SelectedRepositoryFolder) ? SelectedRepositoryFolder : string.Empty;

            if (uiFactory.ShowFolderBrowserDialog(ref defaultFolderPath))
            {
                SelectedRepositoryFolder = defaultFolderPath;
            }
        }
    }
}
