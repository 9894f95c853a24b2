/*
 * Defines a drill span column view model whose header always reads as an empty string, passing
 * construction straight to the base column.
 */
namespace Melnotro.LayerStackManager.UI.ViewModels
{
    public class DrillSpanFixedColumnViewModel : DrillSpanColumnViewModelBase
    {
        public DrillSpanFixedColumnViewModel(DocumentViewChildViewModelBase parentViewModel, DrillSpanColumnType columnType )
            : base(parentViewModel, columnType)
        {
        }

        public override string Header 
        {
            get 
            {
                return string.Empty;
            }
            // Any value assigned through this setter is discarded, so the header stays empty.
            protected set
            {    
            }
        }
    }
}
