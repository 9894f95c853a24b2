/*
 * Part node that adds nothing to PartViewModelBase: both constructors forward to it, so caption
 * building, the caption override and state updates all come from the base class.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class StepPartViewModel : PartViewModelBase
    {
        public StepPartViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel) 
            : base(parentTreeViewModel, dataModel)
        {
        }

        public StepPartViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel, string captionOverride)
            : base(parentTreeViewModel, dataModel, captionOverride)
        {
        }
    }
}
