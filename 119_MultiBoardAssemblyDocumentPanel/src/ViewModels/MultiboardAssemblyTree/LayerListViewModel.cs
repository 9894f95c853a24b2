/*
 * Top node of the layers branch, whose children are layer groups. The caption is "Layers", plus
 * the hidden suffix when no group is visible. Selecting it writes the value to every layer two
 * levels down. Setting visibility stores the value in the base and forwards it to each group,
 * which passes it on to its layers. Groups are ordered by their filter value.
 */
using System.ComponentModel;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using MultiBoardAssembly.DocumentPanel.ViewModels;
using RT_MBA.Controller;
using RT_MBA.DataModel;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class LayerListViewModel : AssemblyTreeItemViewModelBase
    {
        public LayerListViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel)
        {
        }

        public override string Caption
        {
            get
            {
                var result = "Layers";

                // Visibility is derived from the groups, so the suffix appears only when all of
                // them report hidden.
                if (!IsVisible)
                {
                    result += HiddenItemSuffix;
                }

                return result;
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
                // Only the layers' data objects receive the value; the groups in between are not
                // given an IsSelected value here.
                foreach (IAssemblyTreeItemViewModel layerGroup in this.Children)
                {
                    foreach (IAssemblyTreeItemViewModel layer in layerGroup.ChildrenCollection)
                    {
                        layer.DataObject.IsSelected = value;
                    }
                }
                OnPropertyChanged("IsSelected");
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
                // Unlike the group node, the list also keeps the value in its base before
                // forwarding it.
                base.IsVisible = value;
                foreach (IAssemblyTreeItemViewModel child in this.Children)
                {
                    child.IsVisible = value;
                }
                // Raised once, after every group and layer below has been updated.
                OnPropertyChanged("IsVisible");
            }
        }

        public override void UpdateObjectState(TMBAObjectStateKind stateKind)
        {
            if (stateKind != TMBAObjectStateKind.Visibility)
            {
                base.UpdateObjectState(stateKind);
                return;
            }
            // Visibility and caption are both computed from the children, so a visibility change
            // only needs these two notifications.
            OnPropertyChanged("IsVisible");
            OnPropertyChanged("Caption");
        }

        public override void UpdateObjectState(IMBA_CoreObjectDataModel source)
        {
            base.UpdateObjectState(source);
            DataObject.SourceId = System.Guid.Empty;
        }

        protected override int CompareChildren(IAssemblyTreeItemViewModel item1, IAssemblyTreeItemViewModel item2)
        {
            var layerGroupDataModel1 = item1.DataObject as ILayerGroupDataObject;
            var layerGroupDataModel2 = item2.DataObject as ILayerGroupDataObject;
            // Enum CompareTo compares the underlying values, so groups follow the numeric order of
            // their LayerGroupFilter values.
            return layerGroupDataModel1.Filter.CompareTo(layerGroupDataModel2.Filter);
        }
    }
}
