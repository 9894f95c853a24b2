/*
 * Tree node for a physical connection, captioned as designator followed by net name in
 * parentheses. The constructor keeps a typed reference to the data object. UpdateObjectState
 * refreshes only the designator from the core model.
 */
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using MultiBoardAssembly.DocumentPanel.ViewModels;
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using RT_MBA.DataModel;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class PhysicalConnectionViewModel : AssemblyTreeItemViewModelBase
    {
        /// <summary>
        /// The same object as DataObject, cast once in the constructor so later code can read the
        /// connection fields.
        /// </summary>
        PhysicalConnectionDataObject physicalConnectionDataModel;

        public PhysicalConnectionViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel) 
            : base(parentTreeViewModel, dataModel)
        {
            physicalConnectionDataModel = dataModel as PhysicalConnectionDataObject;
        }

        private string GetNetName()
        {
            // For example, designator "W1" with an empty net name gives the caption "W1 (No Net)".
            if (string.IsNullOrEmpty(physicalConnectionDataModel.NetName))
            {
                return "No Net";
            }

            return physicalConnectionDataModel.NetName;
        }

        public override string Caption
        {
            get { return physicalConnectionDataModel.Designator + " (" + GetNetName() + ")"; }
        }

        public override void UpdateObjectState(IMBA_CoreObjectDataModel source)
        {
            base.UpdateObjectState(source);
            var mbaPhysicalConnection = source as IMBA_PhysicalConnectionDataModel;
            // Only the designator is refreshed here; the net name is left as it is.
            this.physicalConnectionDataModel.Designator = mbaPhysicalConnection.GetECOProperties().GetDesignator();
        }
    }
}
