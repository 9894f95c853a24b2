/*
 * Presents a single component, taking its visibility from the scene object it mirrors.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree {
    public class ComponentViewModel : AssemblyTreeItemViewModelBase {
        public ComponentViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel) {
        }

        /// <summary>
        /// Copies the scene object's visibility straight onto the data object, bypassing the
        /// IsVisible property, so this path raises no change notification and no context menu
        /// refresh.
        /// </summary>
        public override void UpdateObjectState(RT_MBA.DataModel.IMBA_CoreObjectDataModel source) {
            base.UpdateObjectState(source);

            RT_MBA.DataModel.IMBA_SceneObjectDataModel sceneObject = source as RT_MBA.DataModel.IMBA_SceneObjectDataModel;
            (this.DataObject as GenericTreeItemDataObject).IsVisible = sceneObject.GetVisible();
        }
    }
}
