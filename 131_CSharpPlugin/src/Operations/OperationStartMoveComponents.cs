/*
 * Undo entry for entering component-move mode on one part. Execute switches to MoveComponents for
 * EditingPartUID, and Rollback switches back to the mode recorded in OperationBefore. Each is
 * followed by the base camera and modified-flag handling.
 */
using CSharpPlugin.Parts.Camera;

namespace CSharpPlugin.Operations
{
    public class OperationStartMoveComponents : Operation
    {
        public int EditingPartUID { get; private set; }
        public OperationMode OperationBefore { get; private set; }


        public OperationStartMoveComponents(OperationsStack parentStack, CameraState cameraStateBefore, 
            int editingPartUID, OperationMode operationBefore) : base(parentStack, cameraStateBefore)
        {
            EditingPartUID = editingPartUID;
            OperationBefore = operationBefore;
        }


        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.SwitchMode(OperationBefore, EditingPartUID);
            AfterRollback();
        }


        public override void Execute()
        {
            ParentStack.DocumentViewInstance.SwitchMode(OperationMode.MoveComponents, EditingPartUID);
            AfterExecute();
        }
    }
}
