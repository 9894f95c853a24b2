/*
 * Answers questions about components stored in vaults. Each vault is looked up by GUID through the
 * shared Config.Vaults manager, and its vault client is then queried. A component is either an
 * item or a revision; the protected virtual methods convert between the two, check existence and
 * read a revision's parameters. Each of these has a synchronous wrapper and an async wrapper that
 * runs it through Task.Factory.StartNew. GetVault throws VaultNotFoundException for an unknown
 * GUID, while TryGetVault returns null, so the enabled, name and catalog queries report a missing
 * vault as false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Edp.SupplyChain.Afs.Wrappers;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Exceptions;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.SupplyChain.Afs
{
    public class VaultHelper : IVaultHelper
    {
        public bool IsVaultEnabled(string vaultGuid) => TryGetVault(vaultGuid) != null;
        public string GetVaultName(string vaultGuid) => TryGetVault(vaultGuid)?.Name;
        public bool HasPartCatalog(string vaultGuid) => TryGetVault(vaultGuid)?.PartCatalogClient != null;

        protected IVaultItem GetVault(string vaultGuid)
        {
            var vault = Config.Vaults.GetVault(VaultId.FromGuid(vaultGuid));
            if (vault == null)
                throw new VaultNotFoundException(vaultGuid);

            return vault;
        }

        protected IVaultItem TryGetVault(string vaultGuid) => Config.Vaults.GetVault(VaultId.FromGuid(vaultGuid));

        public ComponentInfo GetComponentRevision(ComponentInfo component) => GetComponentRevisionInternal(component);

        public Task<ComponentInfo> GetComponentRevisionAsync(ComponentInfo component) => Task.Factory.StartNew(() => GetComponentRevisionInternal(component));
        
        protected virtual ComponentInfo GetComponentRevisionInternal(ComponentInfo component)
        {
            // Revisions pass through unchanged; only items need a lookup to find their revision.
            if (component.Type == ComponentInfo.ComponentType.Revision)
                return component;

            // Note: There are no methods to get the latest component revision.
            var revisions = GetVault(component.VaultGuid).VaultClient.GetItemRevisions($"ItemGUID = '{component.Guid?.Replace("'", "''")}'", new VaultRequestOptions(new[] { VaultRequestOption.CurrentRevision }));
            // The revision with the newest ReleaseDate counts as the latest, and when no revisions
            // come back the result is null.
            var latestRevision = revisions.OrderByDescending(item => item.ReleaseDate).FirstOrDefault();
            return latestRevision == null ? null : new ComponentInfo(ComponentInfo.ComponentType.Revision, latestRevision.GUID, component.VaultGuid);
        }

        public ComponentInfo GetComponentItem(ComponentInfo component) => GetComponentItemInternal(component);

        public Task<ComponentInfo> GetComponentItemAsync(ComponentInfo component) => Task.Factory.StartNew(() => GetComponentItemInternal(component));

        protected virtual ComponentInfo GetComponentItemInternal(ComponentInfo component)
        {
            if (component.Type == ComponentInfo.ComponentType.Item)
                return component;

            // A revision's owning item is read from its ItemGUID; the result is null when the
            // revision GUID isn't found.
            var revision = GetVault(component.VaultGuid).VaultClient.GetItemRevisionByGuid(component.Guid, new VaultRequestOptions(new[] { VaultRequestOption.CurrentRevision }));
            return revision == null ? null : new ComponentInfo(ComponentInfo.ComponentType.Item, revision.ItemGUID, component.VaultGuid);
        }

        public bool ComponentExists(ComponentInfo component) => ComponentExistsInternal(component);

        public Task<bool> ComponentExistsAsync(ComponentInfo component) => Task.Factory.StartNew(() => ComponentExistsInternal(component));

        /// <summary>
        /// Throws VaultNotFoundException for an unknown GUID, just as GetSessionId does below.
        /// </summary>
        public Uri GetVaultUrl(string serverGuid) => new Uri(GetVault(serverGuid).VaultClient.ServiceUrl);

        public string GetSessionId(string serverGuid) => GetVault(serverGuid).VaultClient.SessionId;

        protected virtual bool ComponentExistsInternal(ComponentInfo component)
        {
            var vault = GetVault(component.VaultGuid);

            // Items and revisions are checked through different client calls, and any other
            // component type raises ArgumentOutOfRangeException.
            switch (component.Type)
            {
            case ComponentInfo.ComponentType.Item:
                var item = vault.VaultClient.GetItemByGuid(component.Guid, new VaultRequestOptions(new[] { VaultRequestOption.CurrentRevision }));
                return item != null;

            case ComponentInfo.ComponentType.Revision:
                var revision = vault.VaultClient.GetItemRevisionByGuid(component.Guid, new VaultRequestOptions(new[] { VaultRequestOption.CurrentRevision }));
                return revision != null;

            default:
                throw new ArgumentOutOfRangeException(nameof(component));
            }
        }

        public IDictionary<string, string> GetComponentParameters(ComponentInfo component) => GetComponentParametersInternal(component);

        public Task<IDictionary<string, string>> GetComponentParametersAsync(ComponentInfo component) => Task.Factory.StartNew(() => GetComponentParametersInternal(component));

        protected virtual IDictionary<string, string> GetComponentParametersInternal(ComponentInfo component)
        {
            var result = new Dictionary<string, string>();
            var vault = GetVault(component.VaultGuid);
            // An item with no revisions, or a revision that can't be read, yields an empty
            // dictionary rather than null.
            component = GetComponentRevisionInternal(component);
            if (component == null)
                return result;

            var revision = vault.VaultClient.GetItemRevisionByGuid(component.Guid, new VaultRequestOptions(new[] { VaultRequestOption.CurrentRevision, VaultRequestOption.ReadOnly }));
            if (revision == null)
                return result;

            // The four fixed keys are added first. A revision parameter whose HRID matches one of
            // them overwrites it through the indexer instead of throwing.
            result.Add("Revision ID", revision.HRID);
            result.Add("Name", revision.Comment);
            result.Add("Description", revision.Description);
            result.Add("Item ID", revision.ItemHRID);

            foreach (var parameter in revision.RevisionParameters)
                result[parameter.HRID] = parameter.ParameterValue;

            return result;
        }
    }
}
