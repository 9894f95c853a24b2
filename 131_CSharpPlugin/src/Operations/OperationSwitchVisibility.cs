/*
 * Undo entry for a visibility change. Before comes from the caller, and After is read from the
 * document at construction. Execute or Rollback writes the chosen snapshot into the data model,
 * then refreshes the tree view and the 3D viewer from that data, because VisibilitiesCollection
 * leaves those updates to its caller.
 */
using CSharpPlugin.Parts.Camera;

namespace CSharpPlugin.Operations
{
    public class OperationSwitchVisibility : Operation
    {
        public VisibilitiesCollection Before { get; private set; }
        public VisibilitiesCollection After { get; private set; }


        public OperationSwitchVisibility(OperationsStack parentStack, CameraState cameraStateBefore,
            VisibilitiesCollection before) : base(parentStack, cameraStateBefore)
        {
            Before = before;
            After = new VisibilitiesCollection(parentStack.DocumentViewInstance.Document);
        }


        public override void Rollback()
        {
            Before.ApplyToDocument(ParentStack.DocumentViewInstance.Document);
            ParentStack.DocumentViewInstance.UpdateVisibilityFromDataToTreeView();
            ParentStack.DocumentViewInstance.UpdateVisibilityFromDataTo3DViewer();
            AfterRollback();
        }


        public override void Execute()
        {
            After.ApplyToDocument(ParentStack.DocumentViewInstance.Document);
            ParentStack.DocumentViewInstance.UpdateVisibilityFromDataToTreeView();
            ParentStack.DocumentViewInstance.UpdateVisibilityFromDataTo3DViewer();
            AfterExecute();
        }
    }
}
