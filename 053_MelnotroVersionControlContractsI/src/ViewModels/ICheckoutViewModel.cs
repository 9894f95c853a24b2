using Melnotro.Dxp.Classes.Wpf;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Contracts.Interfaces.ViewModels
{
    /// <summary>
    /// View model behind ICheckoutDialog.
    /// </summary>
    public interface ICheckoutViewModel : IDialogViewModel
    {
        Repository SelectedDesignVault { get; }

        // Returns the Version Control local path where the VCS project will be created
        string GetCheckoutPath();
        /// <summary>
        /// Path within the vault that is checked out.
        /// </summary>
        string GetPathWithinVault();
    }
}
