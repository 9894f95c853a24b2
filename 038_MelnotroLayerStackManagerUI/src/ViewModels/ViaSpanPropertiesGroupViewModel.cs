/*
 * Builds the properties-panel group for one selected via span. The group path is the parent's path
 * combined with the span's view id. Content is an initialized ViaSpanViewModel, or null when no id
 * is given or GetViaSpan returns null.
 */
using System;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ViaSpanPropertiesGroupViewModel : PropertiesGroup
    {
        public static string GetFullViewPath(IViewModel parentViewModel, ViaSpanId? viaSpanId) => ViewModelPath.Combine(parentViewModel.FullViewPath, ViaSpanViewModel.GetViewId(viaSpanId));

        public override string DisplayName => "Selected Via Type Properties";
        public override object Content { get; }

        public ViaSpanPropertiesGroupViewModel(DocumentViewChildViewModelBase documentChildViewModel, ViaSpanId? viaSpanId)
            : base(GetFullViewPath(documentChildViewModel, viaSpanId))
        {
            var viaSpan= viaSpanId.HasValue ? documentChildViewModel.Document.Stackup.GetViaSpan(viaSpanId.Value) : null;
            var viaSpanViewModel = viaSpan != null ? new ViaSpanViewModel(documentChildViewModel, viaSpan) : null;
            // Initialize runs only when a view model exists, so a null Content is never
            // initialized.
            viaSpanViewModel?.Initialize();
            this.Content = viaSpanViewModel;
        }
    }
}
