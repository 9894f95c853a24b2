using Melnotro.Dxp.Interfaces;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Contracts.Interfaces.Dialogs
{
    /// <summary>
    /// Chooses a repository and a local target for a project checkout.
    /// </summary>
    public interface ICheckoutDialog : IWpfServerDialog
    {
        Repository SelectedDesignVault { get; }

        // Returns the Version Control local path where the VCS project will be created
        string GetCheckoutPath();
        /// <summary>
        /// Path within the selected vault that is checked out.
        /// </summary>
        string GetPathWithinVault();
    }
}
