using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.PEStackup.UI.ViewModels
{
    /// <summary>The selected stack of a printed electronics document, as its properties group shows it.</summary>
    public class PELayerStackViewModel : LayerStackViewModel
    {
        public PELayerStackViewModel(DocumentViewChildViewModelBase parentViewModel, ILayerStack stack)
            : base(parentViewModel, stack, false)
        {
        }
    }
}
