/*
 * Leaf node for a single board layer. Selection is kept in a local field and mirrored to the data
 * object. A visibility change is stored in the base and then reported to the parent node and to
 * that node's parent, so their derived visibility and captions refresh. A state update from the
 * core model copies the layer's visible flag into the data object.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using RT_MBA.Controller;
using RT_MBA.DataModel;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    class LayerViewModel : AssemblyTreeItemViewModelBase
    {
        /// <summary>
        /// Backing store for IsSelected. The getter reads only this field, so a parent writing
        /// DataObject.IsSelected directly does not change it.
        /// </summary>
        bool isSelected;

        public LayerViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel)
        {
        }

        public override bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                DataObject.IsSelected = value;
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public override bool IsVisible
        {
            get
            {
                return base.IsVisible;
            }

            set
            {
                base.IsVisible = value;

                // The parent is looked up by ParentId; if it is not found, neither ancestor is
                // notified.
                var parentTab = ParentTreeViewModel.FindItem(ParentId);
                if (parentTab != null)
                {
                    parentTab.UpdateObjectState(TMBAObjectStateKind.Visibility);

                    var parentGroup = ParentTreeViewModel.FindItem(parentTab.ParentId);
                    // The null-conditional call skips the second level when that ancestor cannot
                    // be found.
                    parentGroup?.UpdateObjectState(TMBAObjectStateKind.Visibility);
                }
            }
        }

        public override void UpdateObjectState(IMBA_CoreObjectDataModel source)
        {
            base.UpdateObjectState(source);
            // The layer's visible flag from the core model is written to the data object through
            // its GenericTreeItemDataObject type.
            var layerObject = source as IMBA_BoardLayerDataModel;
            (DataObject as MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree.GenericTreeItemDataObject).IsVisible = layerObject.GetVisible();
        }
    }
}
