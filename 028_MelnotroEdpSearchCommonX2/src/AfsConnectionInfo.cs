/*
 * Wraps one vault as a connection description. URLs, identifiers and the user GUID are read once
 * in the constructor, while feature checks and session IDs are queried from the vault on each
 * call. GetSessionIdAsync waits on a pool thread until the vault is ready and starts a session if
 * none is running. It then reads the session handle, which must not be blank.
 */
namespace Melnotro.Edp.Search.Common.X2
{
    using Melnotro.Edp.Search.Common.Interfaces;
    using Rt_EDMS;
    using System;
    using System.Threading.Tasks;

    internal class AfsConnectionInfo : IAfsConnectionInfo
    {
        private const string SoapIndecator = "?cls=soap";
        private const string SearchServiceKind = "SEARCHBASE";
        private readonly IEDMS_Vault vault;
        private readonly string contentVaultGuid = "B7D15EC3-160A-466F-A46C-7801FE6295A7";

        public string ServerUrl { get; }
        public string SearchServiceUrl { get; }
        public string ProjectsServiceUrl { get; }
        public string Id { get; }
        public string Name { get; }
        public string UserGuid { get; }
        
        public AfsConnectionInfo(IEDMS_Vault vault, IEDMS_DiscoveryServiceManager discoveryServiceManager)
        {
            this.vault = vault;
            this.ServerUrl = vault.GetServiceURL();
            this.SearchServiceUrl = discoveryServiceManager.GetServiceURL(SearchServiceKind);
            this.ProjectsServiceUrl = discoveryServiceManager.ProjectsServiceUrl();
            // Appends the SOAP query suffix only when it is absent, so a URL that already carries
            // it is left unchanged; the suffix check is case-sensitive.
            if (!ServerUrl.EndsWith(SoapIndecator))
            {
                ServerUrl = ServerUrl + SoapIndecator;
            }

            this.Id = vault.GetVaultGUID();
            this.Name = vault.GetHRID();
            this.UserGuid = vault.GetUserGUID();

            // Content-vault status is an exact, case-sensitive string match of the vault GUID
            // against the fixed constant, so the same GUID in lowercase would not match.
            this.IsContentVault = Id == contentVaultGuid;
        }

        public virtual bool IsFeatureSupported(string featureName)
        {
            return this.vault.IsFeatureSupported(featureName);
        }

        public bool IsContentVault { get; }

        public virtual async Task<string> GetSessionIdAsync()
        {
            // WaitVaultReady blocks, so it runs on a pool thread to keep the caller's thread free
            // while it waits.
            await Task.Run(() => vault.WaitVaultReady());
            if (!vault.IsVaultSessionStarted())
            {
                await vault.StartVaultSessionAsync().ValueAsync();
            }

            return GetSessionIdCore();
        }

        public bool IsOffline => false;

        private string GetSessionIdCore()
        {
            var result = vault.GetSessionHandle();
            if (string.IsNullOrWhiteSpace(result))
            {
                // A blank handle after the session start counts as a failed login, so callers get
                // an exception instead of an empty session ID.
                throw new VaultLoginException("Failed to login into '" + Name + "'.");
            }

            return result;
        }
    }
}
