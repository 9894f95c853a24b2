/*
 * Settings window for connecting to a vault, wrapping a connect-to view and its view model. The
 * constructor binds them. Afterwards every property and the auth-settings get and set methods
 * forward straight to the view model, so callers configure fields, call ShowDialog, and read
 * results back from the same object. The dialog keeps no state of its own except
 * ShowWorkingCopyPath, which it derives.
 */
using System;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.UI.Dialogs
{
    public class VaultSettingsDialog : IVaultSettingsDialog
    {
        private readonly IConnectToView view;
        private readonly IConnectToViewModel viewModel;

        public VaultSettingsDialog(IConnectToView view, IConnectToViewModel viewModel)
        {
            this.view = view;
            this.viewModel = viewModel;
            this.view.DataContext = this.viewModel;
        }

        public AuthMethod AuthMethod
        {
            // Maps to the view model's SelectedAuthMethod; the names differ but the value is the
            // same.
            get => viewModel.SelectedAuthMethod;
            set => viewModel.SelectedAuthMethod = value;
        }

        public bool AllowChangeRepositoryAddress
        {
            get => viewModel.AllowChangeRepositoryAddress;
            set => viewModel.AllowChangeRepositoryAddress = value;
        }

        public bool AllowChangeWorkingCopyPath
        {
            get => viewModel.AllowChangeWorkingCopyPath;
            set => viewModel.AllowChangeWorkingCopyPath = value;
        }

        public string WorkingCopyPath
        {
            get => viewModel.WorkingCopyPath;
            set => viewModel.WorkingCopyPath = value;
        }

        /// <summary>
        /// Computed on each read from WorkingCopyPath. Null or "" gives false, and any other text
        /// such as "repo" gives true. There is no setter.
        /// </summary>
        public bool ShowWorkingCopyPath
        {
            get => !String.IsNullOrEmpty(WorkingCopyPath);
        }

        public bool IsNameEnabled
        {
            get => viewModel.IsNameEnabled;
            set => viewModel.IsNameEnabled = value;
        }

        public string RemotePath
        {
            get => viewModel.RemotePath;
            set => viewModel.RemotePath = value;
        }

        public string VaultName
        {
            get => viewModel.VaultName;
            set => viewModel.VaultName = value;
        }

        public BasicAuthSettings GetBasicAuthSettings()
        {
            return viewModel.GetBasicAuthSettings();
        }

        public SshAuthSettings GetSshAuthSettings()
        {
            return viewModel.GetSshAuthSettings();
        }

        public void SetBasicAuthSettings(BasicAuthSettings basicAuth)
        {
            viewModel.SetBasicAuthSettings(basicAuth);
        }

        /// <summary>
        /// Passes the given SSH settings to the view model's SetSshAuthSettings.
        /// </summary>
        public void SetSslAuthSettings(SshAuthSettings sslAuth)
        {
            viewModel.SetSshAuthSettings(sslAuth);
        }

        public bool ShowDialog()
        {
            // A null result counts as false.
            return this.view.ShowDialog() ?? false;
        }
    }
}
