/*
 * Represents one footprint, symbol or simulation model revision held on a vault server as an item
 * in component search. The constructor indexes the supplied parameters and builds the displayed
 * parameter set. It also sets up two AsyncLazy loaders, one for the revision and one for the
 * vault's lifecycle states, which revision info, model listing and placement all await. Models are
 * fetched per kind through the component service. Placement and drag-and-drop first preload the
 * model files, then build a ServerModelPlacementInfo for the model placer. Editing, datasheets and
 * replacement throw NotSupportedException, while item links and supply chain return empty lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Common.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.ComponentSearch.ServerWrapper.WhereUsed;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.Interfaces.Dto.ServerObjects;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;
using DXP;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
    internal class ServerModelItemInfo : AbstractComponentInfo, IServerModelItem
    {
        private readonly ServerRelatedDetails serverRelatedDetails;
        private readonly VaultClient vaultClient;

        /// <summary>
        /// Awaited by GetRevisionInfoAsync and GetModelsAsync, and read through Value in
        /// GetPlacementInfo, so all three share this one loader.
        /// </summary>
        private readonly AsyncLazy<ALU_ItemRevision> getRevisionAsync;
        private readonly AsyncLazy<Melnotro.Sdk.DxpAppServer.VaultServiceProxy._ALU_LifeCycleStateList> getLifecycleStatesAsync;
        /// <summary>
        /// Written onto the loaded revision in GetRevisionInfoAsync, replacing whatever lifecycle
        /// state the server returned.
        /// </summary>
        private readonly string lifecycleStateGuid;
        private readonly Melnotro.Edp.ComponentSearch.Interfaces.SearchSources.ModelKind kind;
        private readonly ProjectsClient projectsClient;

        private const string RevisionHridParameterName = "Revision ID";
        private const string ServerParameterName = "Server";

        /// <summary>
        /// Owner-document kinds, compared case-insensitively, in which drag-and-drop is offered.
        /// The constructor always adds "CmpLib" and adds "SCH" only for simulation models.
        /// </summary>
        private List<string> allowedDragDropDocumentTypes = new List<string>();

        /// <summary>
        /// Alias for the base Guid, used as the revision identifier for server lookups, where-used
        /// queries and placement.
        /// </summary>
        private string RevisionGuid => Guid;

        /// <summary>
        /// True only when the current view's owner document is a schematic and this model is a
        /// simulation. A null anywhere in the client, view or document chain gives null, which
        /// fails the comparison.
        /// </summary>
        public override bool IsPlacementAvailable => string.Equals(GlobalVars.Client?.GetCurrentView()?.GetOwnerDocument()?.GetKind(), "SCH", StringComparison.OrdinalIgnoreCase) &&
            kind == Interfaces.SearchSources.ModelKind.Simulation;

        /// <summary>
        /// For example, a footprint model allows drag-and-drop only in a CmpLib document, while a
        /// simulation model allows it in CmpLib or SCH.
        /// </summary>
        public override bool IsDragDropAvailable => allowedDragDropDocumentTypes.Any(doc => string.Equals(GlobalVars.Client?.GetCurrentView()?.GetOwnerDocument()?.GetKind(),
                doc, StringComparison.OrdinalIgnoreCase));

        internal ServerModelItemInfo(ServerRelatedDetails serverRelatedDetails, VaultClient vaultClient, ProjectsClient projectsClient, string revisionGuid,
            string revisionHrid, string itemGuid, string name, string category, string lifecycleStateGuid, IEnumerable<ComponentParameter> parameters, Melnotro.Edp.ComponentSearch.Interfaces.SearchSources.ModelKind kind) : base(revisionGuid, name, category)
        {
            this.vaultClient = vaultClient;
            this.projectsClient = projectsClient;
            this.serverRelatedDetails = serverRelatedDetails;
            this.lifecycleStateGuid = lifecycleStateGuid;
            this.kind = kind;
            SourceName = vaultClient.VaultInfo.HRID;
            SourceGuid = vaultClient.VaultInfo.GUID;
            ItemGuid = itemGuid;
            RevisionHrid = revisionHrid;
            allowedDragDropDocumentTypes.Add("CmpLib");

            if (kind == Interfaces.SearchSources.ModelKind.Simulation)
            {
                allowedDragDropDocumentTypes.Add("SCH");
            }

            // All supplied parameters are indexed by name. This dictionary feeds Description, the
            // displayed parameters and the lifecycle colour lookup.
            AllParametersByName = parameters.ToDictionarySkipDuplicates(p => p.Name, p => p);

            // Name-to-value map of the parameters that ParameterUtils marks as displayed, keyed
            // after display-name mapping.
            var displayedParameters = AllParametersByName.Values.Where(param => ParameterUtils.IsDisplayed(param.Name)).
                Select(ParameterUtils.GetDisplayName).
                ToDictionarySkipDuplicates(p => p.Name, p => p.Value);

            SourceType = Interfaces.SearchSourceType.Integration;

            Description = AllParametersByName.TryGetValue("Description", out var desc)
                ? desc.Value
                : string.Empty;

            // Revision ID and Server are added only when no displayed parameter already supplies
            // them, so a server-provided value is kept.
            if (!displayedParameters.ContainsKey(RevisionHridParameterName))
            {
                displayedParameters[RevisionHridParameterName] = revisionHrid;
            }

            if (!displayedParameters.ContainsKey(ServerParameterName))
            {
                displayedParameters[ServerParameterName] = SourceName;
            }

            SetDisplayedParametersValues(displayedParameters);

            // Rebuilt from the same filter, so this list lacks the Revision ID and Server entries
            // added to the value map above.
            DisplayedParameters = AllParametersByName.Values.
                Where(m => ParameterUtils.IsDisplayed(m.Name)).
                Select(ParameterUtils.GetDisplayName).
                ToList();

            // The lambdas capture vaultClient and RevisionGuid. Nothing is fetched here; the work
            // runs through the AsyncLazy instances.
            getRevisionAsync =
                new AsyncLazy<ALU_ItemRevision>(() => serverRelatedDetails.ComponentService.GetRevisionAsync(vaultClient, RevisionGuid));
            getLifecycleStatesAsync =
                new AsyncLazy<Melnotro.Sdk.DxpAppServer.VaultServiceProxy._ALU_LifeCycleStateList>(() => serverRelatedDetails.ComponentService.GetLifecycleStatesAsync(vaultClient));
        }

        private IDictionary<string, ComponentParameter> AllParametersByName { get; }

        public override bool CanEditSymbol => false;

        public override bool CanEditFootprint => false;

        public override bool CanCreateOrEditPCL => false;

        public override void EditSymbol()
            => throw new NotSupportedException();

        public override void EditFootprint(string guid)
            => throw new NotSupportedException();

        public override uint GetRevisionStateColor()
        {
            // Returns 0 when there is no LifeCycleStateGUID parameter. Otherwise it uses the
            // parameter's value and the synchronous lifecycle-state call, not the cached loader or
            // the lifecycleStateGuid field.
            if (!AllParametersByName.TryGetValue("LifeCycleStateGUID", out var lifecycleStateGuidParameter))
            {
                return 0;
            }

            var lifecycleStates = serverRelatedDetails.ComponentService.GetLifecycleStates(vaultClient);

            return serverRelatedDetails.ComponentService.GetRevisionLifecycleStateColor(lifecycleStates, lifecycleStateGuidParameter.Value);
        }

        public override async Task<RevisionInfoDto> GetRevisionInfoAsync()
        {
            var revision = await getRevisionAsync;
            // This mutates the shared revision object, so later model listing and placement see
            // the overwritten lifecycle GUID too.
            revision.LifeCycleStateGUID = lifecycleStateGuid;
            var lifecycleStates = await getLifecycleStatesAsync;

            return serverRelatedDetails.ComponentService.GetRevisionInfo(vaultClient, revision, lifecycleStates);
        }

        public override async Task<ComponentModels> GetModelsAsync()
        {
            var result = new ComponentModels
            {
                Footprints = new List<PcbPreview>(),
                Symbols = new List<SchPreview>(),
                Simulations = new List<SimPreview>(),
                Other = new List<OtherModel>()
            };

            // For any other kind, the empty lists are returned without awaiting either loader.
            if (kind != Interfaces.SearchSources.ModelKind.Footprint &&
                kind != Interfaces.SearchSources.ModelKind.Symbol &&
                kind != Interfaces.SearchSources.ModelKind.Simulation)
            {
                return result;
            }

            var revision = await getRevisionAsync;
            var lifecycleStates = await getLifecycleStatesAsync;
            if (kind == Interfaces.SearchSources.ModelKind.Footprint)
            {
                // GetFootprints takes revision and path pairs. Here a single pair with an empty
                // path is passed.
                var revisionWithPath = new List<(ALU_ItemRevision revision, string path)>
                {
                    (revision, string.Empty)
                };
                result.Footprints = serverRelatedDetails.ComponentService.GetFootprints(vaultClient, revisionWithPath, lifecycleStates);
            }
            else if (kind == Interfaces.SearchSources.ModelKind.Symbol)
            {
                // Symbols and simulations are requested with a one-element revision list.
                var revisions = new List<ALU_ItemRevision>
                {
                    revision
                };
                result.Symbols = serverRelatedDetails.ComponentService.GetSymbols(vaultClient, revisions, lifecycleStates);
            }
            else if (kind == Interfaces.SearchSources.ModelKind.Simulation)
            {
                var revisions = new List<ALU_ItemRevision>
                {
                    revision
                };
                result.Simulations = serverRelatedDetails.ComponentService.GetSimulations(vaultClient, revisions, lifecycleStates);
            }

            return result;
        }

        public override async Task PlaceAsync(SchPreview schPreview, int symbolPartIndex, PcbPreview pcbPreview, SimPreview simPreview, DateTime startTime)
        {
            // The first non-null preview wins, in this order: schematic, then PCB, then
            // simulation.
            var preview = schPreview ?? pcbPreview ?? (Preview)simPreview;
            // ConfigureAwait(true) resumes on the captured context before the placer is called.
            var placementInfo = await GetPlacementInfo(preview, startTime).ConfigureAwait(true);

            await serverRelatedDetails.ModelPlacer.PlaceAsync(placementInfo).ConfigureAwait(false);
        }

        public override async Task DragAndDropAsync(DragAndDropDetails dragAndDropDetails, DateTime startTime)
        {
            // The drag-and-drop details carry the previews and part index as tasks, so the
            // task-based overload resolves them first.
            var placementInfo = GetPlacementInfo(dragAndDropDetails.SchPreview, dragAndDropDetails.SymbolPartIndex,
                dragAndDropDetails.PcbPreview, dragAndDropDetails.SimPreview, startTime);

            await serverRelatedDetails.ModelPlacer.StartDragAndDropAsync(placementInfo, dragAndDropDetails).ConfigureAwait(false);
        }

        public override Task<List<ItemLinkDto>> GetItemLinks()
        {
            return Task.FromResult(new List<ItemLinkDto>());
        }

        public override Task<string> GetDataSheetPathAsync(string itemGuid, string fileName)
        {
            throw new NotSupportedException();
        }

        public override Task<List<ManufacturerPart>> GetSupplyChainAsync()
        {
            return Task.FromResult(new List<ManufacturerPart>());
        }

        public override async Task<List<IWhereUsedData>> GetWhereUsedAsync()
        {
            // A new WhereUsedManager is built on each call from the vault and projects clients.
            var whereUsedManager = new WhereUsedManager(vaultClient, projectsClient);

            return await whereUsedManager.GetWhereUsedAsync(RevisionGuid, ItemGuid).
                ConfigureAwait(false);
        }

        public override Task<Revision> GetRevisionForReplace()
        {
            throw new NotSupportedException();
        }

        public override async Task PreLoadModelsForPlacement()
        {
            // This re-runs GetModelsAsync, then awaits every preview's FilePath task so the model
            // files are ready before placement.
            var models = await GetModelsAsync().ConfigureAwait(false);

            await Task.WhenAll(models.Footprints.Select(m => m.FilePath.Value)
                .Concat(models.Symbols.Select(m => m.FilePath.Value))
                .Concat(models.Simulations.Select(m => m.FilePath.Value))).ConfigureAwait(false);
        }

        private async Task<ServerModelPlacementInfo> GetPlacementInfo(Task<SchPreview> schPreview, Task<int> symbolPartIndex, Task<PcbPreview> pcbPreview, Task<SimPreview> simPreview, DateTime startTime)
        {
            // All four tasks are awaited before their results are read, so Result does not block.
            await Task.WhenAll(schPreview, symbolPartIndex, pcbPreview, simPreview).ConfigureAwait(true);

            // The same preference order as PlaceAsync is used: schematic, then PCB, then
            // simulation.
            var preview = schPreview.Result ?? pcbPreview.Result ?? (Preview)simPreview.Result;

            return await GetPlacementInfo(preview, startTime).ConfigureAwait(true);
        }

        private async Task<ServerModelPlacementInfo> GetPlacementInfo(Preview modelPreview, DateTime startTime)
        {
            // Value yields the revision task. It is awaited together with the preload, which
            // itself awaits the same loader through GetModelsAsync.
            var revision = getRevisionAsync.Value;
            var preLoadModelsForPlacement = PreLoadModelsForPlacement();
            await Task.WhenAll(revision, preLoadModelsForPlacement).ConfigureAwait(false);

            // The vault GUID, vault HRID, revision, chosen preview, offline flag, kind name and
            // start time are packed for the model placer.
            return new ServerModelPlacementInfo(vaultClient.Guid, vaultClient.VaultInfo.HRID, RevisionGuid,
                revision.Result, modelPreview, IsOfflineMode(), kind.ToString(), startTime);
        }

        private bool IsOfflineMode()
        {
            // A session ID of "-1" is treated as offline mode.
            return vaultClient.SessionID == "-1";
        }
    }
}
