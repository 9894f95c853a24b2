/*
 * Holds a username and a password kept as SecureString.
 */
using System.Security;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels
{
    public interface IBasicAuthViewModel
    {
        SecureString Password { get; set; }

        string UserName { get; set; }
    }
}
