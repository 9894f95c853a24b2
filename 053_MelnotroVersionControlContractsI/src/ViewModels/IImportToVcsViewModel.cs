using System;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Contracts.Interfaces.ViewModels
{
    /// <summary>
    /// View model behind IImportToVcsDialog.
    /// </summary>
    public interface IImportToVcsViewModel : IDialogViewModel
    {
        Repository SelectedDesignVault { get; }
        string ProjectName { get; set; }

        /// <summary>
        /// When false, the repository preset through SetSelectedRepository cannot be changed.
        /// </summary>
        Boolean AllowChangeVault { get; set; }

        void SetSelectedRepository(Repository repository);

        // Returns the Version Control local path where the VCS project will be created
        String GetSelectedPath();

        /// <summary>
        /// Creates the project folder on disk under the selected path.
        /// </summary>
        void CreateProjectFolder();
    }
}
