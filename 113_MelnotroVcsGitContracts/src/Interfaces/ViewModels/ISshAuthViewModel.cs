/*
 * Holds a private key path and its passphrase as SecureString.
 */
using System.Security;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels
{
    public interface ISshAuthViewModel
    {
        SecureString Passphrase { get; set; }

        string PrivateKeyPath { get; set; }
    }
}
