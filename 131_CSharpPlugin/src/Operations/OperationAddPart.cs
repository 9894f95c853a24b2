/*
 * Undo entry for adding one part. Rollback deletes the module by its data model id, and Execute
 * reapplies the stored PartDesignData under the same id. Each path resets the mating restorer,
 * then runs the base camera and modified-flag handling.
 */
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.PCBLoad;

namespace CSharpPlugin.Operations
{
    public class OperationAddPart : Operation
    {
        public PartDesignData PartData { get; private set; }
        public string DataModelUniqueId { get; private set; }

        public OperationAddPart(OperationsStack parentStack, CameraState cameraStateBefore, PartDesignData partData, string dataModelUniqueId)
            : base(parentStack, cameraStateBefore)
        {
            PartData = partData;
            DataModelUniqueId = dataModelUniqueId;
        }


        public override void Rollback()
        {
            // DeleteModule takes these lists by ref and fills them. The result is discarded
            // because the part itself is kept in PartData.
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, PartDesignData>> deletedParts = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, PartDesignData>>();
            System.Collections.Generic.List<Parts.Matings.MatingPair> deletedMates = new System.Collections.Generic.List<Parts.Matings.MatingPair>();
            System.Collections.Generic.List<System.Tuple<DocumentTreeNode, DocumentTreeNode>> deletedNodes = new System.Collections.Generic.List<System.Tuple<DocumentTreeNode, DocumentTreeNode>>();

            ParentStack.DocumentViewInstance.DeleteModule(DataModelUniqueId, ref deletedParts, ref deletedMates, ref deletedNodes);
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterRollback();
        }


        public override void Execute()
        {
            // The restorer reset is passed as false here and is done explicitly on the next line
            // instead.
            ParentStack.DocumentViewInstance.ApplyPartDesignData(DataModelUniqueId, PartData, false, false, /*resetMatingRestorer:*/false);
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterExecute();
        }
    }
}
