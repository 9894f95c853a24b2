/*
 * Has the same members as IUserCredentialDialog except ShowDialog: server name and its visibility
 * flag, address, auth method and basic credentials.
 */
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels
{
    public interface IUserCredentialViewModel
    {
        string ServerName { get; set; }
        bool ShowServerName { get; set; }
        string RemoteAddress { get; set; }
        AuthMethod AuthMethod { get; set; }
        BasicAuthSettings GetBasicAuthSettings();
        void SetBasicAuthSettings(BasicAuthSettings basicAuth);
    }
}
