/*
 * Defines access-right flags and a credential source that gets a share token from the host portal.
 * It acts only when a remote asks for username/password, and it needs a signed-in portal session.
 * It resolves the subject ID, either from the auth options or by looking up the managed project
 * GUID. It then asks for a token for the server, the subject and the requested access right. The
 * portal user name and that token become the credentials. A missing session or a failed lookup
 * throws an exception.
 */
using System;
using Melnotro.Vcs.Git.Services;
using DXP;
using LibGit2Sharp;
using Melnotro.Vcs.Git.Properties;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    /// <summary>
    /// Flags combine bitwise, so All equals 0xF. The combined value is passed to the share manager
    /// as an int.
    /// </summary>
    [Flags]
    public enum AccessRight
    {
        Read = 0x1,
        Update = 0x2,
        Create = 0x4,
        Delete = 0x8,
        All = Read | Update | Create | Delete
    }
}

namespace Melnotro.Vcs.Git.Implementation.LibGit2.Auth
{
    internal class WipShareCredentials : CredentialsBase
    {
        private readonly AuthOptions authOption;

        public WipShareCredentials(ICredentialsProvider provider, AuthOptions authOptions) : base(provider) 
            => authOption = authOptions;

        public override LibGit2Sharp.Handlers.CredentialsHandler GetCredentialsHandler()
            => CredentialsHandler;

        private Credentials CredentialsHandler(string url, string usernameFromUrl, SupportedCredentialTypes types)
        {
            if (types.HasFlag(SupportedCredentialTypes.UsernamePassword))
            {
                IEDM_ShareManager shareManager = DxpServerManager.GetShareManager();
                IDXPMelnotroPortal dxpMelnotroPortal = GlobalVars.Client.GetDXPMelnotroPortal();
                string session = dxpMelnotroPortal.PortalSessionHandle();
                if (string.IsNullOrEmpty(session))
                {
                    throw new Exception(Resources.GIT_UserIsNotSignedIn);
                }

                var userName = dxpMelnotroPortal.UserName();
                var serverId = authOption.ServerId;
                var subjectId = authOption.SubjectId;
                string errorCode = null;
                string errorMessage = null;
                
                // The lookup runs only when the options carry no subject ID, and its error outputs
                // feed the check that follows.
                if (string.IsNullOrEmpty(subjectId))
                {
                    subjectId = shareManager.GetSubjectGUIDByOriginalGUIDWithError(session,
                        authOption.ManagedProjectGUID, out errorCode, out errorMessage);
                }

                // Only a reported error message aborts here; with an empty subject and no message,
                // the token request still runs.
                if (string.IsNullOrEmpty(subjectId) && !String.IsNullOrEmpty(errorMessage))
                {
                    RaiseException(errorCode, errorMessage);
                }

                var token = shareManager.GetTokenByAccessLevelWithError(session, serverId, subjectId,
                    (int)authOption.AccessRight, out errorCode, out errorMessage);

                if (!String.IsNullOrEmpty(token))
                {
                    return new SecureUsernamePasswordCredentials
                    {
                        Username = userName, Password = Provider.CredentialsService.CreateSecureString(token)
                    };
                }

                // Reached when no token came back; the token request's own error code and message
                // are reported.
                RaiseException(errorCode, errorMessage);
            }

            // Reached only when username/password was not among the requested types, because every
            // other path returns or throws.
            return null;
        }

        /// <summary>
        /// Always throws: with no code the message stands alone, otherwise the text is code and
        /// message joined by a colon, such as "E1:Denied".
        /// </summary>
        private void RaiseException(string errorCode, string errorMessage)
        {
            if (String.IsNullOrEmpty(errorCode))
            {
                throw new Exception(errorMessage);
            }

            throw new Exception(errorCode + ":" + errorMessage);
        }
    }
}
