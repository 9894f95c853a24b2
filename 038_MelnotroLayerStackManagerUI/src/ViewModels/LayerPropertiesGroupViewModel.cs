/*
 * Builds the properties-panel group for one selected layer. The path is the parent's path plus
 * LayerPropertiesViewModel.GetViewId, so it ends with the same id the content reports as its
 * ViewId. Content is null without an id or a found layer.
 */
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class LayerPropertiesGroupViewModel : PropertiesGroup
    {
        public static string GetFullViewPath(IViewModel parentViewModel, LayerId? layerId) 
            => ViewModelPath.Combine(parentViewModel.FullViewPath, LayerPropertiesViewModel.GetViewId(layerId));

        public override string DisplayName => "Selected Layer Properties";
        public override object Content { get; }

        public LayerPropertiesGroupViewModel(DocumentViewChildViewModelBase documentChildViewModel, LayerId? layerId)
            : base(GetFullViewPath(documentChildViewModel, layerId))
        {
            // The drillSpan local holds the ILayer that GetLayer returns, and the next local holds
            // its LayerPropertiesViewModel.
            var drillSpan = layerId.HasValue ? documentChildViewModel.Document.Stackup.GetLayer(layerId.Value) : null;
            var drillSpanViewModel = drillSpan != null ? new LayerPropertiesViewModel(documentChildViewModel, drillSpan) : null;
            drillSpanViewModel?.Initialize();
            this.Content = drillSpanViewModel;
        }
    }
}
