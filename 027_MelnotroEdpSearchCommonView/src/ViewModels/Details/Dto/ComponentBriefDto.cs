/*
 * Mutable set of everything a ComponentBriefViewModel needs: display text, visibility flags, the
 * photo, lifecycle, supply, preview, datasheet and reference loaders, and the commands for
 * navigating to the part and opening datasheets and references. The view model copies each
 * property once in its constructor, so values set afterwards don't reach an existing view model.
 */
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.ViewModels.Common;
using Melnotro.Edp.Search.Common.View.ViewModels.Tasks;
using Melnotro.Edp.Search.Common.View.ViewModels.Update;
using Melnotro.SupplyChain.Views;
using Melnotro.SupplyChain.Views.ViewModels;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details.Dto
{
    public class ComponentBriefDto
    {
        public PhotoLoaderViewModel PhotoLoader { get; set; }
        public string Description { get; set; }
        public string PartNumber { get; set; }
        public string Manufacturer { get; set; }
        public bool ShowManufacturer { get; set; }
        public string Packaging { get; set; }
        public LifecycleStatusLoaderViewModel LifecycleStatusLoader { get; set; }
        public SupplySummaryViewModel SupplySummaryLoader { get; set; }
        public PreviewSourcesLoaderViewModel PreviewSourcesLoader { get; set; }
        public bool ShowRevisionHridAndStatus { get; set; }
        /// <summary>
        /// Its type decides ShowActionsContent: a part-request not-created state ties visibility to
        /// whether its commands are enabled.
        /// </summary>
        public ActionsBaseViewModel ActionsContent { get; set; }
        public bool HideEmptySupplySummary { get; set; }
        public ICommand NavigateToPartCommand { get; set; }
        public DatasheetsViewModel DatasheetsLoader { get; set; }
        public RelayCommand<string> OpenDatasheetCommand { get; set; }
        public ReferencesViewModel ReferencesLoader { get; set; }
        public RelayCommand<ReferenceViewModel> OpenReferenceCommand { get; set; }
        public string OpenDatasheetTooltip { get; set; }
    }
}
