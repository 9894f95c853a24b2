/*
 * Backs a dialog for connecting to a remote Git repository: it gathers a vault name, remote
 * address and working-copy folder, and exposes OK, Cancel, test-connection and folder-browse
 * commands. Credentials live in the injected basic and SSH auth view models. GetBasicAuthSettings
 * and GetSshAuthSettings copy them out into settings objects, and the Set methods copy saved
 * settings back in. Testing a connection builds AuthSettings from both and asks the Git service,
 * then reports the outcome through the UI factory. OK and Cancel set DialogResult on the window
 * passed as the command parameter and close it.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Security;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.UI.ViewModels
{
    public class ConnectToViewModel : NotifyPropertyChangedBase, IConnectToViewModel
    {
        private readonly IUIFactory uiFactory;
        private readonly IGitService gitService;
        private string vaultName;
        private string remotePath;
        private string workingCopyPath;
        private AuthMethod selectedAuthMethod;
        private IBasicAuthViewModel basicAuthViewModel;
        private ISshAuthViewModel sshAuthViewModel;

        /// <summary>
        /// Address, working-copy and name editing all start enabled; of these flags, only
        /// AllowChangeWorkingCopyPath is read in this class, by the folder-browse command.
        /// </summary>
        private bool allowChangeRepositoryAddress = true;
        private bool allowChangeWorkingCopyPath = true;
        private bool isNameEnabled = true;

        /// <summary>
        /// Filled only with Basic at construction, so SSH is not in the list even though the OK
        /// check handles it.
        /// </summary>
        public ObservableCollection<AuthMethod> SupportedAuthMethods { get; set; } = new ObservableCollection<AuthMethod>();

        public ConnectToViewModel(
            IUIFactory uiFactory,
            IBasicAuthViewModel basicAuthViewModel,
            ISshAuthViewModel sshAuthViewModel,
            Func<IGitService> gitServiceFactory)
        {
            this.uiFactory = uiFactory;

            // The factory is called once, so this view model keeps a single Git service instance
            // for its lifetime.
            gitService = gitServiceFactory();

            BasicAuthViewModel = basicAuthViewModel;
            SshAuthViewModel = sshAuthViewModel;

            InitializeAuthMethods();
            InitializeCommands();
        }

        public AuthMethod SelectedAuthMethod
        {
            get => selectedAuthMethod;
            set => Set(ref selectedAuthMethod, value);
        }

        public ISshAuthViewModel SshAuthViewModel
        {
            get => sshAuthViewModel;
            set => Set(ref sshAuthViewModel, value);
        }

        public IBasicAuthViewModel BasicAuthViewModel
        {
            get => basicAuthViewModel;
            set => Set(ref basicAuthViewModel, value);
        }

        public ICommand OKCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        public ICommand TestConnectionCommand { get; private set; }
        public ICommand SelectRemoteRepositoryPathCommand { get; private set; }

        public string VaultName
        {
            get => vaultName;
            set => Set(ref vaultName, value);
        }

        public string RemotePath
        {
            get => remotePath;
            set => Set(ref remotePath, value);
        }

        public string WorkingCopyPath
        {
            get => workingCopyPath;
            set => Set(ref workingCopyPath, value);
        }

        public bool AllowChangeRepositoryAddress
        {
            get => allowChangeRepositoryAddress;
            set => Set(ref allowChangeRepositoryAddress, value);
        }

        public bool AllowChangeWorkingCopyPath
        {
            get => allowChangeWorkingCopyPath;
            set => Set(ref allowChangeWorkingCopyPath, value);
        }

        public bool IsNameEnabled
        {
            get => isNameEnabled;
            set => Set(ref isNameEnabled, value);
        }

        private void InitializeAuthMethods()
        {
            SupportedAuthMethods.Add(AuthMethod.Basic);
            // Assigns the field directly, so no change notification is raised during construction.
            selectedAuthMethod = AuthMethod.Basic;
        }

        private void InitializeCommands()
        {
            // OK is enabled for any method other than SSH; with SSH it also needs the private key
            // path to exist on disk. For example, SSH with a missing key file keeps OK disabled.
            OKCommand = new RelayCommand<object>(x => OKCommandExecute(x),
                x =>
                    SelectedAuthMethod != AuthMethod.SSH ||
                    (SelectedAuthMethod == AuthMethod.SSH && File.Exists(SshAuthViewModel.PrivateKeyPath)));

            CancelCommand = new RelayCommand<object>(x => CancelCommandExecute(x));

            TestConnectionCommand =
                new RelayCommand<object>(x => TestConnectionCommandExecute());

            // Browsing is allowed only while AllowChangeWorkingCopyPath is true.
            SelectRemoteRepositoryPathCommand = new RelayCommand<object>(x => SelectRemoteRepositoryPathCommandExecute(),
                obj => AllowChangeWorkingCopyPath);
        }

        private void TestConnectionCommandExecute()
        {
            // Basic and SSH settings are both filled whichever method is selected; Method records
            // which one is chosen.
            var authSettings = new AuthSettings
            {
                Method = SelectedAuthMethod,
                BasicSettings = GetBasicAuthSettings(),
                SshSettings = GetSshAuthSettings()
            };

            GitOperationResult result = gitService.GetTestConnectionResultNoUI(authSettings, RemotePath);
            // On success a fixed resource message is shown; on failure the service's own message
            // is shown as an error.
            if (result.IsSuccess)
            {
                uiFactory.ShowMessage(Properties.Resources.Git_TestConnectionOk);
            }
            else
            {
                uiFactory.ShowError(result.Message);
            }
        }

        private void SelectRemoteRepositoryPathCommandExecute()
        {
            // The current path seeds the dialog and is overwritten only when the dialog returns
            // true, so cancelling leaves WorkingCopyPath unchanged.
            string folderPath = WorkingCopyPath;
            if (uiFactory.ShowFolderBrowserDialog(ref folderPath))
            {
                WorkingCopyPath = folderPath;
            }
        }

        private void CancelCommandExecute(object o)
        {
            // The command parameter must be the hosting Window; any other value makes this cast
            // throw.
            var window = (Window) o;
            window.DialogResult = false;
            window.Close();
        }

        private void OKCommandExecute(object o)
        {
            var window = (Window) o;
            window.DialogResult = true;
            window.Close();
        }

        /// <summary>
        /// Builds a new settings object from the current basic-auth view model values on each call.
        /// </summary>
        public BasicAuthSettings GetBasicAuthSettings()
        {
            return new BasicAuthSettings
            {
                UserName = BasicAuthViewModel.UserName,
                Password = BasicAuthViewModel.Password
            };
        }

        public SshAuthSettings GetSshAuthSettings()
        {
            return new SshAuthSettings
            {
                Passphrase = SshAuthViewModel.Passphrase,
                PrivateKeyPath = SshAuthViewModel.PrivateKeyPath
            };
        }

        public void SetBasicAuthSettings(BasicAuthSettings basicAuth)
        {
            // A null settings object leaves the current credentials untouched; the SSH setter
            // below follows the same rule.
            if (basicAuth == null)
            {
                return;
            }
            BasicAuthViewModel.UserName = basicAuth.UserName;
            BasicAuthViewModel.Password = basicAuth.Password;
        }

        public void SetSshAuthSettings(SshAuthSettings sshAuth)
        {
            if (sshAuth == null)
            {
                return;
            }
            SshAuthViewModel.Passphrase = sshAuth.Passphrase;
            SshAuthViewModel.PrivateKeyPath = sshAuth.PrivateKeyPath;
        }
    }
}
