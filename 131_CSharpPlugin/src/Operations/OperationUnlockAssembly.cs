/*
 * Undo entry for unlocking an assembly. Execute clears IsLocked on the tree item found by
 * AssemblyUID, and Rollback sets it again. Each then runs the base camera and modified-flag
 * handling.
 */
using CSharpPlugin.Parts.Camera;

namespace CSharpPlugin.Operations
{
    public class OperationUnlockAssembly : Operation
    {
        public int AssemblyUID { get; private set; }


        public OperationUnlockAssembly(OperationsStack parentStack, CameraState cameraStateBefore, int assemblyUID) : base(parentStack, cameraStateBefore)
        {
            AssemblyUID = assemblyUID;
        }


        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(AssemblyUID).IsLocked = true;
            AfterRollback();
        }


        public override void Execute()
        {
            ParentStack.DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(AssemblyUID).IsLocked = false;
            AfterExecute();
        }
    }
}
