/*
 * Backs a prompt for basic-authentication credentials, showing the server name, remote address and
 * auth method alongside an injected basic-auth view model. Saved settings are copied into that
 * view model with SetBasicAuthSettings and read back out with GetBasicAuthSettings. OK and Cancel
 * close the window passed as the command parameter, setting its DialogResult to true or false.
 */
using System;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.UI.ViewModels
{
    internal class UserCredentialViewModel : NotifyPropertyChangedBase, IUserCredentialViewModel
    {
        private IBasicAuthViewModel basicAuthViewModel;
        private string serverName;
        private string remoteAddress;
        private bool showServerName;
        private AuthMethod authMethod;

        public UserCredentialViewModel(IBasicAuthViewModel authViewModel)
        {
            BasicAuthViewModel = authViewModel;
            InitializeCommands();
        }

        public IBasicAuthViewModel BasicAuthViewModel
        {
            get => basicAuthViewModel;
            set => Set(ref basicAuthViewModel, value);
        }

        public string ServerName
        {
            get => serverName;
            set => Set(ref serverName, value);
        }

        public bool ShowServerName
        {
            get => showServerName;
            set => Set(ref showServerName, value);
        }

        public AuthMethod AuthMethod
        {
            get => authMethod;
            set => Set(ref authMethod, value);
        }

        public string RemoteAddress
        {
            get => remoteAddress;
            set => Set(ref remoteAddress, value);
        }

        public BasicAuthSettings GetBasicAuthSettings()
        {
            // Each call builds a fresh settings object from the bound user name and password.
            return new BasicAuthSettings
            {
                UserName = BasicAuthViewModel.UserName,
                Password = BasicAuthViewModel.Password
            };
        }

        public void SetBasicAuthSettings(BasicAuthSettings basicAuth)
        {
            // Passing null keeps whatever credentials the view model already holds.
            if (basicAuth == null)
            {
                return;
            }

            BasicAuthViewModel.UserName = basicAuth.UserName;
            BasicAuthViewModel.Password = basicAuth.Password;
        }

        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }

        private void InitializeCommands()
        {
            // Both commands can always execute, and each is created with preventExecuteWhenInvalid
            // set to false.
            OKCommand = new RelayCommand<object>(OKCommandExecute, x => true, preventExecuteWhenInvalid: false);
            CancelCommand = new RelayCommand<object>(CancelCommandExecute, x => true, preventExecuteWhenInvalid: false);
        }

        private void CancelCommandExecute(object obj)
        {
            // The parameter must be the dialog Window, because the cast throws for anything else;
            // DialogResult false marks the prompt as cancelled.
            var window = (Window) obj;
            window.DialogResult = false;
            window.Close();
        }

        private void OKCommandExecute(object obj)
        {
            // DialogResult true marks the prompt as accepted before the window closes.
            var window = (Window) obj;
            window.DialogResult = true;
            window.Close();
        }

        private string GetServerNameFromUrl(string address)
        {
            if (String.IsNullOrEmpty(address))
            {
                return String.Empty;
            }

            Uri uri;
            if (Uri.TryCreate(address, UriKind.Absolute, out uri))
            {
                return uri.Host;
            }

            return RemoteAddress;
        }
    }
}
