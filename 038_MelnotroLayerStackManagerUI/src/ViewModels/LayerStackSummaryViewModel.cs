/*
 * Adds no members: both constructors forward to LayerStackViewModel, so it behaves the same and
 * accepts either a document view model or a document child view model as parent.
 */
using Melnotro.Data;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Abstractions;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.UI.Controls.Implementation;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class LayerStackSummaryViewModel : LayerStackViewModel
    {
        public LayerStackSummaryViewModel(DocumentViewModelBase parentViewModel, ILayerStack stack, bool isTemplate)
            : base(parentViewModel, stack, isTemplate)
        {
        }
        public LayerStackSummaryViewModel(DocumentViewChildViewModelBase parentViewModel, ILayerStack stack, bool isTemplate)
            : base(parentViewModel, stack, isTemplate)
        {
        }
    }
}
