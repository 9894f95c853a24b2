/*
 * Presents the connection list node, whose caption counts its child connections.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using System;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree {
    public class ConnectionListViewModel : AssemblyTreeItemViewModelBase {

        public ConnectionListViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel) {
        }

        public override string Caption {
            // Counts every child, filtered or not, for example "Connections (3)".
            get { return $"Connections ({Children.Count})"; }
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
