/*
 * Bottom-side variant of PairLayerViewModel; its only addition is "Bottom" as the qualifier used
 * to split and rebuild layer names.
 */
using DevExpress.Mvvm;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class BottomLayerViewModel : PairLayerViewModel
    {
        protected override string TopOrBottomQualifier => "Bottom";
        
        public BottomLayerViewModel(LayerModel model, IMessenger messenger) : base(model, messenger)
        {
        }
    }
}
