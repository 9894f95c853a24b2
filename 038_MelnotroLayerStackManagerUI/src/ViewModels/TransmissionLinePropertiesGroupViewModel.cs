/*
 * Builds the properties-panel group for one selected transmission line. The group path is the
 * parent's path combined with the line's view id. Content is an initialized
 * TransmissionLineViewModel, or null when there is no id or the line dictionary lacks it.
 */
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Wpf;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class TransmissionLinePropertiesGroupViewModel : PropertiesGroup
    {
        public static string GetFullViewPath(IViewModel parentViewModel, TransmissionLineId? transmissionLineId) => ViewModelPath.Combine(parentViewModel.FullViewPath, TransmissionLineViewModel.GetViewId(transmissionLineId));

        public override string DisplayName => "Selected Transmission Line Properties";
        public override object Content { get; }

        public TransmissionLinePropertiesGroupViewModel(DocumentViewChildViewModelBase documentChildViewModel, TransmissionLineId? transmissionLineId)
            : base(GetFullViewPath(documentChildViewModel, transmissionLineId))
        {
            // GetOrDefault returns null for an id that is not a key of the stackup's
            // transmission-line dictionary, so a stale id gives an empty group rather than an
            // exception.
            var transmissionLine = transmissionLineId.HasValue ? documentChildViewModel.Document.Stackup.TransmissionLines.Dictionary.GetOrDefault(transmissionLineId.Value) : null;
            var transmissionLineViewModel = transmissionLine != null ? new TransmissionLineViewModel(documentChildViewModel, transmissionLine) : null;
            transmissionLineViewModel?.Initialize();
            this.Content = transmissionLineViewModel;
        }
    }
}
