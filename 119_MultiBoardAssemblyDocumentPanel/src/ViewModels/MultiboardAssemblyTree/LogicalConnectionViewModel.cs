/*
 * Presents one logical connection as "designator (type)", for example "J1 (Cable)". The caption is
 * stored rather than derived from the data object's name, so the base hidden suffix and name
 * setter do not apply to it. The caption is built when the item is created and rebuilt whenever
 * UpdateObjectState copies new designator and type values from the source connection.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree;
using RT_MBA.DataModel;
using RT_SystemDesign.ECO;
using System.Collections.Generic;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyTree
{
    public class LogicalConnectionViewModel : AssemblyTreeItemViewModelBase {
        /// <summary>
        /// Display text for each known connection type; types missing from this table are shown by
        /// their enum name.
        /// </summary>
        private static readonly Dictionary<TSdConnectionType, string> displayConnectionType = new Dictionary<TSdConnectionType, string> {
            { TSdConnectionType.Unassigned, "Unassigned" },
            { TSdConnectionType.Direct, "Direct" },
            { TSdConnectionType.Cable, "Cable" },
            { TSdConnectionType.Harness, "Harness" },
            { TSdConnectionType.Wire, "Wire" },
            { TSdConnectionType.WireGroup, "WireGroup" }
        };

        private LogicalConnectionDataObject logicalConnectionDataModel;

        public LogicalConnectionViewModel(IAssemblyTreeViewModel parentTreeViewModel, IDataObject dataModel)
            : base(parentTreeViewModel, dataModel) {
            // Kept as the concrete data object type so the designator and connection type can be
            // read and written directly.
            this.logicalConnectionDataModel = dataModel as LogicalConnectionDataObject;
            UpdateCaption();
        }

        public TSdConnectionType ConnectionType {
            get { return logicalConnectionDataModel.ConnectionType; }
        }

        /// <summary>
        /// A plain auto-property that replaces the base getter and setter, so changing it raises no
        /// Caption notification.
        /// </summary>
        public override string Caption { get; set; }

        /// <summary>
        /// Returns the table entry when one exists, otherwise falls back to the enum's ToString.
        /// </summary>
        private string GetConnectionTypeDisplayText(TSdConnectionType connectionType) {
            if (!displayConnectionType.ContainsKey(connectionType))
                return connectionType.ToString();
            return displayConnectionType[connectionType];
        }

        /// <summary>
        /// Assigns the stored caption; UpdateCaption is the only code here that sets it.
        /// </summary>
        private void UpdateCaption() {
            this.Caption = logicalConnectionDataModel.Designator + " (" + GetConnectionTypeDisplayText(logicalConnectionDataModel.ConnectionType) + ")";
        }

        /// <summary>
        /// Copies the designator and type from the source, which must be a connection data model.
        /// The stored caption is rebuilt from the new values.
        /// </summary>
        public override void UpdateObjectState(IMBA_CoreObjectDataModel source) {
            base.UpdateObjectState(source);
            IMBA_ConnectionDataModel connectionDataModel = source as IMBA_ConnectionDataModel;
            logicalConnectionDataModel.Designator = connectionDataModel.GetECOProperties().GetDesignator();
            logicalConnectionDataModel.ConnectionType = connectionDataModel.GetConnectionType();
            UpdateCaption();
        }
    }
}
