/*
 * Builds the properties-panel group for one selected back-drill span. The group path is the
 * parent's path combined with the span's view id. Content holds an initialized DrillSpanViewModel,
 * or null when no id is given or GetDrillSpan returns null.
 */
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DrillSpanPropertiesGroupViewModel : PropertiesGroup
    {
        public static string GetFullViewPath(IViewModel parentViewModel, DrillSpanId? drillSpanId) => ViewModelPath.Combine(parentViewModel.FullViewPath, DrillSpanViewModel.GetViewId(drillSpanId));

        public override string DisplayName => "Selected Back Drill Properties";
        public override object Content { get; }

        public DrillSpanPropertiesGroupViewModel(DocumentViewChildViewModelBase documentChildViewModel, DrillSpanId? drillSpanId)
            : base(GetFullViewPath(documentChildViewModel, drillSpanId))
        {
            var drillSpan = drillSpanId.HasValue ? documentChildViewModel.Document.Stackup.GetDrillSpan(drillSpanId.Value) : null;
            var drillSpanViewModel = drillSpan != null ? new DrillSpanViewModel(documentChildViewModel, drillSpan) : null;
            // Initialize runs only when a view model was created, so an empty group keeps a null
            // Content.
            drillSpanViewModel?.Initialize();
            this.Content = drillSpanViewModel;
        }
    }
}
