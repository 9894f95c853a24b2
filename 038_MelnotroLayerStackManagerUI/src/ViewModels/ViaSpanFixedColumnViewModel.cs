/*
 * Via span column view model whose header is always empty; the constructor passes the parent view
 * model and column type straight to the base class.
 */
using Melnotro.LayerStackManager.UI.Dependencies;

namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class ViaSpanFixedColumnViewModel : ViaSpanColumnViewModelBase
    {
        public ViaSpanFixedColumnViewModel(DocumentViewChildViewModelBase parentViewModel, ViaSpanColumnType columnType)
            : base(parentViewModel, columnType) 
        {
            
        }

        public override string Header
        {
            get 
            { 
                // Every column type gets this same empty header, since the setter stores nothing.
                return string.Empty; 
            }
            protected set 
            {
                // Nothing to set, overridden by fixed columns
            }
        }
    }
}
