/*
 * Shows a credentials window for a remote and exposes its fields as pass-through properties. The
 * constructor binds the view to the view model. Every property and settings method reads or writes
 * that view model directly, so the dialog holds no state of its own and there is no copy to keep
 * in sync.
 */
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.UI.Dialogs
{
    internal class UserCredentialDialog : IUserCredentialDialog
    {
        private readonly IUserCredentialView view;
        private readonly IUserCredentialViewModel viewModel;

        public UserCredentialDialog(IUserCredentialView view, IUserCredentialViewModel viewModel)
        {
            this.view = view;
            this.viewModel = viewModel;
            this.view.DataContext = this.viewModel;
        }

        public bool ShowDialog()
        {
            // Closing without a result (null) counts as false, like an explicit false.
            return this.view.ShowDialog() ?? false;
        }

        public string ServerName
        {
            get => this.viewModel.ServerName;
            set => this.viewModel.ServerName = value;
        }

        public string RemoteAddress
        {
            get => this.viewModel.RemoteAddress;
            set => this.viewModel.RemoteAddress = value;
        }

        public AuthMethod AuthMethod
        {
            get => this.viewModel.AuthMethod;
            set => this.viewModel.AuthMethod = value;
        }

        public BasicAuthSettings GetBasicAuthSettings()
        {
            return this.viewModel.GetBasicAuthSettings();
        }

        public void SetBasicAuthSettings(BasicAuthSettings basicAuth)
        {
            this.viewModel.SetBasicAuthSettings(basicAuth);
        }

        /// <summary>
        /// Forwarded unchanged; the view model decides how the flag affects the window.
        /// </summary>
        public bool ShowServerName
        {
            get => this.viewModel.ShowServerName;
            set => this.viewModel.ShowServerName = value;
        }
    }
}
