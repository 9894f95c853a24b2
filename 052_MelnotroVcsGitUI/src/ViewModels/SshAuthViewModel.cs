/*
 * Backs the SSH section of an auth form with a passphrase and a private key path. It also provides
 * a command that fills the path from a file browser opened through the UI factory.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using System;
using System.Security;
using System.Windows.Input;

namespace Melnotro.Vcs.Git.UI.ViewModels
{
    public class SshAuthViewModel : NotifyPropertyChangedBase, ISshAuthViewModel
    {
        private IUIFactory uiFactory;

        /// <summary>
        /// Starts as an empty SecureString rather than null, so bindings have an object to read
        /// before anything is entered.
        /// </summary>
        private SecureString passphrase = new SecureString();
        private string privateKeyPath = string.Empty;

        public SshAuthViewModel(IUIFactory uiFactory)
        {
            this.uiFactory = uiFactory;
            this.InitializeCommands();
        }

        public SecureString Passphrase
        {
            get => this.passphrase;
            set => this.Set(ref this.passphrase, value);
        }

        public string PrivateKeyPath
        {
            get => this.privateKeyPath;
            set => this.Set(ref this.privateKeyPath, value);
        }

        public ICommand SelectPrivatePathCommand { get; private set; }

        private void InitializeCommands()
        {
            this.SelectPrivatePathCommand = new RelayCommand<object>(_ => this.SeletPrivateKeyPathCommandExecute());
        }

        private void SeletPrivateKeyPathCommandExecute()
        {
            // The current path is passed as the browser's starting value.
            string newValue = this.uiFactory.ShowFileBrowserDialog(this.PrivateKeyPath);
            // A null or empty result leaves the existing path unchanged.
            if (!String.IsNullOrEmpty(newValue))
            {
                PrivateKeyPath = newValue;
            }
        }
    }
}
