/*
 * Display model for a component's brief card. The constructor copies every loader, command and
 * display value from a ComponentBriefDto, which must not be null; later changes to the DTO are not
 * seen. Afterwards, only SupplySummaryLoader and PreviewSourcesLoader can be replaced with change
 * notification, while Packaging and OpenDatasheetTooltip can be set without notification.
 * ShowActionsContent decides whether the actions area appears, based on the type and state of
 * ActionsContent.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.States;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto;
using Melnotro.Edp.Search.Common.View.ViewModels.Tasks;
using Melnotro.SupplyChain.Views.ViewModels;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public abstract class ComponentBriefViewModel : NotifyPropertyChangedBase
    {
        private SupplySummaryViewModel supplySummaryViewModel;
        private PreviewSourcesLoaderViewModel previewSourcesLoader;

        public ComponentBriefViewModel(ComponentBriefDto dto, bool isServerModelComponent = false)
        {
            PhotoLoader = dto.PhotoLoader;
            PartNumber = dto.PartNumber;
            Manufacturer = dto.Manufacturer;
            ShowManufacturer = dto.ShowManufacturer;
            Description = dto.Description;
            LifecycleStatusLoader = dto.LifecycleStatusLoader;
            // Assigned to the backing field directly, so no change notification is raised during
            // construction.
            this.supplySummaryViewModel = dto.SupplySummaryLoader;
            PreviewSourcesLoader = dto.PreviewSourcesLoader;
            HideEmptySupplySummary = dto.HideEmptySupplySummary;
            ShowRevisionHridAndStatus = dto.ShowRevisionHridAndStatus;
            NavigateToPartCommand = dto.NavigateToPartCommand;
            OpenDatasheetCommand = dto.OpenDatasheetCommand;
            OpenDatasheetTooltip = dto.OpenDatasheetTooltip;
            ActionsContent = dto.ActionsContent;
            DatasheetsLoader = dto.DatasheetsLoader;
            ReferencesLoader = dto.ReferencesLoader;
            OpenReferenceCommand = dto.OpenReferenceCommand;
            Packaging = dto.Packaging;
            IsServerModelComponent = isServerModelComponent;
        }

        public PhotoLoaderViewModel PhotoLoader { get; }
        public string PartNumber { get; }
        public string Manufacturer { get; }
        public bool ShowManufacturer { get; }
        public string Packaging { get; set; }
        public string Description { get; }

        public SupplySummaryViewModel SupplySummaryLoader
        {
            get => supplySummaryViewModel;
            set => Set(ref supplySummaryViewModel, value);
        }

        public bool HideEmptySupplySummary { get; }
        public LifecycleStatusLoaderViewModel LifecycleStatusLoader { get;  }
        public PreviewSourcesLoaderViewModel PreviewSourcesLoader
        {
            get => previewSourcesLoader; 
            set => Set(ref previewSourcesLoader, value);
        }

        public bool ShowRevisionHridAndStatus { get; }
        public ICommand NavigateToPartCommand { get; }
        public RelayCommand<string> OpenDatasheetCommand { get; }
        public ActionsBaseViewModel ActionsContent { get; }

        /// <summary>
        /// This raises no change notification, so bindings see a new value only when they re-read
        /// it.
        /// </summary>
        public bool ShowActionsContent
        {
            get
            {
                // When the actions are a part-request view in its not-created state, visibility
                // follows whether its commands are enabled. Any other actions content, including
                // null, is shown.
                var partRequestAction = this.ActionsContent as PartRequestNotCreatedStateViewModel;
                if (partRequestAction != null)
                {
                    return partRequestAction.Commands.IsEnabled;
                }
                return true;
            }
        }

        public DatasheetsViewModel DatasheetsLoader { get; }
        public ReferencesViewModel ReferencesLoader { get; }
        public RelayCommand<ReferenceViewModel> OpenReferenceCommand { get; }
        public string OpenDatasheetTooltip { get; set; }

        public bool IsServerModelComponent { get; }
    }
}
