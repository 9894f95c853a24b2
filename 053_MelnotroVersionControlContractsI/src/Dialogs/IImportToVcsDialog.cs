using System;
using Melnotro.Dxp.Interfaces;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Contracts.Interfaces.Dialogs
{
    /// <summary>
    /// Chooses the vault and local folder for importing a project.
    /// </summary>
    public interface IImportToVcsDialog : IWpfServerDialog
    {
        Repository SelectedDesignVault { get; }

        // Returns the Version Control local path where the VCS project will be created
        String GetSelectedPath();

        /// <summary>
        /// Name used when CreateProjectFolder builds the folder.
        /// </summary>
        String ProjectName { get; set; }

        /// <summary>
        /// When false, the vault preset through SetSelectedRepository cannot be changed.
        /// </summary>
        Boolean AllowChangeVault { get; set; }

        /// <summary>
        /// Preselects the repository before the dialog is shown.
        /// </summary>
        void SetSelectedRepository(Repository repository);

        /// <summary>
        /// Creates the project folder on disk under the selected path.
        /// </summary>
        void CreateProjectFolder();
    }
}
