/*
 * Chooses how LibGit2Sharp gets credentials: the auth method in AuthOptions selects a credential
 * object, that object receives this provider, and its handler is returned for LibGit2Sharp to
 * call.
 */
using Melnotro.Vcs.Git.Contracts;
using LibGit2Sharp.Handlers;
using Melnotro.Vcs.Git.Services;
using Melnotro.Vcs.Git.UI.ViewModels;
using Melnotro.Vcs.Git.UI.Views;
using Melnotro.Vcs.Git.Implementation.LibGit2.Auth;
using System.Windows;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    internal class CredentialsProvider : ICredentialsProvider
    {
        public CredentialsProvider(ICredentialsService credentialsService)
        {
            CredentialsService = credentialsService;
        }

        /// <summary>
        /// Public and settable, so the credential objects, which receive this provider, can read or
        /// change it.
        /// </summary>
        public int AttemptLogIn { get; set; }
        public ICredentialsService CredentialsService { get; }

        public CredentialsHandler GetCredentialsProvider(AuthOptions options)
        {
            CredentialsBase cred = null;
            if (options.AuthMethod == AuthMethod.AlassoWip)
            {
                cred = new WipShareCredentials(this, options);
            }
            else
            {
                cred = new GeneralCredentials(this);
            }

            return cred.GetCredentialsHandler();
        }        
        
    }
}
