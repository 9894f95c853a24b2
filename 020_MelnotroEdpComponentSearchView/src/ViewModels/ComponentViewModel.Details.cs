using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Melnotro.Common.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.View.ViewModels.Parameters;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public sealed partial class ComponentViewModel
    {
        /// <summary>
        /// Builds the details of the component (brief, previews, parameters, manufacturer parts,
        /// datasheets, references, where-used). Nothing is read from the source here: every part
        /// loads when it is first shown.
        /// </summary>
        private void UpdateViewModels()
        {
            var isServerModel = component is IServerModelItem;
            var appearance = ComponentDetailsViewModel?.ViewSettings;

            getModelsAsync = new AsyncLazy<ComponentModels>(component.GetModelsAsync);
            getManufacturerPartsAsync = new AsyncLazy<List<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart>>(component.GetSupplyChainAsync);
            getManufacturerPartForSummaryAsync = new AsyncLazy<Melnotro.Edp.SupplyChain.Contracts.Dto.ManufacturerPart>(GetManufacturerPartForSummaryAsync);
            getReferencesAsync = new AsyncLazy<List<ItemLinkDto>>(component.GetItemLinks);

            ManufacturerPartsView = new ManufacturerPartsViewModel(getManufacturerPartsAsync, IsManagedAndOffline);
            ParametersView = new ComponentParametersViewModel(component.DisplayedParameters, appearance);
            DatasheetsView = new DatasheetsViewModel(GetDatasheets);
            ReferencesView = new ReferencesViewModel(GetPersonalReferences, IsManagedAndOfflineForReferences);
            WhereUsedView = new WhereUsedViewModel(component.GetWhereUsedAsync);
            ComponentAdditionalActionsViewModel = new ComponentAdditionalActionsViewModel(PlaceCommand);

            var details = new AsyncLazy<ComponentDetails>(async () =>
            {
                var models = await getModelsAsync;
                return new ComponentDetails { Symbols = models.Symbols, Footprints = models.Footprints, Simulations = models.Simulations };
            });
            PreviewSource = new PreviewSourceViewModel(new PreviewSourceDto
            {
                SourceName = component.SourceName,
                SourceGuid = component.SourceGuid,
                IsManaged = IsManaged,
                RevisionHrid = component.RevisionHrid,
                Symbol = new SymbolPreviewViewModel(new AsyncLazy<IList<SchPreview>>(GetSymbols), IsManaged, isServerModel, this, UpdateModelPreviews,
                    SourceType == SearchSourceType.PcbLibrary, component.CanEditSymbol, component.EditSymbol, startDragDropCommand, appearance, appearance?.ShowSymbol ?? true),
                Footprints = new FootprintsPreviewViewModel(new AsyncLazy<IList<PcbPreview>>(GetFootprints), IsManaged, isServerModel, this, UpdateModelPreviews,
                    SourceType == SearchSourceType.SchematicLibrary, component.CanEditFootprint, component.EditFootprint, startDragDropCommand, appearance, appearance?.ShowFootprints ?? true),
                SimulationModel = new SimModelPreviewViewModel(details, IsManaged, isServerModel, this, UpdateModelPreviews, startDragDropCommand, appearance),
                OtherModels = new OtherModelsLoaderViewModel(new Lazy<Task<IList<OtherModel>>>(GetOtherModels), IsManaged),
                RevisionInfoLoader = new RevisionInfoLoaderViewModel(GetRevisionInfoAsync)
            });

            var brief = new ComponentBriefDto
            {
                PhotoLoader = CreatePhotoLoaderViewModel(),
                Description = component.Description,
                PartNumber = component.Name,
                LifecycleStatusLoader = new LifecycleStatusLoaderViewModel(GetLifecycleStatusAsync),
                SupplySummaryLoader = new SupplySummaryViewModel(GetSupplySummaryAsync),
                PreviewSourcesLoader = new PreviewSourcesLoaderViewModel(new[] { PreviewSource }),
                ShowRevisionHridAndStatus = IsManaged,
                ActionsContent = ComponentAdditionalActionsViewModel,
                DatasheetsLoader = DatasheetsView,
                OpenDatasheetCommand = new RelayCommand<string>(NavigateDefaultDatasheet, CanNavigateDefaultDatasheet),
                ReferencesLoader = ReferencesView,
                OpenReferenceCommand = new RelayCommand<ReferenceViewModel>(NavigateDefaultReference, CanNavigateDefaultReference)
            };
            ComponentBrief = IsManaged ? new ManagedComponentBriefViewModel(brief, isServerModel) : new UnmanagedComponentBriefViewModel(brief);

            isInitialized = true;
        }
    }
}
