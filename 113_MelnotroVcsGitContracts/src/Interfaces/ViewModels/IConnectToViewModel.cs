/*
 * Has the same fields as IVaultSettingsDialog, with the auth method named SelectedAuthMethod and
 * no ShowWorkingCopyPath. It adds paired getters and setters for basic and SSH credentials.
 */
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels
{
    public interface IConnectToViewModel
    {
        AuthMethod SelectedAuthMethod { get; set; }
        string RemotePath { get; set; }
        string VaultName { get; set; }
        string WorkingCopyPath { get; set; }
        bool AllowChangeRepositoryAddress { get; set; }
        bool AllowChangeWorkingCopyPath { get; set; }
        bool IsNameEnabled { get; set; }
        BasicAuthSettings GetBasicAuthSettings();
        SshAuthSettings GetSshAuthSettings();
        void SetBasicAuthSettings(BasicAuthSettings basicAuth);
        void SetSshAuthSettings(SshAuthSettings sshAuth);
    }
}
