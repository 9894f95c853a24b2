/*
 * Tree node for a single net that always reports visible. Its setter does nothing, so parents that
 * forward visibility cannot hide it.
 */
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.ViewModels;
using Melnotro.Designer.MultiBoardAssembly.Contracts;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    class NetViewModel : AssemblyTreeItemViewModelBase
    {
        public NetViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel)
        {
        }

        public override bool IsVisible
        {
            get
            {
                return true;
            }

            set
            {
            }
        }
    }
}
