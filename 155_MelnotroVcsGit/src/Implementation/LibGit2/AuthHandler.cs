using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Services;
using DXP;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    /// <summary>
    /// Decides after an auth failure whether to retry: Server logins get one silent session
    /// refresh, everything else asks the user for new credentials.
    /// </summary>
    internal class AuthHandler
    {
        private readonly IUIFactory uiFactory;
        private readonly ICredentialsService credentialsService;
        private readonly IEDMS_DXPServerManager dxpServerManager;

        public AuthHandler(IUIFactory uiFactory, ICredentialsService credentialsService)
        {
            this.uiFactory = uiFactory;
            this.credentialsService = credentialsService;
            dxpServerManager = Utils.GetDXPServerManager();
        }

        /// <summary>
        /// Handle auth errors depending on AuthMethod
        /// </summary>
        /// <param name="remoteAddress">Address of failed authentication</param>
        /// <param name="retryCounter">Default is 0, will be increased after soft reset session</param>
        /// <param name="authMethod">Current auth method for: server - vault, other (https, ssh) - git</param>
        /// <returns>true - means than the error can be resolved silently and the opration should be retried, false - means 'Retry' will not help</returns>
        public bool HandleAuthError(string serverName, string remoteAddress, ref int retryCounter, out AuthMethod? authMethod, out bool canceledByUser)
        {
            canceledByUser = false;
            var savedAuth = credentialsService.GetAuth(remoteAddress);
            authMethod = savedAuth?.Method;
            // try to silently refresh session
            if (savedAuth != null && savedAuth.Method == AuthMethod.Server && retryCounter == 0)
            {
                var before = dxpServerManager.GetSessionID();
                RefreshSession();
                var after = dxpServerManager.GetSessionID();
                // Still no session after refreshing means the login failed and retrying is
                // pointless.
                if (string.IsNullOrEmpty(after))
                    return false;
                //if session was expired, then no need to retry it again
                if (string.IsNullOrEmpty(before) && !string.IsNullOrEmpty(after))
                    retryCounter--;
                return true;
            }

            // ask user new password/passphrase
            var passwordChanged = AskNewCredentials(serverName, remoteAddress, savedAuth, out canceledByUser);
            return passwordChanged;
        }

        /// <summary>
        /// Returns true only when the user supplied new credentials, which are saved for the
        /// address before the retry.
        /// </summary>
        private bool AskNewCredentials(string serverName, string remoteAddress, AuthSettings auth, out bool canceledByUser)
        {
            canceledByUser = false;

            var newAuth = uiFactory.AskNewCredentials(serverName, remoteAddress, auth);

            if (newAuth == null)
            {
                canceledByUser = true;
                return false;
            }
            credentialsService.SaveAuth(remoteAddress, newAuth);
            return true;
        }

        /// <summary>
        /// With no session a fresh workspace login is done instead of a refresh.
        /// </summary>
        private bool RefreshSession()
        {
            return string.IsNullOrEmpty(dxpServerManager.GetSessionID()) ?
                dxpServerManager.LoginWithWorkspace(string.Empty) :
                dxpServerManager.RefreshSession();
        }
    }
}
