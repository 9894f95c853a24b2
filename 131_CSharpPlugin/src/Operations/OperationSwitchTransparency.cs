/*
 * Undo entry for a transparency change. Before comes from the caller, and After is read from the
 * document at construction. Each direction applies one snapshot with the other as the old state,
 * so only entries that differ between them are written.
 */
using CSharpPlugin.Parts.Camera;

namespace CSharpPlugin.Operations
{
    public class OperationSwitchTransparency : Operation
    {
        public TransparencyCollection Before { get; private set; }
        public TransparencyCollection After { get; private set; }


        public OperationSwitchTransparency(OperationsStack parentStack, CameraState cameraStateBefore, 
            TransparencyCollection before) : base(parentStack, cameraStateBefore)
        {
            Before = before;
            After = new TransparencyCollection(parentStack.DocumentViewInstance.Document);
        }


        public override void Rollback()
        {
            Before.ApplyToDocument(ParentStack.DocumentViewInstance.Document, After);
            AfterRollback();
        }


        public override void Execute()
        {
            After.ApplyToDocument(ParentStack.DocumentViewInstance.Document, Before);
            AfterExecute();
        }
    }
}
