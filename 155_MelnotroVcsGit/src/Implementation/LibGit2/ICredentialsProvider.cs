/*
 * Gives credential classes a handler factory for given auth options, the stored-credentials
 * service and a settable login attempt counter.
 */
using System.Runtime.Caching;
using Melnotro.Vcs.Git.Contracts;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    internal interface ICredentialsProvider
    {
        LibGit2Sharp.Handlers.CredentialsHandler GetCredentialsProvider(AuthOptions options);
        Services.ICredentialsService CredentialsService { get; }
        int AttemptLogIn { get; set; }
    }
}
