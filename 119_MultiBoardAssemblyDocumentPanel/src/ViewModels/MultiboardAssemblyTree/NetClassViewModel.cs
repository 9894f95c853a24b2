/*
 * Tree node for a net class that always reports itself visible. Its IsVisible setter discards the
 * value, so visibility pushed to it has no effect, and the rest of its behaviour comes from the
 * base class.
 */
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.ViewModels;
using Melnotro.Designer.MultiBoardAssembly.Contracts;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    class NetClassViewModel : AssemblyTreeItemViewModelBase
    {
        public NetClassViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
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
