/*
 * Describes one generic component template and turns it into placement info. It does this by
 * looking up the latest revision of the template's symbol and footprint items in the vault through
 * the supply-chain helper. Both lookups start on the first GetPlacementInfo call, and their tasks
 * are kept in fields, so later calls reuse the same results instead of querying again.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.Interfaces.Generics;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Generics
{
    /// <inheritdoc />
    public class GenericComponentTemplateInfo : IGenericComponentTemplateInfo
    {
        private readonly IVaultHelper supplyChainVaultHelper;
        private readonly string symbolItemGuid;
        private readonly string footprintItemGuid;
        private readonly IDictionary<string, string> parameters;

        /// <summary>
        /// Cached lookup tasks, null until the first GetPlacementInfo call; a faulted task stays
        /// cached, so later calls see the same fault.
        /// </summary>
        private Task<string> symbolItemGuidTask;
        private Task<string> footprintItemGuidTask;

        /// <inheritdoc />
        public string ServerGuid { get; }

        /// <inheritdoc />
        public string TemplateItemRevisionGuid { get; }

        /// <inheritdoc />
        public string ComponentTypeGuid { get; }

        /// <inheritdoc />
        public string ComponentTypeName { get; }

        /// <inheritdoc />
        public string Name { get; }
        
        /// <inheritdoc/>
        public GenericComponentTemplateInfo(
            string serverGuid,
            string templateItemRevisionGuid,
            string componentTypeGuid,
            string componentTypeName,
            string name,
            string symbolItemGuid,
            string footprintItemGuid,
            IDictionary<string, string> parameters)
        {
            ServerGuid = serverGuid;
            TemplateItemRevisionGuid = templateItemRevisionGuid;
            ComponentTypeGuid = componentTypeGuid;
            ComponentTypeName = componentTypeName;
            Name = name;
            this.symbolItemGuid = symbolItemGuid;
            this.footprintItemGuid = footprintItemGuid;
            this.parameters = parameters;

            // The helper is taken from the shared supply-chain instance once, when the object is
            // built.
            supplyChainVaultHelper = SupplyChainEntry.Instance.VaultHelper;
        }

        /// <inheritdoc />
        public async Task<GenericComponentPlacementInfo> GetPlacementInfo()
        {
            symbolItemGuidTask = symbolItemGuidTask ?? GetLatestRevisionGuidByItemGuid(symbolItemGuid);
            footprintItemGuidTask = footprintItemGuidTask ?? GetLatestRevisionGuidByItemGuid(footprintItemGuid);

            // Both lookups run concurrently; if either faults, the await throws and no placement
            // info is produced.
            var revisionGuids =
                await Task.WhenAll(new[] { symbolItemGuidTask, footprintItemGuidTask }).ConfigureAwait(false);

            // Index 0 is the symbol and index 1 the footprint, following the array order passed to
            // WhenAll. A revision GUID here may be null when the lookup found no revision.
            var symbolRevisionInfo = new RevisionInfo(ServerGuid, symbolItemGuid, revisionGuids[0]);
            var footprintRevisionInfo = new RevisionInfo(ServerGuid, footprintItemGuid, revisionGuids[1]); 

            return new GenericComponentPlacementInfo(Name, symbolRevisionInfo, footprintRevisionInfo, parameters, ComponentTypeName);
        }

        private async Task<string> GetLatestRevisionGuidByItemGuid(string itemGuid)
        {
            // The item is looked up by its GUID on this template's server, with the component type
            // left as Unknown.
            var componentInfo = new ComponentInfo(ComponentInfo.ComponentType.Unknown, itemGuid, ServerGuid);

            var infoAluRevision =
                await supplyChainVaultHelper.GetComponentRevisionAsync(componentInfo).ConfigureAwait(false);
            
            return infoAluRevision?.Guid;
        }
    }
}
