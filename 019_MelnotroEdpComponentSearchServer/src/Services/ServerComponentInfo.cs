/*
 * Presents one component revision stored on a vault server as a search result that can be
 * previewed, placed or dragged. The constructor turns the supplied parameter list into display
 * values and prepares deferred fetches of the revision, lifecycle states, child links and
 * placement folder through the component service, which the later async methods share. Placement
 * and drag-and-drop both go through GetPlacementInfo, which awaits those fetches plus preloaded
 * footprint and symbol files before building the object handed to the placer. A session id of "-1"
 * counts as offline and adds a model check to placement availability.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Melnotro.Common.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.Utils;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Edp.ComponentSearch.ServerWrapper.Utils;
using Melnotro.Edp.ComponentSearch.ServerWrapper.WhereUsed;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.Interfaces.Dto.ServerObjects;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.AfsInteraction.Dto;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.VaultServiceProxy;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.Services
{
   internal class ServerComponentInfo : AbstractComponentInfo, IManagedComponentInfo
   {
      /// <summary>
      /// Keys that the constructor adds to the displayed values only when the parameter list does
      /// not already supply them.
      /// </summary>
      private const string RevisionHridParameterName = "Revision ID";
      private const string ServerParameterName = "Server";

      private readonly ServerRelatedDetails serverRelatedDetails;
      private readonly VaultClient vaultClient;
      private readonly ProjectsClient projectsClient;

      /// <summary>
      /// Deferred fetches created once in the constructor; their lambdas capture vaultClient and
      /// RevisionGuid, and the same instances are awaited by the revision info, models, replace and
      /// placement paths.
      /// </summary>
      private readonly AsyncLazy<ALU_ItemRevision> getRevisionAsync;
      private readonly AsyncLazy<_ALU_LifeCycleStateList> getLifecycleStatesAsync;
      private readonly AsyncLazy<List<(ALU_ItemRevisionLink link, ALU_ItemRevision revision)>> getChildRevisionLinksWithRevisionsAsync;
      private readonly AsyncLazy<ALU_Folder> getFolderForPlacementAsync;

      /// <summary>
      /// Written over the fetched revision's LifeCycleStateGUID in GetRevisionInfoAsync, so the
      /// state passed in at construction takes precedence over the server copy.
      /// </summary>
      private readonly string lifecycleStateGuid;

      internal ServerComponentInfo(ServerRelatedDetails serverRelatedDetails,
                                   VaultClient vaultClient,
                                   ProjectsClient projectsClient,
                                   string revisionGuid,
                                   string revisionHrid,
                                   string itemGuid,
                                   string name,
                                   string category,
                                   string lifecycleStateGuid,
                                   IEnumerable<ComponentParameter> parameters)
         : base(revisionGuid, name, category)
      {
         this.vaultClient = vaultClient;
         this.projectsClient = projectsClient;
         this.serverRelatedDetails = serverRelatedDetails;
         this.lifecycleStateGuid = lifecycleStateGuid;

         SourceName = vaultClient.VaultInfo.HRID;
         SourceGuid = vaultClient.VaultInfo.GUID;

         ItemGuid = itemGuid;
         RevisionHrid = revisionHrid;

         // Keyed by the raw parameter name; the lookups for "Description" and "LifeCycleStateGUID"
         // below depend on these raw names.
         AllParametersByName = parameters.ToDictionarySkipDuplicates(p => p.Name, p => p);
         // Filtered by IsDisplayed on the raw name, then renamed by GetDisplayName before keying,
         // so the dictionary keys are display names rather than raw names.
         var otherParameters = AllParametersByName.Values.Where(param => param.Name.IsDisplayed())
                                                  .Select(ParameterUtils.GetDisplayName)
                                                  .ToDictionarySkipDuplicates(p => p.Name, p => p.Value);

         SourceType = SearchSourceType.Server;

         // A component without a "Description" parameter gets an empty description rather than
         // null.
         Description = AllParametersByName.TryGetValue("Description", out var descriptionParam) ? descriptionParam.Value : string.Empty;

         // A value the vault already provides under "Revision ID" is kept; otherwise the
         // revisionHrid argument fills it in.
         if (!otherParameters.ContainsKey(RevisionHridParameterName))
         {
            otherParameters[RevisionHridParameterName] = revisionHrid;
         }

         // Same rule for "Server": with no such parameter, the vault's HRID from SourceName is
         // shown.
         if (!otherParameters.ContainsKey(ServerParameterName))
         {
            otherParameters[ServerParameterName] = SourceName;
         }

         SetDisplayedParametersValues(otherParameters);

         // Built with the same filter and renaming as otherParameters, but from the original
         // values, so the added "Revision ID" and "Server" entries do not appear in this list.
         DisplayedParameters = AllParametersByName
                               .Values
                               .Where(m => m.Name.IsDisplayed())
                               .Select(ParameterUtils.GetDisplayName)
                               .ToList();

         getRevisionAsync = new AsyncLazy<ALU_ItemRevision>(() => serverRelatedDetails.ComponentService.GetRevisionAsync(vaultClient, RevisionGuid));
         getLifecycleStatesAsync = new AsyncLazy<_ALU_LifeCycleStateList>(() => serverRelatedDetails.ComponentService.GetLifecycleStatesAsync(vaultClient));
         getChildRevisionLinksWithRevisionsAsync = new AsyncLazy<List<(ALU_ItemRevisionLink link, ALU_ItemRevision revision)>>(() => serverRelatedDetails.ComponentService.GetChildRevisionLinksWithRevisionsAsync(vaultClient, RevisionGuid));
         // The folder fetch reads FolderGUID from the revision, so it awaits getRevisionAsync
         // first.
         getFolderForPlacementAsync = new AsyncLazy<ALU_Folder>(GetFolderForPlacementAsync);
      }

      /// <summary>
      /// Case-insensitive, so "componenttype" and "ComponentType" both match.
      /// </summary>
      internal static bool IsCategoryParameter(string name) => string.Equals("ComponentType", name, StringComparison.OrdinalIgnoreCase);

      private string RevisionGuid => Guid;

      private IDictionary<string, ComponentParameter> AllParametersByName { get; }

      /// <summary>
      /// Evaluated on every read; offline, this can block while models load synchronously (see
      /// IsComponentDataCompleteForPlacement).
      /// </summary>
      public override bool IsPlacementAvailable => CanPlace();

      public override bool IsDragDropAvailable => CanDragDrop();

      public override bool CanEditSymbol => false;

      public override bool CanEditFootprint => false;

      public override bool CanCreateOrEditPCL => true;

      public bool IsOnline => !IsOfflineMode();

      public override void EditSymbol() => throw new NotImplementedException();

      public override void EditFootprint(string guid) => throw new NotImplementedException();

      /// <summary>
      /// Uses the "LifeCycleStateGUID" parameter value, not the lifecycleStateGuid field, and loads
      /// states through the synchronous service call instead of the deferred fetch.
      /// </summary>
      public override uint GetRevisionStateColor()
      {
         if (!AllParametersByName.TryGetValue("LifeCycleStateGUID", out var lifecycleStateParam))
         {
            // Returns 0 when the parameter is absent.
            return default;
         }

         var lifecycleStates = serverRelatedDetails.ComponentService.GetLifecycleStates(vaultClient);
         return serverRelatedDetails.ComponentService.GetRevisionLifecycleStateColor(lifecycleStates, lifecycleStateParam.Value);
      }

      public override async Task<RevisionInfoDto> GetRevisionInfoAsync()
      {
         var revision = await getRevisionAsync;
         // Mutates the revision object from the shared fetch, so GetRevisionForReplace and
         // placement awaiting the same fetch receive this state GUID too.
         revision.LifeCycleStateGUID = lifecycleStateGuid;

         var lifecycleStates = await getLifecycleStatesAsync;
         return serverRelatedDetails.ComponentService.GetRevisionInfo(vaultClient, revision, lifecycleStates);
      }

      public override async Task<ComponentModels> GetModelsAsync()
      {
         var lifecycleStates = await getLifecycleStatesAsync;
         var childRevisionLinksWithRevisions = await getChildRevisionLinksWithRevisionsAsync;

         // Symbols, simulations and other previews need only the revisions, while footprints also
         // receive each link's Data alongside its revision.
         var children = childRevisionLinksWithRevisions.Select(t => t.revision).ToList();
         var footprintsChildren = childRevisionLinksWithRevisions.Select(t => (revision: t.revision, linkData: t.link.Data)).ToList();

         return new ComponentModels
         {
            Footprints = serverRelatedDetails.ComponentService.GetFootprints(vaultClient, footprintsChildren, lifecycleStates),
            Symbols = serverRelatedDetails.ComponentService.GetSymbols(vaultClient, children, lifecycleStates),
            Simulations = serverRelatedDetails.ComponentService.GetSimulations(vaultClient, children, lifecycleStates),
            Other = serverRelatedDetails.ComponentService.GetOtherPreviews(vaultClient, children, lifecycleStates)
         };
      }

      public override async Task<List<Edp.Search.Common.Interfaces.Dto.Component.ItemLinkDto>> GetItemLinks()
      {
         // Looks up links by ItemGuid rather than by revision, then copies each link and its
         // parameters into DTOs.
         var links = await serverRelatedDetails.ComponentService.GetItemLinksAsync(vaultClient, ItemGuid).ConfigureAwait(false);
         return links
            .Select(c => new Edp.Search.Common.Interfaces.Dto.Component.ItemLinkDto
            {
               LinkGuid = c.GUID,
               СhildItemGuid = c.ChildItemGUID,
               LinkName = c.HRID,
               LinkType = c.LinkTypeGUID,
               Parameters = c.LinkParameters.Select(p => new ItemLinkParameterDto
               {
                  Name = p.HRID,
                  Value = p.ParameterValue
               }).ToArray()
            })
            .ToList();
      }

      public override async Task<string> GetDataSheetPathAsync(string itemGuid, string fileName)
      {
         return await serverRelatedDetails.ComponentService.GetDataSheetPathAsync(vaultClient, itemGuid, fileName).ConfigureAwait(false);
      }

      public override async Task PlaceAsync(SchPreview schPreview, int symbolPartIndex, PcbPreview pcbPreview, SimPreview simPreview, DateTime startTime)
      {
         // ConfigureAwait(true) resumes on the calling context before the placer is invoked.
         var placementInfo = await GetPlacementInfo(schPreview, symbolPartIndex, pcbPreview, startTime).ConfigureAwait(true);
         await serverRelatedDetails.Placer.PlaceAsync(placementInfo).ConfigureAwait(false);
      }

      public override async Task DragAndDropAsync(DragAndDropDetails dragAndDropDetails, DateTime startTime)
      {
         // Not awaited here: the pending task goes to the placer so drag-and-drop can start while
         // preview and placement data are still resolving.
         var getPlacementInfoTask = GetPlacementInfo(dragAndDropDetails.SchPreview, dragAndDropDetails.SymbolPartIndex, dragAndDropDetails.PcbPreview, startTime);
         await serverRelatedDetails.Placer.StartDragAndDropAsync(getPlacementInfoTask, dragAndDropDetails).ConfigureAwait(false);
      }

      public override async Task<List<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart>> GetSupplyChainAsync()
      {
         var supplyChainEntry = SupplyChainEntry.Instance.ComponentSupplyChainManager;

         // A missing supply chain manager surfaces as a general Exception to the caller.
         if (supplyChainEntry is null)
         {
            throw new Exception("Can't obtain Component SupplyChain Manager");
         }

         var result = await supplyChainEntry.GetSupplyChainAsync(
            new ComponentIdRequest()
            {
               ItemGuid = ItemGuid,
               VaultGuid = vaultClient.Guid
            })
            .ConfigureAwait(false);
         return result.ManufacturerParts.ToList();

      }

      public override async Task<List<IWhereUsedData>> GetWhereUsedAsync()
      {
         // A fresh WhereUsedManager is created for every call; nothing is kept between calls.
         var whereUsedManager = new WhereUsedManager(vaultClient, projectsClient);
         return await whereUsedManager.GetWhereUsedAsync(RevisionGuid, ItemGuid).ConfigureAwait(false);
      }

      public override async Task<Revision> GetRevisionForReplace()
      {
         var rev = await getRevisionAsync;
         return rev.ToDto();
      }

      /// <summary>
      /// Awaits the file path tasks of all footprints and symbols together; simulation and other
      /// previews are not waited for.
      /// </summary>
      public override async Task PreLoadModelsForPlacement()
      {
         var componentModels = await GetModelsAsync().ConfigureAwait(false);
         await Task.WhenAll(
            componentModels.Footprints.Select(m => m.FilePath.Value) // footprints
               .Concat(componentModels.Symbols.Select(m => m.FilePath.Value)) // symbols
         ).ConfigureAwait(false);
      }

      /// <summary>
      /// Waits for all three preview inputs before reading their Result values, so those reads do
      /// not block; then delegates to the overload taking plain values.
      /// </summary>
      private async Task<ServerPlacementInfo> GetPlacementInfo(
         Task<SchPreview> schPreview, Task<int> symbolPartIndex, Task<PcbPreview> pcbPreview, DateTime startTime)
      {
         await Task.WhenAll(schPreview, symbolPartIndex, pcbPreview).ConfigureAwait(true);
         var placementInfo = await GetPlacementInfo(schPreview.Result, symbolPartIndex.Result, pcbPreview.Result, startTime).ConfigureAwait(true);
         return placementInfo;
      }

      private async Task<ServerPlacementInfo> GetPlacementInfo(SchPreview schPreview, int symbolPartIndex, PcbPreview pcbPreview, DateTime startTime)
      {
         // All four tasks start before any is awaited, so the revision, links, folder and model
         // files load concurrently; PreLoadModelsForPlacement itself awaits the shared lifecycle
         // and child link fetches through GetModelsAsync.
         var revision = getRevisionAsync.Value;
         var childLinksAndRevisions = getChildRevisionLinksWithRevisionsAsync.Value;
         var folder = getFolderForPlacementAsync.Value;
         var preLoadModels = PreLoadModelsForPlacement();
         await Task.WhenAll(revision, childLinksAndRevisions, folder, preLoadModels).ConfigureAwait(false);

         var placementInfo = new ServerPlacementInfo(
                vaultClient.Guid,
                vaultClient.VaultInfo.HRID,
                Name,
                ItemGuid,
                RevisionGuid,
                schPreview,
                symbolPartIndex,
                pcbPreview,
                revision.Result,
                childLinksAndRevisions.Result?.Select(t => t.link),
                childLinksAndRevisions.Result?.Select(t => t.revision),
                folder.Result,
                IsOfflineMode(),
                startTime);
         return placementInfo;
      }

      private async Task<ALU_Folder> GetFolderForPlacementAsync()
      {
         var rev = await getRevisionAsync;
         return await serverRelatedDetails.ComponentService.GetFolderForPlacementAsync(vaultClient, rev.FolderGUID).ConfigureAwait(false);
      }

      /// <summary>
      /// Compares the session id string exactly; only "-1" counts as offline.
      /// </summary>
      private bool IsOfflineMode() => vaultClient.SessionID == "-1";

      private bool CanPlace()
      {
         return serverRelatedDetails.Placer.IsPlacementPosible() && IsComponentDataCompleteForPlacement();
      }

      /// <summary>
      /// Drag-and-drop follows the same rule as placement.
      /// </summary>
      private bool CanDragDrop() => CanPlace();

      private bool IsComponentDataCompleteForPlacement()
      {
         // Online, the placer's check alone decides; models are not inspected.
         if (!IsOfflineMode())
         {
            return true;
         }

         // Runs the async model load synchronously, blocking the caller of IsPlacementAvailable or
         // IsDragDropAvailable until it finishes.
         var componentModels = AsyncHelper.RunSync(GetModelsAsync);
         // At least one footprint or symbol is enough: zero footprints and one symbol gives 0 + 1
         // > 0, so placement is allowed, while only simulations gives false.
         return (componentModels.Footprints.Count + componentModels.Symbols.Count) > 0;
      }
   }
}
