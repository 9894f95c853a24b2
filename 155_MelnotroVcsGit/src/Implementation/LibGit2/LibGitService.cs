/*
 * Wraps LibGit2Sharp to give a host application's project system its Git operations: clone, import
 * into a folder, pull and push with an automatic stash, interactive conflict resolution, per-file
 * status, staging, commit, revert, rename, export and extraction of revisions. Most public methods
 * hand a lambda to GitServiceHelpers, which opens the repository that contains the given path. The
 * status and pull paths first fetch from the default remote, throttled by the shared lastFetch
 * timestamp and serialized by a mutex. Pull and ResolveUseWorking stash local changes under a
 * marker message, pull with conflicts allowed, reapply the stash, and route conflicts through
 * UserResolveConflicts and ResolveConflict. Push and Commit check for existing conflicts before
 * they act.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading;
using Melnotro.Vcs.Common.Classes;
using Melnotro.Vcs.Git.Contracts;
// using Melnotro.Vcs.Git.Contracts.Builders; -- declared nowhere and nothing of it is used
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Models;
// using Melnotro.Vcs.Git.Contracts.Models.Options; -- declared nowhere and nothing of it is used
using Melnotro.Vcs.Git.Extensions;
using Melnotro.Vcs.Git.Implementation.LibGit2.Progress;
using Melnotro.Vcs.Git.Properties;
using Melnotro.Vcs.Git.Services;
using Melnotro.Vcs.Git.UI.ViewModels;
using DXP;
using LibGit2Sharp;
using NGitFileStatus = Melnotro.Vcs.Git.Contracts.NGitFileStatus;
using CommitOptions = LibGit2Sharp.CommitOptions;
using MergeOptions = LibGit2Sharp.MergeOptions;
using PushOptions = LibGit2Sharp.PushOptions;
using Remote = LibGit2Sharp.Remote;
using Signature = LibGit2Sharp.Signature;
using IProgressDialog = Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs.IProgressDialog;
using Tag = LibGit2Sharp.Tag;
using Tree = LibGit2Sharp.Tree;
using Commit = LibGit2Sharp.Commit;
using AccessRight = Melnotro.Vcs.Git.Implementation.LibGit2.AccessRight;
using Path = System.IO.Path;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
// using Melnotro.Vcs.Git.Contracts.Interfaces.Infra; -- declared nowhere and nothing of it is used
using Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
	internal partial class LibGitService
    {
        /// <summary>
        /// Prefix for the messages of stashes created by Pull and ResolveUseWorking.
        /// GetIndexAutoStash recognizes these stashes by substring match on this text, so changing
        /// it stops stashes that were made with the old text from being found.
        /// </summary>
        private const string MarkerAutoStashe = "Auto stash before merge of";
        private readonly IFileSystemService fileSystemService;
        private readonly IGitVcsFileNamesFactory vcsFileNamesFactory;
        private readonly ICredentialsProvider credentialsProvider;
        private readonly IUIFactory uiFactory;
        /// <summary>
        /// Authentication options with the Default method and no project data, used only by the
        /// connection tests, which have no project to derive credentials from.
        /// </summary>
        private readonly AuthOptions vaultAuthOptions;
        /// <summary>
        /// Freshness window for FetchData: a non-forced call within 30 seconds of the last fetch
        /// start skips the network fetch entirely.
        /// </summary>
        private readonly TimeSpan repositoryStatusAliveTime = TimeSpan.FromSeconds(30);
        private readonly GitServiceHelpers gitServiceHelpers;
        private readonly UserIdentityService userIdentityService;
        /// <summary>
        /// UTC time at which the most recent Fetch started. MinValue makes the first non-forced
        /// FetchData always fetch. It is one value for the whole instance, so a fetch on one
        /// repository also suppresses non-forced fetches on any other repository for the next 30
        /// seconds.
        /// </summary>
        private DateTimeOffset lastFetch = DateTimeOffset.MinValue;
        /// <summary>
        /// Serializes fetches in FetchData. A Mutex belongs to the thread that acquired it, so
        /// ReleaseMutex must run on that same thread, which FetchData does inside a single
        /// synchronous call.
        /// </summary>
        private readonly Mutex locker;

        /// <summary>
        /// credentialsService is not stored; it is only passed to the AuthHandler that
        /// GitServiceHelpers receives.
        /// </summary>
        public LibGitService(ICredentialsProvider credentialsProvider, IUIFactory uiFactory, ICredentialsService credentialsService, UserIdentityService userIdentityService, IFileSystemService fileSystemService, IGitVcsFileNamesFactory vcsFileNamesFactory)
        {
            this.credentialsProvider = credentialsProvider;
            this.uiFactory = uiFactory;
            this.userIdentityService = userIdentityService;
            this.fileSystemService = fileSystemService;
            this.vcsFileNamesFactory = vcsFileNamesFactory;

            // The helpers get their own AuthHandler and the same UI factory, so authentication
            // prompts raised inside SafeExecuteWithRetry go through this UI.
            gitServiceHelpers = new GitServiceHelpers(new AuthHandler(uiFactory, credentialsService), uiFactory);
            vaultAuthOptions = new AuthOptions { AuthMethod = AuthMethod.Default };
            locker = new Mutex();
        }

        /// <summary>
        /// Releases the mutex handle when the instance is finalized; the null check guards against
        /// a constructor that threw before the mutex was created.
        /// </summary>
        ~LibGitService()
        {
            locker?.Dispose();
        }

        /// <summary>
        /// Resolves the author and committer in order of precedence: an explicit identity wins,
        /// then the repository's user.name and user.email config, then the identity the identity
        /// service reports for a local repository. LibGit2Sharp's BuildSignature returns null when
        /// the config lacks a name or an email, which triggers that last fallback. With both
        /// arguments null the result is null. Each signature is stamped with the current local
        /// time, so two calls produce slightly different times.
        /// </summary>
        public Signature GetSignature(UserIdentity userIdentity, Repository repository)
        {
            if (userIdentity != null)
            {
                return new Signature(userIdentity.Name, userIdentity.Email, DateTimeOffset.Now);
            }
            else if (repository != null)
            {
                var signature = repository.Config.BuildSignature(DateTimeOffset.Now);
                if (signature == null)
                {
                    // Used only when the repository config gives no signature; the local
                    // repository type is passed whatever kind of repository this is.
                    var identity = userIdentityService.GetMelnotroIdentity(TRepositoryType.eRepoLocal);
                    return new Signature(identity.Name, identity.Email, DateTimeOffset.Now);
                }
                return signature;
            }
            return null;
        }

        /// <summary>
        /// Collapses LibGit2Sharp's index and work-tree flags into the NGit flags by OR. For
        /// example, ModifiedInIndex plus ModifiedInWorkdir gives Modified, and NewInWorkdir plus
        /// Ignored gives Untracked|Ignored. Several source flags share one target, so the result
        /// cannot tell index changes from work-tree changes.
        /// </summary>
        private NGitFileStatus MapStatus(FileStatus state)
        {
            // Starting value; the last check compares against it to tell whether any flag matched.
            var status = NGitFileStatus.UnknownState;
            if (state.HasFlag(FileStatus.Nonexistent))
            {
                status |= NGitFileStatus.Missing;
            }
            if (state.HasFlag(FileStatus.NewInIndex))
            {
                status |= NGitFileStatus.Added;
            }
            if (state.HasFlag(FileStatus.ModifiedInIndex))
            {
                status |= NGitFileStatus.Modified;
            }
            // DeletedFromIndex returns at once, so the flags tested below are dropped. For
            // example, a file removed from the index but still present on disk
            // (DeletedFromIndex|NewInWorkdir) maps to Removed, not Removed|Untracked.
            if (state.HasFlag(FileStatus.DeletedFromIndex))
            {
                status |= NGitFileStatus.Removed;
                return status;
            }
            if (state.HasFlag(FileStatus.RenamedInIndex))
            {
                status |= NGitFileStatus.Renamed;
            }
            if (state.HasFlag(FileStatus.TypeChangeInIndex))
            {
                status |= NGitFileStatus.Modified;
            }
            if (state.HasFlag(FileStatus.NewInWorkdir))
            {
                status |= NGitFileStatus.Untracked;
            }
            if (state.HasFlag(FileStatus.ModifiedInWorkdir))
            {
                status |= NGitFileStatus.Modified;
            }
            if (state.HasFlag(FileStatus.DeletedFromWorkdir))
            {
                status |= NGitFileStatus.Missing;
            }
            if (state.HasFlag(FileStatus.TypeChangeInWorkdir))
            {
                status |= NGitFileStatus.Modified;
            }
            if (state.HasFlag(FileStatus.RenamedInWorkdir))
            {
                status |= NGitFileStatus.Renamed;
            }
            if (state.HasFlag(FileStatus.Unreadable))
            {
                status |= NGitFileStatus.Modified;
            }
            if (state.HasFlag(FileStatus.Ignored))
            {
                status |= NGitFileStatus.Ignored;
            }
            if (state.HasFlag(FileStatus.Conflicted))
            {
                status |= NGitFileStatus.Unmerged;
            }
            // Unaltered is set only when no tested flag matched.
            if (status == NGitFileStatus.UnknownState)
            {
                status |= NGitFileStatus.Unaltered;
            }
            return status;
        }

        /// <summary>
        /// Builds the fetch options shared by Pull, ResolveUseWorking and the private Fetch.
        /// Credentials are requested with Read access only, and progress is sent to the given
        /// monitor, which may belong to a visible dialog or to a detached view model.
        /// </summary>
        private FetchOptions FetchOptions(CloneProgressMonitor libGitProgressMonitor, IVcsProject vcsProject)
        {
            var fetchOptions = new FetchOptions();
            fetchOptions.CredentialsProvider = credentialsProvider.GetCredentialsProvider(CreateAuthOptions(vcsProject, AccessRight.Read));
            fetchOptions.OnProgress = libGitProgressMonitor.OnProgress;
            fetchOptions.OnTransferProgress = libGitProgressMonitor.OnTransferProgress;
            fetchOptions.CertificateCheck = CertificateCheck;
            return fetchOptions;
        }

        /// <summary>
        /// Certificate check used for clone, fetch and push.
        /// Relies on the validation result of the transport used by libgit for the handshake (SecureTransport or WinHttp).
        /// </summary>
        private bool CertificateCheck(Certificate certificate, bool valid, string host)
        {
            return valid;
        }

        /// <summary>
        /// Pushes the current branch to the remote that SafeExecuteWithRetry supplies. It refuses
        /// or diverts when the index has conflicts, warns about the subscription for the
        /// DesignVault method, pushes with a progress dialog, and sets up tracking when the branch
        /// had no upstream. A non-fast-forward rejection offers a pull followed by the host commit
        /// command; a declined offer or a failed pull rethrows to the helper.
        /// </summary>
        public GitOperationResult Push(string path, UserIdentity userIdentity, IVcsProject vcsProject)
        {
            return gitServiceHelpers.SafeExecuteWithRetry(path, (repository, remote) =>
            {
                try
                {
                    // Unresolved conflicts stop the push with the error that CheckConflicts
                    // produced.
                    if (CheckConflicts(repository, out var result, out var autoCommit))
                    {
                        return result;
                    }

                    // autoCommit is true when the user just resolved conflicts in CheckConflicts.
                    // In that case the host's commit command runs and Push reports success without
                    // pushing in this call.
                    if (autoCommit)
                    {
                        Utils.RunCommand("VersionControl:VersionControl", "ObjectKind=FocusedProject|Action=CommitProject");
                        return GitOperationResult.Success;
                    }

                    // Pushing needs Update rights in addition to Read, which can change which
                    // credentials the provider returns.
                    var authOptions = CreateAuthOptions(vcsProject, AccessRight.Read | AccessRight.Update);
                    if (authOptions.AuthMethod == AuthMethod.DesignVault)
                    {
                        ShowLicenseLimitIfNeeded();
                    }

                    // The dialog is disposed when this block ends, on success and on exception
                    // alike.
                    using (IProgressDialog dialog = uiFactory.CreateProgressDialog())
                    {
                        dialog.Title = Resources.Git_ProgressDialogTitle;
                        dialog.Show();
            
                        var pushProgressMonitor = new PushProgressMonitor(dialog.ViewModel);

                        var head = repository.Head;
                        // Without an upstream the branch's own canonical name is pushed. For
                        // example, an untracked local refs/heads/main is pushed to refs/heads/main
                        // on the remote.
                        var upstreamBranchCanonicalName = head.UpstreamBranchCanonicalName ?? head.CanonicalName;
                        
                        var pushOptions = new PushOptions
                        {
                            CredentialsProvider = credentialsProvider.GetCredentialsProvider(authOptions),
                            OnPackBuilderProgress = pushProgressMonitor.OnPackBuilderProgress,
                            OnPushTransferProgress = pushProgressMonitor.OnPushTransferProgress,
                            CertificateCheck = CertificateCheck
                        };
                        // Only one LibGit2Sharp error is handled here, and only for the
                        // DesignVault method; every other exception goes on to the outer
                        // NonFastForwardException handler or to the helper.
                        try
                        {
                            repository.Network.Push(remote, upstreamBranchCanonicalName, pushOptions);
                        }
                        catch (LibGit2SharpException ex)
                        {
                            // this is temporal solution - until we can resolve issue with libgit and 
                            // SecureTransport on latest OS MacOS High Sierra and obsolete 
                            // SecureTransport on MacOS lower our minimum required version
                            if (authOptions.AuthMethod == AuthMethod.DesignVault &&
                                ex.Message.Contains("failed to parse supported auth schemes"))
                            {
                                // Both strings start empty and are filled through the ref
                                // parameters of the host command and the parameter parser.
                                string syncResult = string.Empty;
                                string isInvalidateSuccess = string.Empty;
                                Utils.RunCommand("EDMSInterface:InvalidateShareManagerTokens", ref syncResult);
                                // If the token invalidation reports "True" (in any letter case),
                                // the exception is not rethrown and execution continues to the
                                // push that follows. Any other or unparsable result rethrows the
                                // original exception.
                                if (Utils.GetParamterValue(syncResult, "Result", ref isInvalidateSuccess) &&
                                    string.Equals(isInvalidateSuccess, bool.TrueString,
                                        StringComparison.OrdinalIgnoreCase))
                                {
                                    
                                }
                                else
                                {
                                    throw;
                                }
                            }
                            else
                            {
                                throw;
                            }
                        }

                        repository.Network.Push(remote, upstreamBranchCanonicalName, pushOptions);
                        // The head captured before the push is checked, so this runs only when the
                        // branch had no upstream at the start. First looks for the remote-tracking
                        // branch of this remote whose remote-side name equals the head's name, for
                        // example origin/main for refs/heads/main, and throws
                        // InvalidOperationException if none exists.
                        if (head.UpstreamBranchCanonicalName == null)
                        {
                            var remoteBranch = repository.Branches.First(branch => branch.IsRemote &&
                                branch.RemoteName == remote.Name &&
                                branch.UpstreamBranchCanonicalName == repository.Head.CanonicalName);

                            repository.Branches.Update(repository.Head,
                                b => b.TrackedBranch = remoteBranch.CanonicalName);
                        }
                        return GitOperationResult.Success;
                    }
                }
                catch (NonFastForwardException)
                {
                    // Asks the user whether to pull first. On yes and a successful Pull, the host
                    // commit command runs and success is returned. Otherwise the original
                    // exception is rethrown to SafeExecuteWithRetry.
                    if (uiFactory.GetPushAdditialAction())
                    {
                        if (Pull(path, userIdentity, vcsProject).IsSuccess)
                        {
                            Utils.RunCommand("VersionControl:VersionControl", "ObjectKind=FocusedProject|Action=CommitProject");
                            return GitOperationResult.Success;
                        }
                    }
                    throw;
                }
            }, credentialsProvider, vcsProject);

        }

        /// <summary>
        /// Warns only when the security manager exists and explicitly reports no active
        /// subscription. A missing manager gives a null status, which does not equal false, so no
        /// warning is shown.
        /// </summary>
        private void ShowLicenseLimitIfNeeded()
        {
            // Check the subscription state
            var secMan = GlobalVars.Client.GetSecurityServerManager();
            var secStatus = secMan?.HasActiveSubscription();
            if (secStatus == false)
            {
                // No active subscription
                uiFactory.ShowWarning(UI.Properties.Resources.Git_LicenseSubscriptionExpired);
            }
        }

        /// <summary>
        /// Checks the target folder first, so a folder that already belongs to a repository with a
        /// different remote fails before any network call. The clone then runs through
        /// SafeExecuteWithRetry with a progress dialog. The caller's method is passed to
        /// CreateAuthOptions, and only DesignVault changes the outcome there.
        /// </summary>
        public GitOperationResult Clone(string repositoryAddress, string path, AuthMethod method, IVcsProject vcsProject)
        {
            var result = CheckForExistenceRepository(path, repositoryAddress);
            if (!result.IsSuccess)
                return result;
            return gitServiceHelpers.SafeExecuteWithRetry(repositoryAddress, () =>
            {
                using (var dialog = uiFactory.CreateProgressDialog())
                {
                    dialog.Title = Resources.Git_ProgressDialogTitle;
                    dialog.Show();

                    var progressMonitor = new CloneProgressMonitor(dialog.ViewModel);
                   

                    var cloneOptions = new CloneOptions()
                    {
                        FetchOptions =
                        {
                            CredentialsProvider = credentialsProvider.GetCredentialsProvider(CreateAuthOptions(vcsProject, AccessRight.Read, method)),
                            OnProgress = progressMonitor.OnProgress,
                            OnTransferProgress = progressMonitor.OnTransferProgress,
                            CertificateCheck= CertificateCheck
                        },
                        OnCheckoutProgress = progressMonitor.OnCheckoutProgress,
                    };
                    Repository.Clone(repositoryAddress, path, cloneOptions);

                    return GitOperationResult.Success;
                }
            },credentialsProvider);
        }

        /// <summary>
        /// Chooses the authentication method and identifiers for a project. For example, with no
        /// explicit method and a project whose design vault is a Share-kind local repository, the
        /// result is DesignVault. If that project is also an IVcsShareProject with both GUIDs set,
        /// those GUIDs are returned as ServerId and SubjectId. Otherwise the method stays
        /// DesignVault but the ids come from the project's vault and managed-project GUIDs, as for
        /// Default.
        /// </summary>
        private AuthOptions CreateAuthOptions(IVcsProject vcsProject, AccessRight accessRight, AuthMethod? method = null)
        {
            var authOptions = new AuthOptions { AccessRight = accessRight };
            bool isDesignVaultShare = false;
            // 1. In some cases preffered auth method passed by caller explicitly (ex: - clone in native cloan Share Vault project)
            if (method == AuthMethod.DesignVault)
            {
                isDesignVaultShare = true;
            }
            // 2. In most cases we determinate authentication method by project's type
            else
            {
                // look at server-server cloud project and keep in mind that project is maybe in local PLM shared vault or something like that
                var designVault = vcsProject?.DesignVault();

                // Both conditions are needed: a Share-kind vault that is not a local repository
                // type keeps the Default method.
                if (designVault != null && designVault.GetCreateKindKind() == TCreateKind.eCreateKind_Share &&
                    designVault.GetRepositoryType() == TRepositoryType.eRepoLocal)
                    isDesignVaultShare = true;
            }

            if (isDesignVaultShare)
            {
                authOptions.AuthMethod = AuthMethod.DesignVault;
                IVcsShareProject shareProject = vcsProject as IVcsShareProject;
                // Both GUIDs must be non-empty; with either one missing, the project-based ids
                // below are used instead.
                if (!string.IsNullOrEmpty(shareProject?.GetSubjectGUID()) && !string.IsNullOrEmpty(shareProject?.GetServerGUID()))
                {
                    authOptions.ServerId = shareProject?.GetServerGUID();
                    authOptions.SubjectId = shareProject?.GetSubjectGUID();
                    return authOptions;
                }
            }
            else
            {
                authOptions.AuthMethod = AuthMethod.Default;
            }

            // Reached for the Default method and for DesignVault without share GUIDs. A null
            // project leaves ServerId and ManagedProjectGUID unset.
            var project = vcsProject?.GetProject();
            if (project != null)
            {
                authOptions.ServerId = project.DM_VaultGUID();
                authOptions.ManagedProjectGUID = project.DM_ManagedProjectGUID();
            }
            return authOptions;
        }

        /// <summary>
        /// Pulls the current branch while keeping local work. It stops on existing conflicts,
        /// returns early when a fetch shows nothing new, stashes local changes including untracked
        /// files, pulls with conflicts allowed, reapplies the stash, and hands any conflicts to the
        /// user. The stash is dropped only when no conflicts remain; if they remain, it is kept for
        /// later resolution and an error result is returned.
        /// </summary>
        public GitOperationResult Pull(string path, UserIdentity userIdentity, IVcsProject vcsProject)
        {
            return gitServiceHelpers.SafeExecuteWithRetry(path, (repository, remote) =>
            {
                if (CheckConflicts(repository, out var result, out var autoCommit))
                {
                    return result;
                }

                // Fetches as a side effect, so the pull below fetches a second time when the
                // branch is behind.
                if (IsRepositoryUpToDate(repository, vcsProject))
                {
                    return GitOperationResult.Success;
                }

                var signature = GetSignature(userIdentity, repository);

                // For head "main" on remote "origin" the message is: Auto stash before merge of
                // "main" and "origin/main". Only the marker prefix matters to GetIndexAutoStash.
                var autoStashMessage = $"{MarkerAutoStashe} \"{repository.Head.FriendlyName}\" and \"{repository.Head.RemoteName}/{repository.Head.FriendlyName}\"";
                // LibGit2Sharp returns null when there is nothing to stash; that null is what
                // later skips applying and dropping the stash.
                var stashed = repository.Stashes.Add(signature, autoStashMessage, StashModifiers.IncludeUntracked);
                using (var dialog = uiFactory.CreateProgressDialog())
                {
                    dialog.Title = Resources.Git_ProgressDialogTitle;
                    dialog.Show();

                    var progressMonitor = new CloneProgressMonitor(dialog.ViewModel);

                    // FailOnConflict = false makes a conflicting merge leave entries in the index
                    // instead of throwing, which the conflict check below depends on.
                    Commands.Pull(repository, GetSignature(userIdentity, repository),
                        new PullOptions
                        {
                            FetchOptions = FetchOptions(progressMonitor, vcsProject),
                            MergeOptions = new MergeOptions
                            {
                                OnCheckoutProgress = progressMonitor.OnCheckoutProgress,
                                FastForwardStrategy = FastForwardStrategy.Default,
                                FailOnConflict = false
                            }
                        });
                }

                if (stashed != null)
                {
                    // The stash just added is the newest, index 0. Applying it keeps it in the
                    // list so it survives if conflicts remain.
                    repository.Stashes.Apply(0);
                }

                // Conflicts here can come from the merge or from reapplying the stash; if the user
                // leaves any unresolved, the stash is kept and an error is returned.
                if (repository.Index.Conflicts.Any())
                {
                    UserResolveConflicts(repository);
                    if (repository.Index.Conflicts.Any())
                    {
                        return new GitOperationResult(Resources.Git_PulledChangesAreConflicts);
                    }
                }
                else if (stashed != null)
                {
                    // Drops the stash only when the pull and the reapply left no conflicts.
                    repository.Stashes.Remove(0);
                }
                return GitOperationResult.Success;
            }, credentialsProvider, vcsProject);
        }

        /// <summary>
        /// True when repository discovery finds a repository containing the directory or any of its
        /// parents.
        /// </summary>
        internal bool IsUnderVersionControlImpl(string directory)
        {
            return !string.IsNullOrEmpty(gitServiceHelpers.Discover(directory));
        }

        /// <summary>
        /// Fetches without a visible dialog, then counts commits reachable from the tracked branch
        /// tip but not from the head tip. For example, with head at C2 and origin/main at C3, a
        /// child of C2, the query yields C3 and the result is false. A branch with no upstream, or
        /// an upstream with no tip, counts as up to date.
        /// </summary>
        private bool IsRepositoryUpToDate(Repository repo, IVcsProject vcsProject)
        {
            Fetch(repo, new CloneProgressMonitor(new ProgressMonitorViewModel()), vcsProject);

            var b = repo.Head.TrackedBranch;
            if (b == null || b.Tip == null)
            {
                return true;
            }

            var commits = repo.Commits.QueryBy(new CommitFilter
            {
                IncludeReachableFrom = b.Tip.Id,
                ExcludeReachableFrom = repo.Head.Tip.Id
            });

            return !commits.Any();
        }

        /// <summary>
        /// Returns the position of the first stash, in the collection's order (newest first,
        /// matching stash@{n}), whose message contains the marker, or -1 if none does. The position
        /// is only valid until the stash list changes.
        /// </summary>
        private int GetIndexAutoStash(Repository repository)
        {
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }
            int index = 0;
            foreach (var stash in repository.Stashes)
            {
                if (stash.Message.Contains(MarkerAutoStashe))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }
        /// <summary>
        /// Builds one ConflictFile per index conflict that has a path and shows the strategy
        /// dialog. A null reply means the user cancelled, and nothing is resolved. For each choice
        /// that carries a Conflict and a state, it may warn about project structure, may swap the
        /// state when the auto stash holds the "theirs" content, and resolves through
        /// ResolveConflict. The auto stash is dropped only when no conflicts remain.
        /// </summary>
        private void UserResolveConflicts(Repository repository)
        {
            var conflictedFiles = new List<ConflictFile>();
            foreach (var c in repository.Index.Conflicts)
            {
                string path = null;

                // The path comes from the first side present, in the order ours, theirs, ancestor.
                if (c.Ours != null)
                {
                    path = c.Ours.Path;
                }
                else if (c.Theirs != null)
                {
                    path = c.Theirs.Path;
                }
                else if (c.Ancestor != null)
                {
                    path = c.Ancestor.Path;
                }

                // Classifies by which sides exist: neither ours nor theirs gives RemovedBoth, both
                // give Changed, only ours gives RemovedTheirs, only theirs gives RemovedMine.
                ConflictType conflictType = ConflictType.Unknown;
                if (c.Ours == null && c.Theirs ==  null)
                {
                    conflictType = ConflictType.RemovedBoth;
                }
                else if (c.Ours != null && c.Theirs != null)
                {
                    conflictType = ConflictType.Changed;
                }
                else if (c.Ours != null && c.Theirs == null)
                {
                    conflictType = ConflictType.RemovedTheirs;
                }
                else if (c.Ours == null && c.Theirs != null)
                {
                    conflictType = ConflictType.RemovedMine;
                }


                // A conflict with no path on any side is not shown to the user.
                if (!string.IsNullOrEmpty(path))
                {
                    conflictedFiles.Add(new ConflictFile(c, path, conflictType));
                }
            }
            // Looked up before the dialog; the stash list is not changed until the removal at the
            // end, so the index stays valid throughout the loop.
            int autoStash = GetIndexAutoStash(repository);
            var resultFiles = uiFactory.GetConflictStrategyByUser(conflictedFiles);
            if (resultFiles is null)
            {
                return;
            }
            foreach (var rf in resultFiles)
            {
                if (rf.Conflict is Conflict conflict) { 
                    if (rf.State is ConflictState state)
                    {
                        // Project files, matched by extension in any letter case, get the
                        // structure warning before they are resolved.
                        if (string.Equals(Path.GetExtension(rf.FilePath), ".PrjPcb", StringComparison.OrdinalIgnoreCase))
                        {
                            CheckWarnProjectStructureConflict(repository, conflict, state);
                        }
                        ConflictState changeState;
                        if (autoStash != -1)
                        {
                            //stash exist
                            var stash = repository.Stashes[autoStash];

                            // If the auto stash's work tree holds an entry with the same blob id
                            // and path as the conflict's "theirs" side, that side is the user's
                            // stashed content, so the chosen state is swapped. TheirsFile becomes
                            // MyFile, and any other state becomes TheirsFile.
                            if (stash != null && conflict.Theirs != null &&
                                stash.WorkTree.Tree.Any(entry => Equals(entry.Target.Id, conflict.Theirs.Id) && Equals(entry.Path, conflict.Theirs.Path)))
                            {
                                //user select keep conflicted file but files as no change will be do, checkout such files get error "error 10: file cannot be created"
                                changeState = rf.State.Value == ConflictState.TheirsFile ? ConflictState.MyFile : ConflictState.TheirsFile;
                            }
                            else
                            {
                                changeState = rf.State.Value;
                            }
                        }
                        else
                        {
                            changeState = rf.State.Value;
                        }
                        ResolveConflict(repository, conflict, changeState);
                    }
                }
            }
            //No conflict after resolve
            //proceed with setup stahed changes
            //files that have no conflict while unstash will be override with stashed version
            if (!repository.Index.Conflicts.Any() && autoStash != -1)
            {
                repository.Stashes.Remove(autoStash);
            }
        }

        /// <summary>
        /// Parses the conflicted file as INI text and collects the DocumentPath values of Document
        /// sections that the chosen side adds. MyFile reads the Ours additions and TheirsFile the
        /// Theirs additions; any other state leaves the list empty. If any paths are found, a
        /// blocking warning dialog lists them one per line between the two resource texts.
        /// </summary>
        private void CheckWarnProjectStructureConflict(Repository repository, Conflict conflict, ConflictState resolveState)
        {
            var iniParser = new IniParserService();
            if (iniParser.ParseConflictDiff(repository, conflict))
            {
                var section = "Document";
                var key = "DocumentPath";
                //get list files that will be added into project after resolve conflict
                var fileToAdd = new List<string>();
                switch (resolveState)
                {
                    case ConflictState.MyFile:
                        fileToAdd = iniParser.GetAddings(section, key, DiffTarget.Ours).ToList();
                        break;
                    case ConflictState.TheirsFile:
                        fileToAdd = iniParser.GetAddings(section, key, DiffTarget.Theirs).ToList();
                        break;
                }
                if (fileToAdd.Any())
                {
                    var addingList = string.Join(Environment.NewLine, fileToAdd);
                    var conflictWarnMessage = new System.Text.StringBuilder(Resources.Git_RenameResolveFilesMissingTop);
                    conflictWarnMessage.AppendLine();
                    conflictWarnMessage.AppendLine();
                    conflictWarnMessage.AppendLine(addingList);
                    conflictWarnMessage.AppendLine();
                    conflictWarnMessage.AppendLine(Resources.Git_RenameResolveFilesMissingAddExisting);
                    conflictWarnMessage.AppendLine();
                    Utils.RunTaskDialog("User action required", conflictWarnMessage.ToString(), new List<string> { "Ok" }, TaskDialogIcon.eWarning, true);
                }
            }
        }

        /// <summary>
        /// Computes the status of a whole repository, reports every path through the callback, and
        /// returns the status of the requested file. The fetch is always forced. Work-tree status
        /// is gathered for all files including unaltered ones. When the head tracks a branch, the
        /// diff results against the common ancestor are appended, and the entries for each path are
        /// merged by OR. A directory returns Unaltered and an exactly Ignored file returns Ignored,
        /// both before any callback runs.
        /// </summary>
        public NGitFileStatus GetStatusWithPrefetch(string filename, Action<string, NGitFileStatus> statusCallback, IVcsProject vcsProject)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(filename,
                repository =>
                {
                    FetchData(repository, vcsProject, true);

                    if (Directory.Exists(filename))
                    {
                        return NGitFileStatus.Unaltered;
                    }

                    // Exact equality: a file whose status has Ignored plus other flags continues
                    // to the full scan.
                    if (repository.RetrieveStatus(filename) == FileStatus.Ignored)
                    {
                        return NGitFileStatus.Ignored;
                    }

                    var rs = repository.RetrieveStatus(new StatusOptions
                    {
                        IncludeUnaltered = true,
                    });

                    // Lazy sequence; it is enumerated only when the dictionary is built below.
                    var clientStatus = rs.Select(entry => Tuple.Create(entry.FilePath, MapStatus(entry.State)));

                    var commonAncestor = repository.Head.TrackingDetails.CommonAncestor;
                    var baseStatus = NGitFileStatus.UnknownState;

                    // When there is no tracking information but the branch has commits, baseStatus
                    // becomes Conflicting, and that seed is ORed into every path reported below.
                    if (repository.Head.IsTracking && commonAncestor != null)
                    {
                        var serverStatus = GetServerStatus(repository, commonAncestor, null);
                        clientStatus = clientStatus.Concat(serverStatus);
                    }
                    else if (repository.Head.Commits.Any())
                    {
                        baseStatus = NGitFileStatus.Conflicting;
                    }

                    // Groups by repository-relative path and ORs each group onto baseStatus. The
                    // key is made absolute with backslashes. For example, "Lib/a.SchLib" with
                    // Modified from the work tree and ModifiedInIndex from the remote diff becomes
                    // "<workdir>Lib\a.SchLib" with Modified|ModifiedInIndex.
                    var dictionary = clientStatus
                        .GroupBy(kv => kv.Item1)
                        .ToDictionary(g => Path.Combine(repository.Info.WorkingDirectory, g.Key.Replace("/", @"\")),
                            g => g.Aggregate(baseStatus, (status, pair) => status | pair.Item2));

                    foreach (var entry in dictionary)
                    {
                        statusCallback(entry.Key, entry.Value);
                    }

                    // The lookup is an exact string match, so a filename that differs from the
                    // built key in case or separators falls back to the file's own local status.
                    if (!dictionary.TryGetValue(filename, out var fileStatus))
                    {
                        var localStatus = repository.RetrieveStatus(filename);
                        fileStatus = MapStatus(localStatus);
                    }

                    return fileStatus;
                }, NGitFileStatus.Untracked);
        }

        /// <summary>
        /// Single-file status: the local work-tree and index state ORed with remote-side
        /// information. The fetch happens only when a project is given, and respects forceFetch
        /// through the 30-second window. With tracking, only the first tuple of the diff for this
        /// path is merged; the local-side Conflicting entries come first in that sequence. A branch
        /// with commits but no tracking always gets Conflicting added.
        /// </summary>
        public NGitFileStatus GetStatus(string filename, IVcsProject vcsProject, bool forceFetch)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(filename,
                repository =>
                {
                    if (vcsProject != null)
                    {
                        FetchData(repository, vcsProject, forceFetch);
                    }
                   
                    if (Directory.Exists(filename))
                    {
                        return NGitFileStatus.Unaltered;
                    }

                    var localStatus = repository.RetrieveStatus(filename);

                    var fileStatus = MapStatus(localStatus);

                    var commonAncestor = repository.Head.TrackingDetails.CommonAncestor;

                    if (repository.Head.IsTracking && commonAncestor != null)
                    {
                        var serverStatus = GetServerStatus(repository, commonAncestor, new[] { filename }).ToList();
                        if (serverStatus.Any())
                        {
                            fileStatus |= serverStatus[0].Item2;
                        }
                    }
                    else if (repository.Head.Commits.Any())
                    {
                        fileStatus |= NGitFileStatus.Conflicting;
                    }
                    return fileStatus;
                }, NGitFileStatus.Untracked);
        }

        /// <summary>
        /// Local state only: no fetch and no comparison with the remote.
        /// </summary>
        public NGitFileStatus GetLocalStatus(string filename)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(filename,
                repository =>
                {
                    if (Directory.Exists(filename))
                    {
                        return NGitFileStatus.Unaltered;
                    }

                    var localStatus = repository.RetrieveStatus(filename);

                    return MapStatus(localStatus);
                }, NGitFileStatus.Untracked);
        }

        /// <summary>
        /// Diffs the common ancestor against the head tip (local commits) and against the tracked
        /// branch tip (remote commits). Every path changed locally since the ancestor is reported
        /// as Conflicting. A remote change is reported as ModifiedInIndex unless its new blob id is
        /// already in the index. A path changed on both sides appears twice, and callers OR the two
        /// statuses. A null paths argument diffs the whole tree. Callers must ensure that tracking
        /// and the tracked tip exist.
        /// </summary>
        private IEnumerable<Tuple<string, NGitFileStatus>> GetServerStatus(Repository repository, Commit commonAncestor, string[] paths)
        {
            var localCommit = repository.Diff.Compare<TreeChanges>(commonAncestor.Tree, repository.Head.Tip.Tree, paths);
            var remoteCommit = repository.Diff.Compare<TreeChanges>(commonAncestor.Tree, repository.Head.TrackedBranch.Tip.Tree, paths);

            var modifiedDueCommits = localCommit.Where(changes => changes.Status != ChangeKind.Unmodified).ToList();
            var addedEntries = remoteCommit
                .Where(changes => changes.Status != ChangeKind.Unmodified)
                .Where(s =>
                    repository.Index
                        .All(entry => entry.Id != s.Oid));
            return modifiedDueCommits
                .Select(changes => Tuple.Create(changes.Path, NGitFileStatus.Conflicting))
                .Concat(addedEntries
                    .Select(changes => Tuple.Create(changes.Path, NGitFileStatus.ModifiedInIndex)));
        }

        /// <summary>
        /// Decides whether a clone or import may use localPath. No repository found means success
        /// with alreadyExist false. If the discovered repository path equals localPath (plain
        /// string comparison ignoring case, so both must be formatted alike), success requires no
        /// remote or the same remote URL. If localPath lies inside another repository, the user may
        /// accept nesting; in that case alreadyExist is reset to false, so ImportFiles initializes
        /// a new repository. Declining returns an error.
        /// </summary>
        private GitOperationResult CheckForExistenceRepository(string localPath, string remoteAddress, out bool alreadyExist)
        {
            var gitPath = gitServiceHelpers.Discover(localPath);
            alreadyExist = !string.IsNullOrEmpty(gitPath);
            if (!alreadyExist)
            {
                return GitOperationResult.Success;
            }

            if (string.Equals(gitPath, localPath, StringComparison.OrdinalIgnoreCase))
            {
                using (var repository = new Repository(gitPath))
                using (var remote = GetRepositoryInfo(repository))
                {
                    if (remote == null || string.Equals(remote.Url, remoteAddress, StringComparison.OrdinalIgnoreCase))
                    {
                        return GitOperationResult.Success;
                    }
                    return new GitOperationResult(string.Format(Resources.Git_AnotherRepositoryInFolder, localPath));
                }
            }

            if (uiFactory.ConfirmYesNo(Resources.Git_RepositoryInsideTheParentRepository))
            {
                alreadyExist = false;
                return GitOperationResult.Success;
            }

            return new GitOperationResult(Resources.Git_RepositoryNotEmpty);
        }

        /// <summary>
        /// Overload for callers, such as Clone, that do not need to know whether a repository
        /// already existed.
        /// </summary>
        private GitOperationResult CheckForExistenceRepository(string localPath, string remoteAddress)
        {
            return CheckForExistenceRepository(localPath, remoteAddress, out _);
        }

        /// <summary>
        /// Turns projectFolder into a working copy of remotePath and stages the given files without
        /// committing them. A new folder is initialized, gets an origin remote, and is checked out
        /// from a remote branch by InitRepo. An existing repository keeps its branches and only
        /// gains an origin if it has no remote.
        /// </summary>
        public GitOperationResult ImportFiles(string remotePath, string projectFolder, ICollection<string> stageFiles)
        {
            var result = CheckForExistenceRepository(projectFolder, remotePath, out var alreadyExist);
            if (!result.IsSuccess)
            {
                return result;
            }

            if (!alreadyExist)
            {
                Repository.Init(projectFolder);
            }

            // Opened after Init, so the repository exists even when the check reported none.
            using (var repository = new Repository(projectFolder))
            {
                AddOrigin(remotePath, repository);

                return gitServiceHelpers.SafeExecuteWithRetry(remotePath, () =>
                    {
                        using (var dialog = uiFactory.CreateProgressDialog())
                        {
                            dialog.Title = Resources.Git_ProgressDialogTitle;
                            dialog.Show();

                            var progressMonitor = new CloneProgressMonitor(dialog.ViewModel);

                            if (!alreadyExist)
                            {
                                InitRepo(repository, progressMonitor);
                            }

                            Commands.Stage(repository, stageFiles);
                            return GitOperationResult.Success;
                        }
                    }, credentialsProvider);
            }
        }

        /// <summary>
        /// Fetches with no project, so the credentials use the Default method, then creates and
        /// checks out a local branch from a remote branch. The remote branch matching the unborn
        /// head's name is preferred, with the first remote branch as fallback. The local name is
        /// the last slash-separated segment: origin/feature/x becomes x. An empty remote leaves the
        /// repository unborn.
        /// </summary>
        private void InitRepo(Repository repository, CloneProgressMonitor progressMonitor)
        {
            Fetch(repository, progressMonitor, null);
            var remoteBranches = repository.Branches.Where(branch => branch.IsRemote).ToList();
            var remoteBranch = remoteBranches.FirstOrDefault(branch => branch.UpstreamBranchCanonicalName == repository.Head.CanonicalName) ?? remoteBranches.FirstOrDefault();
            if (remoteBranch != null)
            {
                var localBranchName = remoteBranch.FriendlyName.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Last();
                var localBranch = repository.CreateBranch(localBranchName, remoteBranch.Tip);
                repository.Branches.Update(localBranch, branch => branch.TrackedBranch = remoteBranch.CanonicalName);
                Commands.Checkout(repository, localBranch, new CheckoutOptions { OnCheckoutProgress = progressMonitor.OnCheckoutProgress });
            }
        }

        /// <summary>
        /// lastFetch is stamped before the network call, so a fetch that fails still counts for the
        /// freshness window. The empty refspec array makes LibGit2Sharp use the remote's configured
        /// refspecs. A repository without a default remote does nothing but update the timestamp.
        /// </summary>
        private void Fetch(Repository repository, CloneProgressMonitor progressMonitor, IVcsProject vcsProject)
        {
            lastFetch = DateTimeOffset.UtcNow;
            using (var defaultRemote = gitServiceHelpers.GetDefaultRemote(repository))
            {
                if (defaultRemote != null)
                {
                    Commands.Fetch(repository, defaultRemote.Name, new string[0],
                        FetchOptions(progressMonitor, vcsProject), null);
                }
            }
        }

        /// <summary>
        /// First remote in the collection's enumeration order, whatever its name. Callers dispose
        /// the returned Remote through using.
        /// </summary>
        private Remote GetRepositoryInfo(Repository repository)
        {
            return repository.Network.Remotes.FirstOrDefault();
        }

        /// <summary>
        /// Adds "origin" only when the repository has no remote at all; an existing remote with a
        /// different URL is left as it is.
        /// </summary>
        private void AddOrigin(string remotePath, Repository repository)
        {
            using (var remote = GetRepositoryInfo(repository))
            {
                if (remote == null)
                {
                    repository.Network.Remotes.Add("origin", remotePath);
                }
            }
        }

        /// <summary>
        /// Initializes a repository and commits the fresh, empty index as its first commit, using
        /// the resolved signature for both author and committer.
        /// </summary>
        public GitOperationResult CreateSilently(RepositorySettings settings, string initComment, UserIdentity userIdentity)
        {
            Repository.Init(settings.RepositoryLocation);
            using (var repository = new Repository(settings.RepositoryLocation))
            {
                var signature = GetSignature(userIdentity, repository);
                repository.Commit(initComment, signature, signature);
            }
            return GitOperationResult.Success;
        }

        /// <summary>
        /// Adds the absolute path of each blob entry in the tree that GetFolderTree yields.
        /// Enumerating a LibGit2Sharp Tree gives only its immediate entries, so files in subfolders
        /// are not listed. entry.Path is relative to the repository root, which is why it is
        /// combined with the working directory.
        /// </summary>
        public void GetFilesList(string localFolderFullPath, IVcsFileNames fileNames)
        {
            gitServiceHelpers.SafeExecuteOnRepository(localFolderFullPath, repository =>
            {
                if (GetFolderTree(localFolderFullPath, repository, out var tree))
                {
                    foreach (var entry in tree.Where(entry => entry.TargetType == TreeEntryTargetType.Blob))
                    {
                        var fullName = Path.Combine(repository.Info.WorkingDirectory, entry.Path);
                        fileNames.Add(fullName);
                    }
                }
            });

        }

        /// <summary>
        /// URL of the first remote of the repository containing fullPath, or null when there is no
        /// repository or no remote.
        /// </summary>
        public string GetAddressByPath(string fullPath)
        {
            var gitPath = gitServiceHelpers.Discover(fullPath);
            if (string.IsNullOrEmpty(gitPath))
            {
                return null;
            }
            using (var repository = new Repository(gitPath))
            using (var remote = GetRepositoryInfo(repository))
            {
                return remote?.Url;
            }
        }

        /// <summary>
        /// Converts an absolute path to a repository-relative path with forward slashes. For
        /// example, with repository "C:\Repo" and path "C:\Repo\Lib\a.SchLib", the result is
        /// "Lib/a.SchLib". The +1 skips the separator after the repository path, so it assumes the
        /// discovered path has no trailing separator. The repository root itself gives a single
        /// backslash. A path outside the repository is returned whole, with its separators swapped.
        /// </summary>
        public string GetLocationInRepository(string fullPath)
        {
            var gitPath = gitServiceHelpers.Discover(fullPath);
            if (string.IsNullOrEmpty(gitPath))
            {
                return String.Empty;
            }

            //cutting the absolute path to repository
            string locationInRepository;
            var absolutePath = Path.GetFullPath(fullPath);
            var workingDirectory = Path.GetFullPath(gitPath);
            // StartsWith here is case-sensitive and culture-based, so a path that differs from the
            // discovered path only in letter case is treated as outside the repository.
            if (absolutePath.StartsWith(workingDirectory))
            {
                if (absolutePath.Length > workingDirectory.Length)
                {
                    locationInRepository = absolutePath.Substring(workingDirectory.Length + 1);
                }
                else
                {
                    return "\\";
                }
            }
            else
            {
                locationInRepository = fullPath;
            }

            return locationInRepository.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>
        /// Returns false only for an empty path or a null project. Otherwise it forces a fetch and
        /// returns true whatever the fetch outcome, because FetchData logs and swallows errors.
        /// </summary>
        public bool Fetch(string path,  IVcsProject vcsProject)
        {
            if (String.IsNullOrEmpty(path) || vcsProject == null)
            {
                return false;
            }

            gitServiceHelpers.SafeExecuteOnRepository(path, repository =>
            {
                FetchData(repository, vcsProject, true);
            });

            return true;
        }

        /// <summary>
        /// Lists the file's history through FileHistory on its repository-relative path. Each
        /// history event becomes a revision with an empty final field. When the helper does not run
        /// the lambda, the result is an empty collection rather than null.
        /// </summary>
        public IVcsRevisions GetRevisions(string fileName, IVcsProject vcsProject, bool fetchData)
        {
            var revisions = new VCSRevisions();
            gitServiceHelpers.SafeExecuteOnRepository(fileName, repository =>
            {
                if (fetchData)
                {
                    FetchData(repository, vcsProject, true);
                }

                var pureLocationPath = GetLocationInRepository(fileName);
                var fileHistory = new FileHistory(repository, pureLocationPath);
                foreach (var historyEvent in fileHistory)
                {
                    var revision = new VcsRevisionInfo(historyEvent.Revision, historyEvent.UserName, historyEvent.Comment, historyEvent.DateTime, historyEvent.CheckedOut, string.Empty);
                    revisions.Add(revision);
                }
            });
            return revisions;
        }

        /// <summary>
        /// Stages every listed file in the repository that contains the first file; an empty list
        /// returns an error instead of succeeding.
        /// </summary>
        public GitOperationResult Stage(IVcsFileNames fileNames)
        {
            IList<string> filesToStage = fileNames.ToList();

            if (!filesToStage.Any())
            {
                return new GitOperationResult(Resources.Git_ThereIsNothingToStage);
            }

            // this will work until user does not try to handle more than 1 repository at once
            return gitServiceHelpers.SafeExecuteOnRepository(filesToStage.FirstOrDefault(), repository =>

            {
                Commands.Stage(repository, filesToStage);

                return GitOperationResult.Success;
            });
        }

        /// <summary>
        /// Same repository choice as Stage; an empty list returns the same "nothing to stage"
        /// error.
        /// </summary>
        public GitOperationResult Unstage(IVcsFileNames fileNames)
        {
            IList<string> filesToStage = fileNames.ToList();

            if (!filesToStage.Any())
            {
                return new GitOperationResult(Resources.Git_ThereIsNothingToStage);
            }

            return gitServiceHelpers.SafeExecuteOnRepository(filesToStage.FirstOrDefault(), repository =>

            {
                Commands.Unstage(repository, filesToStage);

                return GitOperationResult.Success;
            });
        }
        
        /// <summary>
        /// Commits exactly the listed files while keeping other staged work. Other staged entries
        /// are unstaged, each listed file is staged unless its status is exactly Removed, the
        /// commit is made, and the other entries are staged again. An empty list commits whatever
        /// is already staged. Matching against staged entries uses exact string equality with the
        /// repository-relative paths that LibGit2Sharp reports.
        /// </summary>
        public GitOperationResult Commit(string localDirectory, IVcsFileNames fileNames, string comment, UserIdentity userIdentity, IVcsProject vcsProject)
        {
            IList<string> filesToCommit = fileNames.ToList();
            var filesToCommitHash = new HashSet<string>(filesToCommit);

            return gitServiceHelpers.SafeExecuteOnRepository(localDirectory, repository =>
            {
                if (CheckConflicts(repository, out var result, out var autoCommit))
                {
                    return result;
                }

                var filesToUnstage = new List<string>();
                if (filesToCommit.Any())
                {
                    filesToUnstage = repository.RetrieveStatus()
                        .Staged
                        .Select(entry => entry.FilePath)
                        .Where(entry => !filesToCommitHash.Contains(entry))
                        .ToList();
                    if (filesToUnstage.Any())
                    {
                        Commands.Unstage(repository, filesToUnstage);
                    }
                    var filesToAdd = new List<string>();
                    foreach (var f in filesToCommit)
                    {
                        // Opens the repository again for each file and uses a non-forced fetch; a
                        // status such as Removed|Conflicting is not exactly Removed, so that file
                        // is still staged.
                        var fileStatus = GetStatus(f, vcsProject, false);
                        // if file has been already staged then adding it one more time will change the file hash and git will consider it as changed
                        if (fileStatus != NGitFileStatus.Removed)
                            filesToAdd.Add(f);
                    }
                    if (filesToAdd.Any())
                    {
                        Commands.Stage(repository, filesToAdd);
                    }
                }
                var signature = GetSignature(userIdentity, repository);
                // AllowEmptyCommit makes a commit even when the staged tree equals the parent's.
                repository.Commit(comment, signature, signature, new LibGit2Sharp.CommitOptions { AllowEmptyCommit = true });
                // Staging again takes the work-tree content of those paths, which equals their
                // earlier staged content only if the files were not edited after staging.
                if (filesToUnstage.Any())
                {
                    Commands.Stage(repository, filesToUnstage);
                }
                return GitOperationResult.Success;

            });
        }

        /// <summary>
        /// Lists remote references with the default auth options; any exception becomes a failed
        /// result carrying it, with no retry.
        /// </summary>
        public GitOperationResult TestConnection(string repositoryAddress)
        {
            try
            {
                Repository.ListRemoteReferences(repositoryAddress, credentialsProvider.GetCredentialsProvider(vaultAuthOptions));
                return GitOperationResult.Success;
            }
            catch (Exception e)
            {
                return new GitOperationResult(e);
            }
        }

        /// <summary>
        /// The same probe run through SafeExecuteWithRetry; silentMode is passed on to the helper
        /// unchanged.
        /// </summary>
        public GitOperationResult TestConnectionWithRetry(string repositoryAddress, bool silentMode)
        {
            return gitServiceHelpers.SafeExecuteWithRetry(repositoryAddress, () =>
            {
                Repository.ListRemoteReferences(repositoryAddress, credentialsProvider.GetCredentialsProvider(vaultAuthOptions));
                return GitOperationResult.Success;
            }, credentialsProvider, silentMode);
        }

        /// <summary>
        /// With no upstream, AheadBy is null, and every commit reachable from the head counts as
        /// ahead. For example, a new unpushed branch with 5 commits reports 5. 0 is the value
        /// passed to the helper alongside the lambda.
        /// </summary>
        public int GetAheadCountOfActiveBranch(string repositoryAddress)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(repositoryAddress, repository =>
            {
                var activeBranch = repository.Head;
                return activeBranch.TrackingDetails.AheadBy ?? activeBranch.Commits.Count();
            }, 0);
        }

        /// <summary>
        /// With no upstream, BehindBy is null and the count is 0.
        /// </summary>
        public int GetBehindCountOfActiveBranch(string repositoryAddress)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(repositoryAddress, repository =>
            {
                var activeBranch = repository.Head;
                return activeBranch.TrackingDetails.BehindBy ?? 0;
            }, 0);
        }

        /// <summary>
        /// Removes the files from the index of the repository containing the first file, and from
        /// disk when removeFromWorkingDirectory is set. An empty list succeeds without opening a
        /// repository.
        /// </summary>
        public GitOperationResult Remove(IVcsFileNames fileNames, bool removeFromWorkingDirectory)
        {
            var filesToRemove = fileNames.ToList();
            if (filesToRemove.Count == 0)
            {
                return GitOperationResult.Success;
            }

            return gitServiceHelpers.SafeExecuteOnRepository(filesToRemove.First(), repository =>
            {
                Commands.Remove(repository, filesToRemove, removeFromWorkingDirectory, null);
                return GitOperationResult.Success;
            });
        }

        /// <summary>
        /// Restores files to their HEAD content. If a file is the new name of a rename staged in
        /// the index, it is first moved back to its old name and that old path is reverted instead.
        /// revertedFileNames receives the paths actually reverted, after the helper returns. An
        /// empty input is returned as its own result.
        /// </summary>
        public GitOperationResult Revert(IVcsFileNames fileNames, out IVcsFileNames revertedFileNames)
        {
            var filesToRevert = fileNames.ToList();
            var revertedFiles = new List<string>();
            revertedFileNames = vcsFileNamesFactory.GetEmptyList();
            if (!filesToRevert.Any())
            {
                revertedFileNames = fileNames;
                return GitOperationResult.Success;
            }

            GitOperationResult result = gitServiceHelpers.SafeExecuteOnRepository(filesToRevert.First(), repository =>
            {
                // Rename detection is switched on here because RenamedInIndex stays empty without
                // it.
                var  renameStatuesInLocalCommits = repository.RetrieveStatus(new StatusOptions
                {
                    DetectRenamesInIndex = true,
                    DetectRenamesInWorkDir = true
                });

                foreach (var filePath in filesToRevert)
                {
                    var fileToRevert = filePath;
                    var gitFilePath = filePath.ToUnixPathSeparator();

                    // Matches when a rename's new repository-relative path occurs after the first
                    // character of the slash-normalized file path. For example,
                    // "C:/Repo/Lib/new.SchLib" contains "Lib/new.SchLib" at position 8.
                    var isRenamed = renameStatuesInLocalCommits.RenamedInIndex?.FirstOrDefault(e => gitFilePath.IndexOf(e.FilePath, 0, StringComparison.OrdinalIgnoreCase) > 0);
                    if (isRenamed != null)
                    {
                        // Only the old file name is taken, and it is placed in the current file's
                        // folder, so a rename that also changed folders is reverted within the new
                        // folder.
                        var oldName = Path.GetFileName(isRenamed.HeadToIndexRenameDetails.OldFilePath.ToWindowsPathSeparator());
                        var renamedFileFolder = Path.GetDirectoryName(filePath);
                        if(!string.IsNullOrEmpty(renamedFileFolder))
                        {
                            var oldNamePath = Path.Combine(renamedFileFolder, oldName );
                            Commands.Unstage(repository, fileToRevert);
                            // Rename opens the repository again, moves the file on disk and writes
                            // the index; its result is not inspected.
                            Rename(filePath, oldNamePath);
                            fileToRevert = oldNamePath;
                        }
                    }

                    revertedFiles.Add(fileToRevert);
                }


                Commands.Unstage(repository, revertedFiles);
                var checkoutOptions = new CheckoutOptions
                {
                    CheckoutModifiers = CheckoutModifiers.Force
                };

                // On an unborn branch there is no tip, so the files are only unstaged and their
                // working copies are left unchanged.
                var commit = repository?.Head?.Tip?.Sha;
                if (!String.IsNullOrEmpty(commit))
                {
                    // Force overwrites local modifications of these paths with the HEAD versions.
                    repository.CheckoutPaths(commit, revertedFiles, checkoutOptions);
                }
                return GitOperationResult.Success;
            });
            revertedFileNames.AddRange(revertedFiles);
            return result;
        }

        /// <summary>
        /// Writes the HEAD tip tree as a zip archive; FileMode.Create replaces an existing file at
        /// path.
        /// </summary>
        public GitOperationResult Export(string path, string localDirectory)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(localDirectory, repository =>
            {
                using (var stream = new FileStream(path, FileMode.Create))
                using (var archiver = new ZipArchiver(stream))
                {
                    repository.ObjectDatabase.Archive(repository.Head.Tip, archiver);
                }

                return GitOperationResult.Success;
            });
        }
        
        /// <summary>
        /// The first folder only selects the repository. The hard reset then restores the index and
        /// all tracked files of the whole repository to HEAD, not just that folder. Untracked files
        /// are left in place.
        /// </summary>
        public GitOperationResult CleanUp(IVcsFileNames folders)
        {
            if (folders == null || folders.GetCount() == 0)
            {
                return GitOperationResult.Success;
            }

            var unstageCurrentFolderOnly = folders.GetItems(0);
            return gitServiceHelpers.SafeExecuteOnRepository(unstageCurrentFolderOnly, repository =>
            {
                repository.Reset(ResetMode.Hard);
                return GitOperationResult.Success;
            });
        }

        /// <summary>
        /// Writes the content of fileName as of revision to revisionFileName. When the file's
        /// current repository path is missing from that commit, the distinct initial paths reported
        /// by a blame of the current file are tried in turn, which finds earlier names of a renamed
        /// file. A path that resolves to a directory fails. The raw blob content is copied without
        /// filters.
        /// </summary>
        public GitOperationResult ExtractRevision(string fileName, string revision, string revisionFileName)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(fileName, repository =>
            {
                var commit = repository.Lookup<Commit>(revision);
                var pureLocationPath = GetLocationInRepository(fileName);
                var revisionBlob = commit[pureLocationPath];
                if (revisionBlob == null)
                {
                    //looking for the file with the lefthand usage of Follow 
                    var renamedRepositoryLocationsList = repository.Blame(pureLocationPath).Select(b => b.InitialPath).Distinct();
                    foreach (var repositoryLocation in renamedRepositoryLocationsList)
                    {
                        revisionBlob = commit[repositoryLocation];
                        if (revisionBlob != null)
                        { break; }      
                    }
                }

                if (revisionBlob == null)
                {
                    return new GitOperationResult(string.Format(Resources.Git_FailedToTrackFile, pureLocationPath, revision));
                }
                if (revisionBlob.TargetType == TreeEntryTargetType.Blob)
                {
                    var blob = (Blob)revisionBlob.Target;
                    using (var revisionWriteStream = File.Create(revisionFileName))
                    using (Stream revisionReadStream = blob.GetContentStream())
                    {
                        revisionReadStream.CopyTo(revisionWriteStream);
                        return GitOperationResult.Success;
                    }
                }
                return new GitOperationResult(Resources.Git_FailedToSaveRevisionFile);
            });
        }

        /// <summary>
        /// Checks out the folder's contents from revision into the working tree without moving
        /// HEAD. The trailing slash makes the path a directory pathspec. Force overwrites local
        /// changes; None leaves modified files as they are.
        /// </summary>
        public GitOperationResult CheckoutRevision(string repositoryLocalPath, string revision, bool forceOverwriteLocalChanges)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(repositoryLocalPath, repository =>
            {
                using (var dialog = uiFactory.CreateProgressDialog())
                {
                    dialog.Title = Resources.Git_ProgressDialogTitle;
                    dialog.Show();

                    var progressMonitor = new CloneProgressMonitor(dialog.ViewModel);

                    //Git relevant workaround - if we change state of file for working copy first, then it's not deletable. so, file will be checked out
                    //but Vault_Client will consider it as Locked one (Only for Designers with write permissions)
                    //data corruption has been reproduced for new folder, that not managed yet (neither in VCS not in ICC). 
                    var checkoutOptions = new CheckoutOptions
                    {
                        CheckoutModifiers = forceOverwriteLocalChanges ? CheckoutModifiers.Force : CheckoutModifiers.None,
                        OnCheckoutProgress = progressMonitor.OnCheckoutProgress
                    };

                    repository.CheckoutPaths(revision, new[] { fileSystemService.EnsureEndsWithSlash(repositoryLocalPath)}, checkoutOptions);
                }

                return GitOperationResult.Success;
            });
        }

        /// <summary>
        /// A rooted path is checked by local discovery only. Anything else is treated as a remote
        /// address and probed over the network with retry, not in silent mode.
        /// </summary>
        public bool CheckRepository(string repositoryAddress)
        {
            if (Path.IsPathRooted(repositoryAddress))
            {
                return !string.IsNullOrEmpty(gitServiceHelpers.Discover(repositoryAddress));
            }

            return TestConnectionWithRetry(repositoryAddress, false).IsSuccess;
        }

        /// <summary>
        /// Returns absolute paths of files whose status is exactly Ignored, searching inside
        /// ignored directories too. There is no repository, or there are no ignored files, the
        /// result is an empty array.
        /// </summary>
        public string[] GetIgnoredFiles(string path)
        {
            var gitPath = gitServiceHelpers.Discover(path);
            if (!string.IsNullOrEmpty(gitPath))
            {
                using (var repo = new Repository(gitPath))
                {
                    var status = repo.RetrieveStatus(new StatusOptions { IncludeIgnored = true, DetectRenamesInIndex = true, IncludeUnaltered = true, RecurseIgnoredDirs = true });

                    return status.Where(s => s.State == FileStatus.Ignored).Select(s => Path.Combine(gitPath, s.FilePath))
                        .ToArray();
                }
            }

            return new string[0];

        }

        /// <summary>
        /// Fetches unless the data is fresh, and lets at most one fetch run at a time. If a second
        /// thread arrives while a fetch runs, WaitOne(0) fails, so it blocks until the first
        /// finishes, then releases without fetching and relies on the first thread's result. Every
        /// exception, including AbandonedMutexException from WaitOne, is only written to debug
        /// output.
        /// </summary>
        [SuppressMessage("ReSharper", "RedundantJumpStatement")]
        [SuppressMessage("ReSharper", "RedundantBlockBody")]
        private void FetchData(Repository repository, IVcsProject vcsProject, bool force)
        {
            // The non-forced freshness check reads lastFetch without taking the lock.
            if (!force && DateTimeOffset.UtcNow - lastFetch < repositoryStatusAliveTime)
            {
                // Data is fresh, do nothing
                return;
            }

            try
            {
                var lockTaken = locker.WaitOne(0);
                if (!lockTaken)
                {
                    locker.WaitOne();
                }
                try
                {
                    // Only the thread that got the lock at once fetches; the thread that waited
                    // holds the mutex only to release it.
                    if (lockTaken)
                    {
                        Fetch(repository, new CloneProgressMonitor(new ProgressMonitorViewModel()), vcsProject);
                    }
                }
                finally
                {
                    locker.ReleaseMutex();
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e);
            }
        }

        /// <summary>
        /// Resolves one conflict and stages the result. With neither ours nor theirs present, the
        /// ancestor path is deleted. MyFile writes the Theirs blob to the working file, or deletes
        /// the file if Theirs is absent. TheirsFile writes the Ours blob, or deletes the file if
        /// Ours is absent. Staging the path afterwards clears the conflict entry.
        /// </summary>
        private void ResolveConflict(Repository repository, LibGit2Sharp.Conflict conflict, ConflictState state)
        {
            Blob blob = null;
            string path = null;
            bool remove = false;
            if (conflict.Ours == null && conflict.Theirs == null)
            {
                path = conflict.Ancestor?.Path;
                remove = true;
            }
            else
            {
                switch (state)
                {
                    case ConflictState.MyFile:
                        if (conflict.Theirs != null)
                        {
                            path = conflict.Theirs.Path;
                            blob = repository.Lookup<Blob>(conflict.Theirs.Id);
                        }
                        else
                        {
                            path = conflict.Ours.Path;
                            remove = true;
                        }
                        break;
                    case ConflictState.TheirsFile:
                        if (conflict.Ours != null)
                        {
                            path = conflict.Ours.Path;
                            blob = repository.Lookup<Blob>(conflict.Ours.Id);
                        }
                        else
                        {
                            path = conflict.Theirs.Path;
                            remove = true;
                        }
                        break;
                    default:
                        // Any other state throws before the file is touched.
                        throw new ArgumentOutOfRangeException(nameof(state), state, null);
                }

                if (blob != null)
                {
                    // FilteringOptions with the path apply the repository's checkout filters, such
                    // as line-ending conversion, to the written content; File.Create replaces the
                    // existing file.
                    var content = blob.GetContentStream(new FilteringOptions(path));
                    using (var fileStream = File.Create(Path.Combine(repository.Info.WorkingDirectory, path)))
                    {
                        content.CopyTo(fileStream);
                    }
                }
            }

            if (remove)
            {
                Commands.Remove(repository, path, true);
            }

            if (!string.IsNullOrEmpty(path))
            {
                Commands.Stage(repository, path);
            }
        }

        /// <summary>
        /// Resolves conflicts on the first file by keeping the local working copy. After resolving
        /// existing conflicts, it stashes local changes and pulls. A merge conflict on the file is
        /// resolved with TheirsFile, which per ResolveConflict writes the Ours side, and the user
        /// chooses for the rest, before the merge is committed. It then reapplies the stash,
        /// resolves the file's stash conflict with MyFile, lets the user handle the rest, drops the
        /// stash when clean, and refreshes each file's status. Without a remote or a remote branch,
        /// it succeeds without doing anything.
        /// </summary>
        public GitOperationResult ResolveUseWorking(IVcsFileNames fileNames, UserIdentity userIdentity, IVcsProject vcsProject)
        {

            var filesToRitgnore = fileNames.ToList();
            if (filesToRitgnore.Count == 0)
            {
                return GitOperationResult.Success;
            }
            var filePath = filesToRitgnore.First();
            if (!string.IsNullOrEmpty(filePath))
            {
                return gitServiceHelpers.SafeExecuteWithRetry(filePath,
                (repo, remote) =>
                {
                    var remotePath = repo.Branches.FirstOrDefault(b => b.IsRemote)?.FriendlyName;
                    if (remote == null || string.IsNullOrEmpty(remotePath))
                    {
                        return GitOperationResult.Success;
                    }
                    if (repo.Index.Conflicts.Any())
                    {
                        UserResolveConflicts(repo);
                    }
                    if (repo.Index.Conflicts.Any())
                    {
                        return new GitOperationResult("Canceled by user");
                    }


                    var signature = GetSignature(userIdentity, repo);
                    var autoStashMessage = $"{MarkerAutoStashe} \"{repo.Head.FriendlyName}\" and \"{repo.Head.RemoteName}/{repo.Head.FriendlyName}\"";
                    var stashed = repo.Stashes.Add(signature, autoStashMessage, StashModifiers.IncludeUntracked);
                    using (var dialog = uiFactory.CreateProgressDialog())
                    {
                        dialog.Title = Resources.Git_ProgressDialogTitle;
                        dialog.Show();
                        var progressMonitor = new CloneProgressMonitor(dialog.ViewModel);

                        Commands.Pull(repo, GetSignature(userIdentity, repo),
                            new PullOptions
                            {
                                FetchOptions = FetchOptions(progressMonitor, vcsProject),
                                MergeOptions = new MergeOptions
                                {
                                    OnCheckoutProgress = progressMonitor.OnCheckoutProgress,
                                    FastForwardStrategy = FastForwardStrategy.Default,
                                    FailOnConflict = false
                                }
                            });
                    }
                    if (repo.Index.Conflicts.Any())
                    {
                        // The file is matched when its path contains the conflict's ancestor path.
                        var conflict = repo.Index.Conflicts.FirstOrDefault(c => c.Ancestor != null && filePath.Contains(c.Ancestor.Path));
                        if (conflict != null)
                        {
                            ResolveConflict(repo, conflict, ConflictState.TheirsFile);
                        }
                        if (repo.Index.Conflicts.Any())
                        {
                            // The user is offered three ways to settle the rest: all TheirsFile,
                            // all MyFile, or the per-file dialog.
                            uiFactory.AskMoreConflictResolveByUser(repo.Index.Conflicts.Count(), () => ResolveAllConflict(repo, ConflictState.TheirsFile), () => ResolveAllConflict(repo, ConflictState.MyFile), () => UserResolveConflicts(repo));
                        }

                        if (!repo.Index.Conflicts.Any())
                        {
                            var mergeSignature = GetSignature(userIdentity, repo);
                            // The merge is committed with a fixed message whatever the actual
                            // branch names are.
                            repo.Commit("Merge remote-tracking branch 'origin/master'", mergeSignature, mergeSignature);
                        }
                    }

                    if (!repo.Index.Conflicts.Any())
                    {
                        repo.Stashes.Apply(0);
                        var conflict = repo.Index.Conflicts.FirstOrDefault(c => c.Ancestor != null && filePath.Contains(c.Ancestor.Path));
                        if (conflict != null)
                        {
                            ResolveConflict(repo, conflict, ConflictState.MyFile);
                        }
                        // After the stash is applied, the bulk options are listed in the opposite
                        // order from the merge step, MyFile first.
                        if (repo.Index.Conflicts.Any())
                        {
                            uiFactory.AskMoreConflictResolveByUser(repo.Index.Conflicts.Count(), () => ResolveAllConflict(repo, ConflictState.MyFile), () => ResolveAllConflict(repo, ConflictState.TheirsFile), () => UserResolveConflicts(repo));
                        }
                        // The newest stash is dropped only if it was created in this call, no
                        // conflicts remain, and some marker stash is still in the list.
                        if (stashed != null && !repo.Index.Conflicts.Any() && GetIndexAutoStash(repo) > -1)
                        {
                            repo.Stashes.Remove(0);
                        }
                    }

                    foreach (var fileName in filesToRitgnore)
                    {
                        // Each file's status is refreshed through the project with no callback.
                        vcsProject.GetStatusWithPrefetch(fileName, null);
                    }

                    return GitOperationResult.Success;
                }, credentialsProvider, vcsProject);
            }
            return GitOperationResult.Success;
        }

        /// <summary>
        /// Moves a file on disk and records the move in the index as a removal plus an addition.
        /// Both names must lie under the working directory. LibGit2Sharp's WorkingDirectory ends
        /// with a separator, so cutting its length leaves, for example, "Lib/a.SchLib" for
        /// "C:\Repo\Lib\a.SchLib". Index.Add hashes the file from disk, so it must follow
        /// File.Move. Write persists the in-memory index.
        /// </summary>
        public GitOperationResult Rename(string oldName, string newName)
        {
            if (!fileSystemService.IsFileExists(oldName))
            {
                return new GitOperationResult(Resources.Git_FileNotFound);
            }

            if (fileSystemService.IsFileExists(newName))
            {
                return new GitOperationResult(Resources.Git_FileExists);
            }
            return gitServiceHelpers.SafeExecuteOnRepository(oldName, repository =>
            {
                var rootFolder = repository.Info.WorkingDirectory;
                var oldRelativePath = oldName.Substring(rootFolder.Length).ToUnixPathSeparator();
                var newRelativePath = newName.Substring(rootFolder.Length).ToUnixPathSeparator();
                var index = repository.Index;
                index.Remove(oldRelativePath);
                File.Move(oldName, newName);
                index.Add(newRelativePath);

                index.Write();

                return GitOperationResult.Success;
            });
        }

        /// <summary>
        /// Returns true when the caller must stop and return result. With no conflicts: false,
        /// resolveByUser false. If the user declines, or leaves conflicts unresolved: true with the
        /// conflict error. If the user resolves every conflict: false with resolveByUser true. Push
        /// then runs the host commit command, while Pull and Commit ignore the flag.
        /// </summary>
        private bool CheckConflicts(Repository repo, out GitOperationResult result, out bool resolveByUser)
        {
            resolveByUser = false;
            result = GitOperationResult.Success;
            if (repo.Index.Conflicts.Any())
            {
                if (uiFactory.AskConflictResolveByUser(repo.Index.Conflicts.Count()))
                {
                    UserResolveConflicts(repo);
                    resolveByUser = true;
                }
            }
            else
            {
                return false;
            }
            if (repo.Index.Conflicts.Any())
            {
                result = new GitOperationResult(Resources.Git_PulledChangesAreConflicts);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same state to every conflict in the index, staging each one as it is
        /// resolved.
        /// </summary>
        private void ResolveAllConflict(Repository repo, ConflictState state)
        {
            foreach (var c in repo.Index.Conflicts)
            {
                ResolveConflict(repo, c, state);
            }
        }

        /// <summary>
        /// Maps a file to the path it had at the last push. Renames committed since then and
        /// renames staged in the index are both followed, and the file's own path is returned when
        /// no rename applies. null is the value given to the helper alongside the lambda.
        /// </summary>
        public string GetOldPath(string filePath)
        {
            return gitServiceHelpers.SafeExecuteOnRepository(filePath, (repository) =>
            {
                var pathToOldPathMapInLocalCommits = GetRenamesInLocalCommits(repository);

                var renameStatuesInLocalCommits = repository.RetrieveStatus(new StatusOptions()
                {
                    DetectRenamesInIndex = true,
                    DetectRenamesInWorkDir = true
                });
                return GetOldPath(repository.Info.WorkingDirectory, filePath, renameStatuesInLocalCommits, pathToOldPathMapInLocalCommits);
            }, null);
        }

        /// <summary>
        /// All paths are resolved in the repository of the first path. When the helper yields null,
        /// the input paths are returned unchanged as a new list.
        /// </summary>
        public List<string> GetOldPaths(IList<string> paths)
        {
            var theOnlyPath = paths.FirstOrDefault();
            return gitServiceHelpers.SafeExecuteOnRepository(theOnlyPath, (repository) =>
            {
                var renamesInLocalCommits = GetRenamesInLocalCommits(repository);
                var renameStatuesInLocalCommits = repository.RetrieveStatus(new StatusOptions()
                {
                    DetectRenamesInIndex = true,
                    DetectRenamesInWorkDir = true
                });
                var oldPaths = new List<string>();
                foreach (var path in paths)
                {
                    var oldPath = GetOldPath(repository.Info.WorkingDirectory, path, renameStatuesInLocalCommits, renamesInLocalCommits);
                    oldPaths.Add(oldPath);

                }
                return oldPaths;
            }, null) ?? paths.ToList();
        }
        /// <summary>
        /// Get all renames of file path to location in last pushed target branch
        /// </summary>
        private Dictionary<string, string> GetRenamesInLocalCommits(Repository repository)
        {
            // With no tracked tip there is nothing to compare, and the map is empty. Otherwise the
            // commit walk from HEAD stops at the tracked tip, so its first element is the head tip
            // whenever the head differs from the tracked tip. The diff is therefore tracked tip
            // tree against head tip tree, the total of all unpushed commits, mapping each renamed
            // new path to its old path. If the head equals the tracked tip, the walk yields
            // nothing and the map is empty.
            var remoteBranch = repository.Head?.TrackedBranch?.Tip;
            if (remoteBranch == null)
            {
                return new Dictionary<string, string>();
            }
            ObjectId lastPushedCommitId = remoteBranch.Id;
            var firstCommitAfterPushing = repository.Commits.TakeWhile(c => c.Id != lastPushedCommitId).ToList().FirstOrDefault();
            var pathToOldPathMapInLocalCommits = new Dictionary<string, string>();
            if (firstCommitAfterPushing != null)
            {
                var patch = repository.Diff.Compare<Patch>(remoteBranch.Tree, firstCommitAfterPushing.Tree);
                foreach (var changes in patch)
                {
                    if (changes.Status == ChangeKind.Renamed)
                    {
                        pathToOldPathMapInLocalCommits[changes.Path] = changes.OldPath;
                    }
                }
            }
            return pathToOldPathMapInLocalCommits;
        }

        /// <summary>
        /// Follows a staged rename first, then the renames committed since the last push. For
        /// example, with the staged rename Lib/b.SchLib to Lib/c.SchLib and a committed rename
        /// Lib/a.SchLib to Lib/b.SchLib, "&lt;workdir&gt;Lib\c.SchLib" gives "Lib/b.SchLib", which
        /// the map turns into "&lt;workdir&gt;Lib\a.SchLib". A path outside the working directory
        /// is returned unchanged.
        /// </summary>
        private string GetOldPath(string workingDir, string fileAbsolutePath, RepositoryStatus renameStatuesInLocalCommits, Dictionary<string, string> pathToOldPathMapInLocalCommits)
        {
            if (!TryGetFileRelativePath(workingDir, fileAbsolutePath, out var fileRelativePath))
            {
                return fileAbsolutePath;
            }

            var relativeFilePathUnix = fileRelativePath.ToUnixPathSeparator();

            //get all renames if any, which were done locally after last push
            //for each file where path is changed since last push - remember the source path and use it later for fetching file status
            var renameRecordLocalToIndex = renameStatuesInLocalCommits.RenamedInIndex?.FirstOrDefault(e => e.FilePath == relativeFilePathUnix);
            var repositoryPath = renameRecordLocalToIndex?.HeadToIndexRenameDetails.OldFilePath ?? relativeFilePathUnix;
            if (pathToOldPathMapInLocalCommits.TryGetValue(repositoryPath, out var sourceFilePathInRemote))
            {
                return Path.Combine(workingDir, sourceFilePathInRemote.ToWindowsPathSeparator());
            }
            if (renameRecordLocalToIndex != null)
            {
                return Path.Combine(workingDir, repositoryPath.ToWindowsPathSeparator());
            }
            return fileAbsolutePath;
        }

        /// <summary>
        /// Trims separators from both ends of the working directory, then cuts it from the front of
        /// the path and trims leading and trailing separators of either kind. For example,
        /// "C:\Repo\" and "C:\Repo\Lib\a.SchLib" give "Lib\a.SchLib". The prefix test is
        /// case-sensitive; on failure the output is null and the result is false.
        /// </summary>
        private bool TryGetFileRelativePath(string workingDir, string fileAbsolutePath, out string fileRelativePath)
        {
            fileRelativePath = null;
            var workDirectory = workingDir.Trim(Path.DirectorySeparatorChar);
            if (!fileAbsolutePath.StartsWith(workDirectory))
            {
                return false;
            }

            fileRelativePath = fileAbsolutePath
                .Remove(0, workDirectory.Length)
                .Trim(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return true;
        }
    }
}
