/*
 * Credential dialog with settable server name, address, auth method and server-name visibility;
 * basic credentials are set and read through paired methods.
 */
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs
{
    public interface IUserCredentialDialog
    {
        bool ShowDialog();
        string ServerName { get; set; }
        string RemoteAddress { get; set; }
        AuthMethod AuthMethod { get; set; }
        bool ShowServerName { get; set; }
        BasicAuthSettings GetBasicAuthSettings();
        void SetBasicAuthSettings(BasicAuthSettings basicAuth);
    }
}
