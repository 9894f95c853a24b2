using System;
using System.Collections.Generic;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.Common.Messages;
using Melnotro.Edp.PartSearch.Views.Common.DragDrop;
using Melnotro.Edp.PartSearch.Views.PartSearch.Alternatives.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.Common.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;
using Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto;
using Melnotro.Edp.SupplyChain.Contracts.Dto;
using Melnotro.SupplyChain.Views.Helpers;
using System.Threading.Tasks;
using AsyncCommand = Melnotro.Controls.Wpf.AsyncCommand;
using ParametersViewModel = Melnotro.Edp.PartSearch.Views.PartSearch.Parameters.ViewModels.ParametersViewModel;
using SharedAppearanceViewModel = Melnotro.Edp.PartSearch.Views.PartSearch.Options.ViewModels.SharedAppearanceViewModel;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid
{
    public partial class FoundPartViewModel
    {
        /// <summary>
        /// A row without a part (the grid's last row).
        /// </summary>
        protected FoundPartViewModel()
        {
        }

        /// <summary>
        /// A found part in the search's context; its supplier offers come from the loader.
        /// </summary>
        public FoundPartViewModel(ManufacturerPart part, PartSearchInteractionContext context, Func<Task<SupplierData>> supplierDataLoader)
        {
            Data = part;
            ParentContext = context;
            SupplierDataLoader = supplierDataLoader;
            ImageUri = Uri.TryCreate(part.ImageUrl, UriKind.Absolute, out var imageUri) ? imageUri : null;
            PhotoTooltip = DatasheetTooltipHelper.GetTooltip(ImageUri);

            OpenDatasheetCommand = new RelayCommand<string>(NavigateDatasheetUrl, CanOpenDatasheet);
            PlaceCommand = new AsyncCommand(PlaceComponentAsync, IsPlacementPossible);
            StartComponentDragDropCommand = new RelayCommand<MouseButtonEventArgs>(StartComponentDragDrop);
            StartDatasheetsDragDropCommand = new RelayCommand<MouseButtonEventArgs>(StartDatasheetsDragDrop);
            StartParametersDragDropCommand = new RelayCommand<MouseButtonEventArgs>(StartParametersDragDrop);
            ToggleSupplyInfoCommand = new RelayCommand<RowData>(ToggleSupplyInfo);
            LoadAlternativesCommand = new SimpleCommand(StartLoadAlternatives);
            NavigateToPartCommand = new SimpleCommand(NavigateToPart);
            SendReportCommand = new SimpleCommand(SendReportCommandExecute);

            ExportOperation = GetExportOperation(OperationKind.ExportSupplierLinks);
            ExportWithParametersOperation = GetExportOperation(OperationKind.ExportSupplierLinksWithParameters);
            ExportItemToLibOperation = GetExportOperation(OperationKind.ExportItemToLib);

            contentVaultPreviewSource = new Lazy<PreviewSourceViewModel>(GetContentVaultPreviewSource);
            NoPreviewSource = GetEmptyPreviewSource();

            Parameters = new ParametersViewModel(part, context.ParameterGrouping, StartParametersDragDropCommand, SharedAppearanceViewModel.Instance);
            Alternatives = new PartAlternativesViewModel(GetAlternativesAsync, LoadAlternativesCommand);
            Datasheets = new DatasheetsViewModel(part.DatasheetUrls ?? new List<string>());
            LifecycleStatus = new LifecycleStatusLoaderViewModel(new LifecycleStatusDto { Id = part.LifecycleStatusId });
            CreateSupplyInfo();

            ComponentBrief = new UnmanagedComponentBriefViewModel(new ComponentBriefDto
            {
                PhotoLoader = new PhotoLoaderViewModel(ImageUri),
                Description = part.Description,
                PartNumber = part.PartNumber,
                Manufacturer = part.Manufacturer,
                ShowManufacturer = true,
                Packaging = GetParameterValue(PackagingKey),
                LifecycleStatusLoader = LifecycleStatus,
                SupplySummaryLoader = SupplySummary,
                PreviewSourcesLoader = new PreviewSourcesLoaderViewModel(GetPreviewSources, this),
                NavigateToPartCommand = NavigateToPartCommand,
                DatasheetsLoader = Datasheets,
                OpenDatasheetCommand = OpenDatasheetCommand,
            });

            A365ExposurePanel = context.A365ExposureViewModel;
            context.MvvmMessenger?.Register<SearchSettingsUpdatedMessage>(this, OnSearchSettingsUpdatedMessage);
        }

        private ExportOperationViewModel GetExportOperation(OperationKind kind)
        {
            return ParentContext.ExportOperations != null && ParentContext.ExportOperations.TryGetValue(kind, out var operation) ? operation : null;
        }
    }
}
