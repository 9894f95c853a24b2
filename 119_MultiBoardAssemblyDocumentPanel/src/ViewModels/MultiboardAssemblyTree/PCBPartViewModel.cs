/*
 * Part node for a PCB part. Its caption logic comes unchanged from PartViewModelBase, and it
 * orders its children by component group filter.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class PCBPartViewModel : PartViewModelBase
    {
        public PCBPartViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : this(parentTreeViewModel, dataModel, null)
        {
        }

        public PCBPartViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel, string captionOverride)
            : base(parentTreeViewModel, dataModel, captionOverride)
        {
        }

        protected override int CompareChildren(IAssemblyTreeItemViewModel item1, IAssemblyTreeItemViewModel item2)
        {
            // Component groups score the integer value of their filter and other children score
            // -1. A child scoring -1 therefore sorts ahead of a group whose filter value is 0 or
            // more.
            var score1 = item1.DataObject is IComponentGroupDataObject
                ? (int)(item1.DataObject as IComponentGroupDataObject).Filter
                : -1;
            var score2 = item2.DataObject is IComponentGroupDataObject
                ? (int)(item2.DataObject as IComponentGroupDataObject).Filter
                : -1;

            return score1.CompareTo(score2);
        }
    }
}
