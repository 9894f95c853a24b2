/*
 * Groups the LibGit2Sharp progress callbacks for server messages, fetch transfer, push transfer,
 * pack building and checkout, so one object can supply all of them.
 */
using System.Runtime.Caching;
using LibGit2Sharp;
using LibGit2Sharp.Handlers;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    internal interface ILibGitProgressMonitor
    {
        LibGit2Sharp.Handlers.ProgressHandler OnProgress { get; }
        LibGit2Sharp.Handlers.TransferProgressHandler OnTransferProgress { get; }
        LibGit2Sharp.Handlers.PushTransferProgressHandler OnPushTransferProgress { get; }
        LibGit2Sharp.Handlers.PackBuilderProgressHandler OnPackBuilderProgress { get; }
        LibGit2Sharp.Handlers.CheckoutProgressHandler OnCheckoutProgress { get; }
    }
}
