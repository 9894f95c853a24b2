/*
 * Tree node for the base board of a PCB part. The caption shows the file name of the parent part,
 * visibility is refreshed from the core board model, and children are sorted so that the layer
 * list comes first.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using RT_MBA.DataModel;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class PCBBaseViewModel : AssemblyTreeItemViewModelBase
    {
        public PCBBaseViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel) 
            : base(parentTreeViewModel, dataModel)
        {
        }

        public override string Caption
        {
            get
            {
                // Without IPartItemDataObject data or parent part data, the name falls back to an
                // empty string, so the caption reads "PCB base ()".
                var result = string.Format("PCB base ({0})", System.IO.Path.GetFileName((DataObject as IPartItemDataObject)?.ParentPartData?.PartFileName ?? ""));

                // Reads the data object's flag directly; UpdateObjectState below sets that flag.
                if (!DataObject.IsVisible)
                {
                    result += HiddenItemSuffix;
                }


                return result;
            }
        }

        protected override int CompareChildren(IAssemblyTreeItemViewModel item1, IAssemblyTreeItemViewModel item2)
        {
            // The layer list scores 0 and other children 1, so it sorts first; all other children
            // compare equal to each other.
            var score1 = item1 is LayerListViewModel ? 0 : 1;
            var score2 = item2 is LayerListViewModel ? 0 : 1;

            return score1.CompareTo(score2);
        }

        public override void UpdateObjectState(IMBA_CoreObjectDataModel source)
        {
            base.UpdateObjectState(source);
            var layerObject = source as IMBA_BoardDataModel;
            // Copies the core board's visible flag into the data object, which the caption then
            // reads.
            DataObject.IsVisible = layerObject.GetVisible();
        }
    }
}
