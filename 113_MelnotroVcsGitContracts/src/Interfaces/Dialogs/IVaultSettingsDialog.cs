/*
 * Vault settings dialog: name, auth method, remote path and working copy path, flags allowing
 * edits to the name, address and working copy, and paired setters and getters for SSH and basic
 * credentials around ShowDialog.
 */
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs
{
    public interface IVaultSettingsDialog
    {
        bool ShowDialog();
        string VaultName { get; set; }
        AuthMethod AuthMethod { get; set; }
        string RemotePath { get; set; }
        string WorkingCopyPath { get; set; }
        bool ShowWorkingCopyPath { get; }
        bool IsNameEnabled { get; set; }
        bool AllowChangeRepositoryAddress { get; set; }
        bool AllowChangeWorkingCopyPath { get; set; }
        void SetSslAuthSettings(SshAuthSettings sslAuth);
        void SetBasicAuthSettings(BasicAuthSettings basicAuth);
        SshAuthSettings GetSshAuthSettings();
        BasicAuthSettings GetBasicAuthSettings();
    }
}
