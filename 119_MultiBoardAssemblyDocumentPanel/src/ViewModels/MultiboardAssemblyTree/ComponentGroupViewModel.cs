/*
 * Presents a top-side or bottom-side component group whose caption reports how many children it
 * holds.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Helpers;
using System;
using System.Linq;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree {
    public class ComponentGroupViewModel : AssemblyTreeItemViewModelBase {

        public ComponentGroupViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel) {
        }

        /// <summary>
        /// Builds the caption from the filter and child count: a Top group with 12 children reads
        /// "Top Side Components (12)". Any other filter gives plain "Components" with no count.
        /// </summary>
        public override string Caption {
            get {
                var childrenCount = Children.Count();
                var filter = (DataObject as IComponentGroupDataObject).Filter;
                switch (filter) {
                    case ComponentGroupFilter.Top:
                        return $"Top Side Components ({childrenCount})";
                    case ComponentGroupFilter.Bottom:
                        return $"Bottom Side Components ({childrenCount})";                       
                    default:
                        return "Components";
                }
            }
        }

        /// <summary>
        /// Clears the data object's SourceId after the base update.
        /// </summary>
        public override void UpdateObjectState(RT_MBA.DataModel.IMBA_CoreObjectDataModel source) {
            base.UpdateObjectState(source);
            DataObject.SourceId = Guid.Empty;
        }
    }
}
