/*
 * Presents a component stored in a local library as a searchable component. The constructor copies
 * the library's identity into the source properties and splits the component's NUL-delimited
 * parameter string into name/value pairs. It then builds the displayed parameter list through a
 * hook that derived classes supply. Models are fetched on demand from the library's component
 * service, and placement and drag-and-drop go through the library's placer. Supply-chain data is
 * looked up by pairing numbered supplier parameters and sending them in one batch request, while
 * revision, where-used, item-link and datasheet queries return shared, already completed empty or
 * null results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Edp.Classes;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Edp.SupplyChain.Contracts;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Helpers;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch;
using Melnotro.Edp.SupplyChain.Contracts.PartSearch.Dto.Batch;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Dto;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.Interfaces.Dto.ServerObjects;
using RT_IntegratedLibrary;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper
{
    internal abstract class LocalComponentInfo : AbstractComponentInfo
    {
        /// <summary>
        /// When present, this display parameter's value becomes the Description; the Library
        /// parameter is added with the source name only when the map lacks it.
        /// </summary>
        private const string DescriptionParameterName = "Description";
        private const string LibraryParameterName = "Library";
        /// <summary>
        /// Supplier links are numbered pairs: "Supplier 1" names the supplier and "Supplier Part
        /// Number 1" gives its part number.
        /// </summary>
        private const string SupplierParameterNamePrefix = "Supplier ";
        private const string SupplierPartNumberParameterNamePrefix = "Supplier Part Number ";
        /// <summary>
        /// ExtractSupplierLinks checks indexes from 1 up to one less than this value.
        /// </summary>
        private const int MaxSupplierLinksCount = 50;
        /// <summary>
        /// Case-insensitive sets of parameter names, available to derived classes.
        /// </summary>
        protected static readonly HashSet<string> PrivatParamsIntegratedLib = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "Component Kind",
            "Component Type",
            "Designator",
            "Library Reference",
            "Signal Integrity"
        };
        protected static readonly HashSet<string> PrivatParamsDatabaseLib = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "Library Ref",
            "Library Path",
            "Footprint Ref",
            "Footprint Path",
            "Table"
        };
        /// <summary>
        /// These completed results are shared by every instance, so the stub queries below allocate
        /// nothing per call.
        /// </summary>
        private static readonly List<ManufacturerPart> EmptySupplyChainResult = new List<ManufacturerPart>(0);
        private static readonly Task<List<ItemLinkDto>> EmptyItemLinksResult = Task.FromResult(new List<ItemLinkDto>(0));
        private static readonly Task<List<IWhereUsedData>> NoneWhereUsedResult = Task.FromResult<List<IWhereUsedData>>(null);
        /// <summary>
        /// The NUL character separates names and values in the component's parameter string.
        /// </summary>
        private static readonly char ParameterStringDelimiter = Convert.ToChar(0);
        private static readonly Task<RevisionInfoDto> NoRevisionInfoResult = Task.FromResult<RevisionInfoDto>(null);
        private static readonly Task<string> NoReferencesUrl = Task.FromResult(string.Empty);

        /// <summary>
        /// Maps model kind strings, matched case-sensitively, to the Other model type; models of
        /// any other kind are not reported.
        /// </summary>
        private static readonly Dictionary<string, OtherModelType> OtherModelKindToEnum = new Dictionary<string, OtherModelType>
        {
            { "SIM", OtherModelType.Simulation },
            { "SI", OtherModelType.SignalIntegrity }
        };
        private readonly LibraryRelatedDetails libraryDetails;
        private readonly ILibraryComponentData component;
        /// <summary>
        /// This is a lazy sequence: each enumeration re-splits the string captured in the
        /// constructor.
        /// </summary>
        private readonly IEnumerable<KeyValuePair<string, string>> parsedParameters;

        /// <summary>
        /// Called from this class's constructor, which runs before the derived constructor body, so
        /// overrides must not rely on fields set there. The returned map must be writable, because
        /// Library may be added to it.
        /// </summary>
        protected abstract IDictionary<string, string> GetDisplayedParametersByNameMap(IEnumerable<KeyValuePair<string, string>> parameters);

        public LocalComponentInfo(LibraryRelatedDetails libraryDetails, ILibraryComponentData component)
            : base(component.GUID(), component.Name(), GetCategory(component))
        {
            this.libraryDetails = libraryDetails;
            this.component = component;

            SourceName = libraryDetails.Name;
            SourcePath = libraryDetails.Path;
            SourceGuid = libraryDetails.LibraryGuid;
            SourceType = libraryDetails.Type;

            parsedParameters = ParseParametersString(component.GetParametersAsString());
            var displayParameters = GetDisplayedParametersByNameMap(parsedParameters);
            string description;
            if (displayParameters.TryGetValue(DescriptionParameterName, out description))
            {
                Description = description;
            }

            // An explicit Library parameter takes precedence over the library name.
            if (!displayParameters.ContainsKey(LibraryParameterName))
            {
                displayParameters.Add(LibraryParameterName, SourceName);
            }

            SetDisplayedParametersValues(displayParameters);
            // Each map entry becomes a parameter with an empty second field.
            DisplayedParameters = displayParameters
                .Select(m => new ComponentParameter(m.Key, string.Empty, m.Value))
                .ToList();
        }

        public override Task<RevisionInfoDto> GetRevisionInfoAsync()
        {
            return NoRevisionInfoResult;
        }

        public override async Task<ComponentModels> GetModelsAsync()
        {
            // Loads the component before its data is wrapped for the service and before its models
            // are counted below.
            if (!component.IsLoaded())
            {
                component.Load();
            }

            var details = await libraryDetails.Service.GetComponentDetailAsync(new Melnotro.Edp.Interfaces.ComponentService.Data.SpecificationComponentData(component));
            var result = new ComponentModels
            {
                Footprints = details.Footprints.Select(PcbPreview.FromEdpData).ToList(),
                Symbols = details.Symbols.Select(SchPreview.FromEdpData).ToList(),
                Simulations = new List<SimPreview>(),
                Other = new List<OtherModel>()
            };

            // Footprints and symbols come from the service, and Simulations stays empty; only SIM
            // and SI library models are added to Other.
            for (var i = 0; i < component.ModelCount(); i++)
            {
                var model = component.GetModel(i);
                var kind = model.Kind();
                if (OtherModelKindToEnum.ContainsKey(kind))
                {
                    result.Other.Add(new OtherModel { Name = model.Name(), Type = OtherModelKindToEnum[kind] });
                }
            }

            return result;
        }

        /// <summary>
        /// Placement and drag-and-drop availability both depend only on the placer's current
        /// answer.
        /// </summary>
        public override bool IsPlacementAvailable => CanPlaceOrDragDrop();

        public override bool IsDragDropAvailable => CanPlaceOrDragDrop();

        public override bool CanEditSymbol => component.CanEditSCHSymbol();

        public override bool CanEditFootprint => component.CanEditPCBModels();

        public override bool CanCreateOrEditPCL => true;
  
        public override void EditSymbol()
        {
            component.EditSCHSymbol();
        }

        public override void EditFootprint(string guid)
        {
            component.EditPCBModel(guid);
        }

        public override Task PlaceAsync(SchPreview schPreview, int symbolPartIndex, PcbPreview pcbPreview, SimPreview simPreview, DateTime startTime)
        {
            return libraryDetails.Placer.PlaceAsync(new LocalLibraryPlacementInfo(libraryDetails.LibraryGuid, Guid, schPreview, symbolPartIndex, pcbPreview, libraryDetails.FileBasedSearch, startTime));
        }

        public override async Task DragAndDropAsync(DragAndDropDetails dragAndDropDetails, DateTime startTime)
        {
            // This task is started but not awaited here: the placer receives the pending task and
            // decides when to await it.
            var placementInfoTask = GetLocalLibraryPlacementInfo(dragAndDropDetails, startTime);
            await libraryDetails.Placer.StartDragAndDropAsync(placementInfoTask, dragAndDropDetails).ConfigureAwait(false);
        }

        public override async Task<List<ManufacturerPart>> GetSupplyChainAsync()
        {
            var partManager = SupplyChainEntry.Instance.PartManager;
            if (partManager == null)
            {
                // A missing part manager is reported as an exception rather than as an empty
                // result.
                throw new Exception("Can't obtain SupplyChain Part Manager");
            }

            var supplyChainParameters = ExtractSupplierLinks(parsedParameters).ToList();
            // With no complete supplier pairs, the shared empty list is returned without calling
            // the part manager.
            if (supplyChainParameters.Count == 0)
            {
                return EmptySupplyChainResult;
            }

            // Builds one descriptor per pair; e.g. "Supplier 1"="S" and "Supplier Part Number
            // 1"="P-1" give the descriptor (S, P-1).
            var request = new BatchGetBySpnRequest
            {
                Descriptors = supplyChainParameters.Select(item => new SupplierPartDescriptor(item.Key, item.Value)).ToList()
            };
            var resultBatch = await partManager.GetAsync(request, CancellationToken.None).ConfigureAwait(false);
            // Manufacturer parts from every batch result are flattened into one list before
            // merging.
            return SupplierLinksHelper.MergeSupplierLinks(resultBatch.Results.SelectMany(p => p.Value.ManufacturerParts).ToList());
        }

        public override Task<List<IWhereUsedData>> GetWhereUsedAsync()
        {
            return NoneWhereUsedResult;
        }
        
        public override Task<Revision> GetRevisionForReplace()
        {
            // Always throws for local components.
            throw new InvalidOperationException();
        }

        public override Task<List<ItemLinkDto>> GetItemLinks()
        {
            return EmptyItemLinksResult;
        }

        public override Task<string> GetDataSheetPathAsync(string itemGuid, string fileName)
        {
            return NoReferencesUrl;
        }

        public override uint GetRevisionStateColor()
        {
            return 0;
        }
        
        private static string GetCategory(ILibraryComponentData component)
        {
            return string.Empty;
        }

        /// <summary>
        /// Items alternate name and value: "A\0x\0B\0y" yields (A, x) then (B, y), while null or
        /// empty input yields nothing.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> ParseParametersString(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                yield break;
            }

            var items = source.Split(ParameterStringDelimiter).ToList();
            for (int i = 0; i < items.Count; i++)
            {
                // i is advanced once inside the expression and once by the loop, so each pass
                // consumes a name and its value.
                yield return new KeyValuePair<string, string>(items[i++], items[i]);
            }
        }

        private IEnumerable<KeyValuePair<string, string>> ExtractSupplierLinks(IEnumerable<KeyValuePair<string, string>> parsedParameters)
        {
            // Keys compare case-insensitively, and a later duplicate name overwrites an earlier
            // one.
            var dict = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            foreach (var item in parsedParameters)
            {
                // "Supplier Part Number n" keys also match the shorter "Supplier " prefix; both
                // kinds are kept.
                if (item.Key.StartsWith(SupplierParameterNamePrefix, StringComparison.InvariantCultureIgnoreCase)
                    || item.Key.StartsWith(SupplierPartNumberParameterNamePrefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    dict[item.Key] = item.Value;
                }
            }

            // Pairs are looked up by index 1 to 49, so gaps are allowed: pairs 1 and 3 are both
            // returned even without pair 2. An index missing either half is skipped.
            for (int index = 1; index < MaxSupplierLinksCount; index++)
            {
                string supplier, supplierPart;
                if (dict.TryGetValue(SupplierParameterNamePrefix + index, out supplier)
                    && dict.TryGetValue(SupplierPartNumberParameterNamePrefix + index, out supplierPart))
                {
                    yield return new KeyValuePair<string, string>(supplier, supplierPart);
                }
            }
        }

        private async Task<LocalLibraryPlacementInfo> GetLocalLibraryPlacementInfo(DragAndDropDetails dragAndDropDetails, DateTime startTime)
        {
            // If any of the three tasks faults, WhenAll rethrows and no placement info is
            // produced; otherwise the Result reads below do not block.
            await Task.WhenAll(dragAndDropDetails.SchPreview, dragAndDropDetails.SymbolPartIndex, dragAndDropDetails.PcbPreview);
            return new LocalLibraryPlacementInfo(libraryDetails.LibraryGuid, Guid, dragAndDropDetails.SchPreview.Result, dragAndDropDetails.SymbolPartIndex.Result,
                dragAndDropDetails.PcbPreview.Result, libraryDetails.FileBasedSearch, startTime);
        }

        private bool CanPlaceOrDragDrop()
        {
            return libraryDetails.Placer.IsPlacementPosible();
        }
    }
}
