/*
 * Runs LibGit2Sharp operations against a repository found from any path inside it, and turns
 * failures into GitOperationResult values and user dialogs. The path-based SafeExecuteWithRetry
 * finds the working directory, opens the repository, picks a remote and passes the work to the
 * address-based overload. That overload loops: on the first pass it may export proxy settings into
 * process environment variables, then it runs the action and sends each exception to Handle.
 * Handle sorts the exception by type and message text and shows the matching message; for
 * authentication failures it asks AuthHandler to refresh the session or collect new credentials,
 * and its return value decides whether the loop runs again. The SafeExecuteOnRepository overloads
 * open a found repository for one call without retry; they differ in which exceptions they catch
 * and whether they show an error.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Properties;
using DXP;
using LibGit2Sharp;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    internal class GitServiceHelpers
    {
        private readonly AuthHandler authHandler;
        private readonly IUIFactory uiFactory;

        /// <summary>
        /// Names of the environment variables SetProxyEnvironmentVariableIfNeeded reads; it only
        /// writes the first two, and a non-empty value in any of the three makes it leave the proxy
        /// alone.
        /// </summary>
        private const string GitProxyHttpVariableName = "http_proxy";
        private const string GitProxyHttpsVariableName = "https_proxy";
        private const string HttpProxyIgnore = "http_proxy_ignore";

        /// <summary>
        /// Section and key looked up in product info to get the learn-more link shown in the
        /// protocol error dialog.
        /// </summary>
        private const string SectionName = "URLs";
        private const string UsingVersionControlSettingName = "UsingVersionControl";


        public GitServiceHelpers(AuthHandler authHandler, IUIFactory uiFactory)
        {
            this.authHandler = authHandler;
            this.uiFactory = uiFactory;
        }

        /// <summary>
        /// Repository.Discover yields the .git folder, so a result of C:\repo\.git\ is combined
        /// with ".." and normalized to C:\repo. That path is returned when it is itself a valid
        /// repository; otherwise the discovered path is returned unchanged, which may be null or
        /// empty when nothing was found.
        /// </summary>
        public string Discover(string filename)
        {
            var repositoryPath = Repository.Discover(filename);
            if (!string.IsNullOrEmpty(repositoryPath))
            {
                var possibleRepositoryPath = Path.GetFullPath(Path.Combine(repositoryPath, ".."));
                if (Repository.IsValid(possibleRepositoryPath))
                    return possibleRepositoryPath;
            }

            return repositoryPath;
        }

        public Remote GetDefaultRemote(Repository repository)
        {
            // Prefers the remote that the current HEAD tracks, falls back to the first configured
            // remote, and gives null when the repository has no remotes.
            return repository.Network.Remotes.FirstOrDefault(remote => remote.Name == repository.Head.RemoteName)
                            ?? repository.Network.Remotes.FirstOrDefault();
        }

        public GitOperationResult SafeExecuteWithRetry(string path, Func<Repository, Remote, GitOperationResult> action, ICredentialsProvider credentialsProvider, IVcsProject vcsProject = null)
        {
            // An empty path fails at once, before any discovery and without any dialog.
            if (string.IsNullOrEmpty(path))
                return new GitOperationResult("path cannot be empty");
            
            var repositoryPath = Discover(path);
            if (string.IsNullOrEmpty(repositoryPath))
            {
                var message = Resources.Git_RepositoryNotFound;
                var messageToShow = FormatError(message);
                uiFactory.ShowError(messageToShow);
                return new GitOperationResult(message);
            }
            // The repository stays open for the whole retry loop below and is disposed only once
            // that loop returns.
            using (var repository = new Repository(repositoryPath))
            {
                var remote = GetDefaultRemote(repository);
                if (remote == null)
                {
                    var message = Resources.Git_NoRemoteURI;
                    var messageToShow = FormatError(message);
                    uiFactory.ShowError(messageToShow);
                    return new GitOperationResult(message);
                }
                // Every retry runs the action on the same open repository and remote; the remote's
                // URL drives proxy setup and credential lookup.
                return SafeExecuteWithRetry(remote.Url, () => action(repository, remote), credentialsProvider, false, vcsProject);
            }
        }

        /// <summary>
        /// Safe execution with retry for UI operations, internal git operations should go through action instead
        /// </summary>
        public GitOperationResult SafeExecuteWithRetry(string remoteAddress, Func<GitOperationResult> action, ICredentialsProvider credentialsProvider, bool silentMode = false, IVcsProject vcsProject = null)
        {
            var repeat = true;
            var proxyUsed = false;
            var retryCounter = 0;
            AuthMethod? authMethod = null;
            var result = GitOperationResult.Success;
            // Each pass either returns the action's result or records the failure; only Handle can
            // make the loop run again, so a failure it does not recover ends with that failure's
            // result.
            while (repeat)
            {
                try
                {
                    // Proxy variables are set once per call. If new Uri throws here, proxyUsed
                    // stays false, and the UriFormatException handler below ends the loop anyway.
                    if (!proxyUsed)
                        SetProxyEnvironmentVariableIfNeeded(remoteAddress);
                    proxyUsed = true;
                    // Tells the credentials provider which attempt this is: 0 first, then one more
                    // after each handled failure.
                    credentialsProvider.AttemptLogIn = retryCounter;
                    var retResult = action();
                    return retResult;
                }
                catch (UriFormatException e)
                {
                    // An address that Uri cannot parse ends the loop at once with no credential
                    // retry; the dialog is skipped in silent mode.
                    if(!silentMode)
                        ShowGitProtocolError(remoteAddress);
                    result = new GitOperationResult(e);
                    repeat = false;
                }
                catch (Exception e)
                {
                    result = new GitOperationResult(e);
                    // Handle may change retryCounter and authMethod through ref, so their values
                    // carry across passes.
                    repeat = Handle(vcsProject, remoteAddress, e, ref retryCounter, silentMode, ref authMethod);
                }
                // Example with saved server auth: a first 401 at counter 0 gets a silent session
                // refresh, and the loop retries with counter 1. A second 401 shows the auth error
                // first because the counter is above 0, then asks for credentials. If the refresh
                // turned an empty session ID into a filled one, AuthHandler lowers the counter to
                // -1, so this increment brings it back to 0 and the next failure gets another
                // silent refresh.
                retryCounter++;
            }

            return result;
        }

        /// <summary>
        /// Exports the system proxy for the remote into a process-level variable: https_proxy for
        /// an https remote, http_proxy for any other scheme. It does nothing when no proxy applies
        /// or when the environment already defines one.
        /// </summary>
        private void SetProxyEnvironmentVariableIfNeeded(string remoteAddress)
        {
            var uri = new Uri(remoteAddress);
            Uri proxyUri;
            string user, pass;

            // No proxy. Do nothing.
            if (Proxy.GetProxyInfo(uri, out proxyUri, out user, out pass) == WebProxyMode.NoProxy)
                return;

            var proxyStr = Environment.GetEnvironmentVariable(GitProxyHttpVariableName);
            if (string.IsNullOrEmpty(proxyStr))
                proxyStr = Environment.GetEnvironmentVariable(GitProxyHttpsVariableName);

            // The environment defines proxy settings. Do nothing.
            if (!string.IsNullOrEmpty(proxyStr) ||
                !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(HttpProxyIgnore)))
                return;

            var sb = new StringBuilder();
            sb.Append(proxyUri.Scheme + "://");
            if (!string.IsNullOrEmpty(user))
                sb.Append(user + ":" + pass + "@");

            sb.Append(string.Format("{0}:{1}", proxyUri.DnsSafeHost, proxyUri.Port));

            // Set proxy for the git library from DXP
            Environment.SetEnvironmentVariable(uri.Scheme == "https" ? GitProxyHttpsVariableName : GitProxyHttpVariableName, sb.ToString(), EnvironmentVariableTarget.Process);
        }

        /// <summary>
        /// Returns true only when the failure was an authentication error that AuthHandler resolved
        /// by a session refresh or by new credentials. In silent mode, or on user cancellation, it
        /// returns false without any UI.
        /// </summary>
        private bool Handle(IVcsProject vcsProject, string remoteAddress, Exception exception, ref int retryCounter, bool silentMode, ref AuthMethod? authMethod)
        {
            if (silentMode)
                return false;

            if (exception is UserCancelledException)
                return false;

            if (exception is NonFastForwardException)
            {
                var msg = FormatError(UI.Properties.Resources.GitServiceHelpers_FormatFastForwardError_Push_was_rejected, exception.Message);
                uiFactory.ShowError(msg);
                return false;
            }

            if (exception is LibGit2SharpException)
            {
                // Protocol problems are detected from the message text, since they come as the
                // general LibGit2SharpException type.
                if (exception.Message.Contains("You can't push to git://") || exception.Message.Contains("unsupported URL protocol"))
                {
                    ShowGitProtocolError(remoteAddress);
                    return false;
                }
                
                // A 403 is treated as a fixed denial and is never retried, unlike the 401 group
                // below.
                if (exception.Message.Contains("status code: 403"))
                {
                    uiFactory.ShowError(Resources.Git_Client_AccessDenied);
                    return false;
                }

                // Message fragments treated as authentication failures, which are the only case
                // that can trigger a retry.
                if (exception.Message.Contains("status code: 401") ||
                    exception.Message.Contains("failed to parse supported auth schemes") ||
                    exception.Message.Contains("failed to set credentials") ||
                    exception.Message.Contains("invalid authentication scheme") ||
                    exception.Message.Contains("has never connected") ||
                    exception.Message.Contains("too many redirects or authentication replays"))
                {
                    // On a repeat failure, the error for the previous attempt is shown before
                    // AuthHandler asks for credentials again.
                    if (retryCounter > 0)
                        ShowAuthError(vcsProject, remoteAddress, exception, authMethod);
                    
                    var serverName = GetServerName(vcsProject);
                    // authMethod is refreshed from the saved credentials, so the later message
                    // names the vault server or the raw address. When the user cancels the
                    // credentials prompt, no further error is shown.
                    var silentlyHandled = authHandler.HandleAuthError(serverName, remoteAddress, ref retryCounter, out authMethod, out var canceledByUser);
                    if (!silentlyHandled && !canceledByUser)
                        ShowAuthError(vcsProject, remoteAddress, exception, authMethod);
                    return silentlyHandled;
                }

                // Checked only after the status-code cases, and matched at the start of the
                // message while ignoring case.
                if (exception.Message.StartsWith("Client:Access denied",StringComparison.OrdinalIgnoreCase))
                {
                    uiFactory.ShowWarning(Resources.Git_Client_AccessDenied);
                    return false;
                }

                if (exception.Message.Contains("Client:No active subscription"))
                {
                    ShowNoActiveSubscription();
                    return false;
                }

                // Any other LibGit2Sharp failure, and after it any other exception type, falls
                // through to the generic connect error with no retry.
                uiFactory.ShowError(FormatError(exception.Message));
                return false;
            }

            uiFactory.ShowError(FormatError(exception.Message));
            return false;
        }

        /// <summary>
        /// Names the rejected scheme in the message: the URI scheme when the address parses, SSH
        /// for a git@ address, and empty otherwise.
        /// </summary>
        private void ShowGitProtocolError(string remoteAddress)
        {
            var schema = string.Empty;
            if (Uri.TryCreate(remoteAddress, UriKind.Absolute, out var uri))
                schema = uri.Scheme;
            else if (remoteAddress.StartsWith("git@"))
                schema = "SSH";

            var advertisements = new List<string>();
            var moreInfoLink = string.Empty;
            // The learn-more link is offered only when product info has a non-empty value for the
            // URLs/UsingVersionControl key, and that value is the link opened on click.
            if (
                IClientHelper.ProductInfo(GlobalVars.Client)?.
                TryGetValue(SectionName, UsingVersionControlSettingName, out moreInfoLink) == true && 
                !string.IsNullOrEmpty(moreInfoLink))
            {
                advertisements.Add(Resources.Git_ProtocolNotSupported_LearnMore);
            }

            var msg = string.Format(Resources.Git_ProtocolNotSupported, schema, "HTTP/HTTPS");
            var result = Utils.RunTaskDialog(string.Empty, msg, advertisements, TaskDialogIcon.TD_ERROR_ICON, false);
            if (result == TaskDialogResult.AdvertisementLinkClicked)
                Process.Start(moreInfoLink);
        }

        private void ShowNoActiveSubscription()
        {
            var message = string.Format(Resources.GIT_NoActiveSubscription);
            var result = Utils.RunTaskDialog(string.Empty, message, new List<string> { "Contact support", "Cancel operation" },
                TaskDialogIcon.TD_WARNING_ICON, true);
            // Only a click on an advertisement link leads on to the support page; any other dialog
            // result just closes it.
            if (result!= TaskDialogResult.AdvertisementLinkClicked)
                return;
            ShowContactSupport();
        }

        private void ShowContactSupport()
        {
            // The support page opens only when the portal returns a non-empty URL for the
            // GlobalSupport service.
            var globalSupportUrl = IClientHelper.GetDXPMelnotroPortal(GlobalVars.Client)?.GetPRT_GlobalServiceUrl("GlobalSupport");
            if (!string.IsNullOrEmpty(globalSupportUrl))
                Process.Start(globalSupportUrl);
        }

        private void ShowAuthError(IVcsProject vcsProject, string remoteAddress, Exception exception, AuthMethod? authMethod)
        {
            string connectTo = GetConnectTo(vcsProject, remoteAddress, authMethod);

            uiFactory.ShowError(AuthFormatError(connectTo, exception.Message));
        }

        /// <summary>
        /// A remote address is shown unless the project is a managed project and the auth method is
        /// Server, in which case the vault's readable name is shown.
        /// </summary>
        private string GetConnectTo(IVcsProject vcsProject, string remoteAddress, AuthMethod? authMethod)
        {
            var managedProjectGuid = vcsProject?.GetProject()?.DM_ManagedProjectGUID();
            if (string.IsNullOrEmpty(managedProjectGuid))
                return remoteAddress;
            if (authMethod == AuthMethod.Server) // vault
                return GetServerName(vcsProject);
            return remoteAddress;
        }

        // for all git operation messages we show human readable address instead of the vault GUID
        private string GetServerName(IVcsProject vcsProject)
        {
            var vaultGuid = vcsProject?.GetProject()?.DM_VaultGUID();
            if (string.IsNullOrEmpty(vaultGuid))
                return "Unknown Server";
            // Any missing step in the vault lookup chain, or an empty readable ID, gives the same
            // "Unknown Server" fallback.
            var humanId = EDP.Utils.GetVaultManager()?.GetInstalledVaultByGUID(vaultGuid)?.GetHRID();
            if (!string.IsNullOrEmpty(humanId))
                return humanId;
            return "Unknown Server";
        }

        /// <summary>
        /// Fills the Git_UnableToConnect resource with the message as {0} and the details as {1};
        /// non-blank details are put after a blank line with a "Details: " prefix.
        /// </summary>
        private string FormatError(string exceptionMessage, string details = "")
        {
            if(!string.IsNullOrWhiteSpace(details))
                details = string.Format("\r\n\r\nDetails: " + details);
            return string.Format(Resources.Git_UnableToConnect, exceptionMessage, details);
        }

        /// <summary>
        /// Same details layout as FormatError, but under a fixed authentication-failed heading.
        /// </summary>
        private string AuthFormatError(string connectTo, string details = "")
        {
            var preffix = "Authentication failed for '" + connectTo + "'\r\nInvalid username or password";
            if(!string.IsNullOrWhiteSpace(details))
                details = string.Format("\r\n\r\nDetails: " + details);
            return string.Format("{0}\r\n{1}", preffix, details);
        }

        // Execute some action on repository discovered by path.
        private T ExecuteOnRepository<T>(string repositoryPath, Func<Repository, T> action, T defaultValue = default(T))
        {
            // A path outside any repository returns defaultValue without running the action, and
            // exceptions from the action propagate to the caller.
            var repoPath = Discover(repositoryPath);
            if (string.IsNullOrEmpty(repoPath))
                return defaultValue;

            using (var originalRepository = new Repository(repoPath))
            {
                return action(originalRepository);
            }
        }

        /// <summary>
        /// Only exceptions thrown by the action are swallowed into defaultValue; errors from
        /// discovery or from opening the repository still propagate.
        /// </summary>
        public T SafeExecuteOnRepository<T>(string repositoryPath, Func<Repository, T> action, T defaultValue = default)
        {
            var repositoryPath1 = Discover(repositoryPath);
            if (string.IsNullOrEmpty(repositoryPath1))
                return defaultValue;

            using (var originalRepository = new Repository(repositoryPath1))
            {
                try
                {
                    return action(originalRepository);
                }
                catch
                {
                    return defaultValue;
                }
            }
        }

        /// <summary>
        /// A missing repository returns a failed result without any dialog. Any exception from
        /// opening the repository or from the action is shown to the user and returned as a failed
        /// result.
        /// </summary>
        public GitOperationResult SafeExecuteOnRepository(string repositoryPath, Func<Repository, GitOperationResult> action)
        {
            try
            {
                return ExecuteOnRepository(repositoryPath, action, new GitOperationResult(Resources.Git_RepositoryNotFound));
            }    
            catch (Exception e)
            {
                var messageToShow = FormatError(e.Message);
                uiFactory.ShowError(messageToShow);
                return new GitOperationResult(e); 
            }
        }

        /// <summary>
        /// Wraps the action so that it returns Success, which gives it the same not-found and error
        /// handling as the GitOperationResult overload.
        /// </summary>
        public void SafeExecuteOnRepository(string repositoryPath, Action<Repository> action)
        {
            SafeExecuteOnRepository(repositoryPath, repository =>
            {
                action(repository);
                return GitOperationResult.Success;
            });
        }
    }
}
