/*
 * Top-side variant of PairLayerViewModel that supplies "Top" as the qualifier for splitting and
 * rebuilding layer names.
 */
using DevExpress.Mvvm;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels
{
    public class TopLayerViewModel : PairLayerViewModel
    {
        protected override string TopOrBottomQualifier => "Top";
        
        public TopLayerViewModel(LayerModel model, IMessenger messenger) : base(model, messenger)
        {
        }
    }
}
