/*
 * Builds LibGit2Sharp credential callbacks. CredentialsBase captures the host server manager and a
 * credentials provider. GeneralCredentials answers each credential request by looking up the auth
 * settings stored for the URL. If the URL has none, it tries the parent URL. A session-created
 * entry becomes basic credentials taken from the current server session. Username and password are
 * returned when the remote accepts them and basic settings exist. Otherwise default credentials
 * are returned when allowed, and null when they are not.
 */
using System;
using System.Linq;
// using EDP; -- the host SDK helpers are those of DXP (DXP.Utils)
using DXP;
using LibGit2Sharp;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Services;

namespace Melnotro.Vcs.Git.Implementation.LibGit2.Auth
{
    internal abstract class CredentialsBase
    {
        protected readonly IEDMS_DXPServerManager DxpServerManager;
        protected readonly ICredentialsProvider Provider;

        protected CredentialsBase(ICredentialsProvider provider)
        {
            // The server manager is fetched once, at construction, and shared by every subclass.
            DxpServerManager = Utils.GetDXPServerManager();
            Provider = provider;
        }

        public abstract LibGit2Sharp.Handlers.CredentialsHandler GetCredentialsHandler();
        
    }

    internal class GeneralCredentials : CredentialsBase
    {
        public GeneralCredentials(ICredentialsProvider provider) : base(provider)
        {
        }

        public override LibGit2Sharp.Handlers.CredentialsHandler GetCredentialsHandler() 
            => ProviderInternal;

        private LibGit2Sharp.Credentials ProviderInternal(string url, string usernameFromUrl, SupportedCredentialTypes types)
        {
            var authSettigs = GetAuthSettings(url);
            
            //Basic
            if (types.HasFlag(SupportedCredentialTypes.UsernamePassword) && authSettigs is not null
                                                                         && authSettigs.Method is AuthMethod.Basic)
            {
                var basicSetting = authSettigs.BasicSettings;
                if (basicSetting is not null)
                {
                    return new SecureUsernamePasswordCredentials
                    {
                        Username = basicSetting.UserName, Password = basicSetting.Password
                    };
                }
            }
            
            //Default
            if (types.HasFlag(SupportedCredentialTypes.Default))
            {
                return new DefaultCredentials();
            }

            return null;
        } 
        
        private AuthSettings GetAuthSettings(string uri)
        {
            // The exact URL is tried first; the parent URL is tried only when nothing is stored
            // for the exact one.
            var auth = Provider.CredentialsService.GetAuth(uri) ?? TryRestoreAuthSettigs(uri);
            // The returned settings object is changed in place to Basic. If no session was
            // available, BasicSettings becomes null, so the basic branch in the handler is
            // skipped.
            if (auth is not null && auth.Method == AuthMethod.SessionCreated)
            {
                auth.BasicSettings = CreateAuthOnSession(uri);
                auth.Method = AuthMethod.Basic;
            }

            return auth;
        }

        //restore password for subfolder of project
        private AuthSettings TryRestoreAuthSettigs(string uriString)
        {
            // A relative URI has no parent to fall back to, so nothing is restored.
            if (!Uri.IsWellFormedUriString(uriString, UriKind.Absolute))
            {
                //Relative Uri .. do nothing
                return null;
            }

            var uri = new Uri(uriString);
            var segments = uri.Segments.Take(uri.Segments.Length - 1);
            var builder = new UriBuilder(uri)
            {
                Path = String.Concat(segments).TrimEnd('/')
            };

            var auth = Provider.CredentialsService.GetAuth(builder.Uri.ToString());

            if (auth is not null)
            {
                // Settings found for the parent are saved under the original URL, so the next
                // lookup for it succeeds directly.
                Provider.CredentialsService.SaveAuth(uriString, auth);
                return auth;
            }

            return null;
        }
        
        private BasicAuthSettings CreateAuthOnSession(string uri)
        {
            // On the first login attempt (AttemptLogIn of 1 or less), the current server session
            // ID serves as the password. Later attempts copy the basic settings already stored for
            // the URI.
            if (Provider.AttemptLogIn <= 1)
            {
                BasicAuthSettings settings = new BasicAuthSettings();
                
                // Without a session there is nothing to log in with, so null basic settings are
                // returned.
                var session = DxpServerManager.GetSessionID();
                if (session is null)
                {
                    return null;
                }

                var userInfo = DxpServerManager.GetUserInfo();
                settings.UserName = userInfo.GetUserName();
                settings.Password = Provider.CredentialsService.CreateSecureString(session);
                return settings;
            }
            else
            {
                var settings = Provider.CredentialsService.GetAuth(uri);
                if (settings.BasicSettings is null)
                {
                    return null;
                }
                
                return new BasicAuthSettings()
                {
                    UserName = settings.BasicSettings.UserName,
                    Password = settings.BasicSettings.Password
                };
            }
        }
    }
}
