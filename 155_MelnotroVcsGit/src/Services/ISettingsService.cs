/*
 * Contracts for keeping auth settings per remote address, converting between plain and secure
 * strings, and storing each remote address's working copy path.
 */
using System.Security;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Services
{
    public interface ICredentialsServiceBase<T>
    {
        AuthSettings GetAuth(string key);

        bool SaveAuth(string remoteAddress, AuthSettings auth);

        string UnsecureSecureString(SecureString secureString);

        SecureString CreateSecureString(string password);
    }

    public interface ISettingsService
    {
        string GetWorkingCopyPath(string remoteAddress);

        void SaveWorkingCopyPath(string remoteAddress, string workingCopyPath);
    }
}
