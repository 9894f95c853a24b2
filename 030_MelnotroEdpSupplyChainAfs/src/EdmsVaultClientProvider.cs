/*
 * Builds a vault entry from an EDMS vault object. CreateAsync copies the session handle and name
 * and wraps the vault's SOAP service URL in a client. When a part catalog URL can be found, it
 * also builds a catalog client that shares the same session. In server mode the catalog URL comes
 * from the vault itself; otherwise it comes from the global portal service, and any exception
 * there simply leaves the entry without a catalog client. Supported features are read once, at
 * creation, into a set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Afs.Wrappers;
using Rt_EDMS;

namespace Melnotro.Edp.SupplyChain.Afs
{
    internal class EdmsVaultClientProvider : IVaultItem
    {
        private const string FeatureSolidWorksPcbServices = "SolidWorksPCBServicesSupport";

        public VaultClientWrapper VaultClient { get; private set; }
        public PartCatalogClientWrapper PartCatalogClient { get; private set; }

        public string SessionId { get; private set; }
        public string Name { get; private set; }

        public ISet<VaultFeature> Features { get; private set; }

        public bool IsEnterpriseVault { get; private set; }

        IVaultClient IVaultItem.VaultClient => VaultClient;
        IPartCatalogClient IVaultItem.PartCatalogClient => PartCatalogClient;
        
        public static async Task<EdmsVaultClientProvider> CreateAsync(IEDMS_Vault edmsVault, bool isEnterpriseVault)
        {
            var result = new EdmsVaultClientProvider();
            
            result.SessionId = edmsVault.GetSessionHandle();
            result.Name = edmsVault.GetHRID();
            result.IsEnterpriseVault = isEnterpriseVault;

            string vaultServiceUrl = edmsVault.GetServiceURL();
            // Appends the SOAP class query only when it is missing, so a URL that already ends
            // with it is not given a second copy.
            if (!vaultServiceUrl.EndsWith("?cls=soap"))
                vaultServiceUrl += "?cls=soap";
            result.VaultClient = new VaultClientWrapper(vaultServiceUrl) { SessionId = result.SessionId };

            var partCatalogUrl = await GetPartCatalogUrl(edmsVault).ConfigureAwait(false);
            // PartCatalogClient stays null when no catalog URL is found, and callers test it for
            // null to tell whether the vault has a catalog.
            if (!string.IsNullOrEmpty(partCatalogUrl))
                result.PartCatalogClient = new PartCatalogClientWrapper(partCatalogUrl) { SessionId = result.SessionId };

            result.Features = GetFeatures(edmsVault);

            return result;
        }

        /// <summary>
        /// Maps EDMS feature strings to VaultFeature values. Only the SolidWorks PCB services flag
        /// is checked, so the set is either empty or holds that one entry.
        /// </summary>
        private static ISet<VaultFeature> GetFeatures(IEDMS_Vault edmsVault)
        {
            var features = new HashSet<VaultFeature>();

            if (edmsVault.IsFeatureSupported(FeatureSolidWorksPcbServices))
                features.Add(VaultFeature.SolidWorksPcbServer);

            return features;
        }

        private static Task<string> GetPartCatalogUrl(IEDMS_Vault edmsVault)
        {
            // Server-mode vaults fetch the catalog URL on a separate task. Other modes read it
            // synchronously from the portal and return it as an already completed task.
            if (edmsVault.GetMode() == TEDMS_VaultMode.EDMS_VM_SERVER)
                return Task.Factory.StartNew(edmsVault.GetCatalogURL);

            try
            {

                return Task.FromResult(DXP.GlobalVars.Client.GetDXPMelnotroPortal().GetPRT_GlobalServiceUrl("PartCatalogUrl"));
            }
            catch (Exception)
            {
                // Returns a task holding null, so awaiting this result yields null.
                return Task.FromResult<string>(null);
            }
        }
    }
}
