/*
 * Tree node for one group of board layers, picked by a LayerGroupFilter value. The caption comes
 * from the filter and gains the hidden suffix when no child layer is visible. Selection and
 * visibility are pushed down to the child layers, and visibility is read back from them. Only the
 * copper group exposes its children to the view, and children are sorted by layer number. When a
 * child reports a visibility change, the group only raises IsVisible and Caption notifications,
 * because both values are computed from the children.
 */
using System.ComponentModel;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using RT_MBA.Controller;
using RT_MBA.DataModel;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class LayerGroupViewModel : AssemblyTreeItemViewModelBase
    {
        public LayerGroupViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel)
        {
        }

        public override string Caption
        {
            get
            {
                string result;
                // Each known filter value maps to a fixed caption; any other value falls through
                // to the default text.
                switch ((DataObject as ILayerGroupDataObject).Filter)
                {
                    case LayerGroupFilter.Copper:
                        result = "Copper Layers";
                        break;
                    case LayerGroupFilter.Dielectric:
                        result = "Dielectric Layers";
                        break;
                    case LayerGroupFilter.SilkScreen:
                        result = "Silk Screen Layers";
                        break;
                    case LayerGroupFilter.SolderMask:
                        result = "Solder Mask Layers";
                        break;
                    default:
                        result = "Uknown group filter";
                        break;
                }

                // IsVisible is derived from the children here, so the suffix appears only when
                // every child layer is hidden.
                if (!IsVisible)
                {
                    result += HiddenItemSuffix;
                }

                return result;
            }
        }

        public override ICollectionView ChildrenView
        {
            get
            {
                // Groups other than copper return null, so their layers are not listed under the
                // group in the tree.
                return (DataObject as ILayerGroupDataObject).Filter == LayerGroupFilter.Copper ? base.ChildrenView : null;
            }
        }

        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }

            set
            {
                base.IsSelected = value;
                // The value goes straight to each child's data object, not through the child view
                // model's IsSelected setter.
                foreach (IAssemblyTreeItemViewModel child in this.Children)
                {
                    child.DataObject.IsSelected = value;
                }
            }
        }

        public override bool IsVisible
        {
            get
            {
                return IsAnyVisibleChildren();
            }

            set
            {
                // The group stores nothing itself: the value is only forwarded to each child, and
                // the getter reads it back from them.
                foreach (IAssemblyTreeItemViewModel child in this.Children)
                {
                    child.IsVisible = value;
                }
            }
        }

        public override void UpdateObjectState(TMBAObjectStateKind stateKind)
        {
            // Only visibility changes get the special handling; every other state kind goes to the
            // base class.
            if (stateKind != TMBAObjectStateKind.Visibility)
            {
                base.UpdateObjectState(stateKind);
                return;
            }
            OnPropertyChanged("IsVisible");
            OnPropertyChanged("Caption");
        }

        public override void UpdateObjectState(IMBA_CoreObjectDataModel source)
        {
            base.UpdateObjectState(source);
            // After the base update runs, the group's data object is left with Guid.Empty as its
            // SourceId.
            DataObject.SourceId = System.Guid.Empty;
        }

        protected override int CompareChildren(IAssemblyTreeItemViewModel item1, IAssemblyTreeItemViewModel item2)
        {
            var layerDataModel1 = item1.DataObject as ILayerDataObject;
            var layerDataModel2 = item2.DataObject as ILayerDataObject;
            // Children sort ascending by the number from LayerId.Number(), so a layer numbered 3
            // comes before one numbered 12.
            var layerNumber1 = layerDataModel1.LayerId.Number();
            var layerNumber2 = layerDataModel2.LayerId.Number();
            return layerNumber1.CompareTo(layerNumber2);
        }
    }
}
