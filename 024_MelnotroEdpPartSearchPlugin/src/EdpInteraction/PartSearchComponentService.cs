/*
 * Serves part search with component details and revision info read from vaults. GetDetailsAsync
 * turns a descriptor into a vault GUID and a revision GUID. It then builds a vault client from
 * that vault's URL and session id and asks the AFS component service for the revision details.
 * GetItemRevisionInfo fetches the latest revision through a registered vault client and pairs it
 * with component details. IsVaultAvailable delegates to DxpWrapper.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.Classes.ComponentService;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using static Melnotro.Edp.SupplyChain.Afs.Config;
using Melnotro.Edp.SupplyChain.Afs.Wrappers;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Edp.Search.Common.AFS;
using Melnotro.Edp.Search.Common.X2;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    public class PartSearchComponentService : IPartSearchComponentService
    {
        /// <summary>
        /// Static, so the helper and the AFS service are created once and shared by all instances.
        /// </summary>
        private static readonly IVaultHelper VaultHelper = SupplyChainEntry.Instance.VaultHelper;

        private static readonly IAfsComponentService AfsComponentService = new AfsComponentService(new SpecialFolderProvider());

        public async Task<Search.Common.Interfaces.Dto.Component.ComponentDetails> GetDetailsAsync(ComponentDescriptor component)
        {
            string vaultGuid;
            string itemGuid;
            switch (component.Type)
            {
                case ComponentDescriptor.ComponentType.Revision:
                    vaultGuid = component.VaultGuid;
                    itemGuid = component.Guid;
                    break;
                case ComponentDescriptor.ComponentType.Component:
                    // A plain component descriptor first has to be resolved to a revision, which
                    // supplies the vault and revision GUIDs. ConfigureAwait(true) resumes on the
                    // captured context.
                    var componentInfo = await VaultHelper.GetComponentRevisionAsync(component.ToComponentInfo()).ConfigureAwait(true);
                    vaultGuid = componentInfo.VaultGuid;
                    itemGuid = componentInfo.Guid;
                    break;
                default:
                    // Any descriptor type other than Revision or Component throws here.
                    throw new ArgumentOutOfRangeException(nameof(component.Type));
            }

            // The client is bound to the session of the resolved vault, so details are read with
            // that vault's session.
            var vaultClient = new VaultClient(VaultHelper.GetVaultUrl(vaultGuid)) {SessionID = VaultHelper.GetSessionId(vaultGuid)};
            var details = await AfsComponentService.GetRevisionDetailsAsync(vaultClient, itemGuid);
            return details;
        }

        public async Task<IRevisionInfo> GetItemRevisionInfo(string componentGuid, string vaultGuid)
        {
            // Null when the vault is not registered or exposes no client, and the method then
            // returns null before any request.
            var vaultClient = Vaults.GetVault(VaultId.FromGuid(vaultGuid))?.VaultClient;
            if (vaultClient == null)
            {
                return null;
            }

            // The blocking vault call runs on a thread-pool thread and asks only for the latest
            // revision of the item.
            var revision = await Task.Run(() => vaultClient.GetItemRevisionByGuid(componentGuid, new VaultRequestOptions(VaultRequestOption.LatestRevision))).ConfigureAwait(true);
            if (revision == null)
            {
                return null;
            }

            var componentService = new ComponentService();
            // Uses the GUID of the fetched revision rather than the input GUID, so the details
            // match the revision that is returned.
            var specificationComponent = new SpecificationVaultComponent(vaultGuid, revision.GUID);
            var details = await componentService.GetComponentDetailAsync(specificationComponent).ConfigureAwait(true);

            return new RevisionInfo(revision, details);
        }

        public bool IsVaultAvailable(string vaultGuid)
        {
            return DxpWrapper.CheckVaultAvailability(vaultGuid);
        }
    }
}
