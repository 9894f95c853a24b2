/*
 * Undo entry for moving the components of one part. Before is read from the document at
 * construction and After when Finalize runs. Execute and Rollback each send the chosen snapshot to
 * the viewer as a hybrid transform.
 */
using CSharpPlugin.Parts.Camera;

namespace CSharpPlugin.Operations
{
    public class OperationMoveComponents : Operation
    {
        public int EditingPartUID { get; private set; }
        public PlacementsHybridCollection Before { get; private set; }
        public PlacementsHybridCollection After { get; private set; }

 
        public OperationMoveComponents(OperationsStack parentStack, CameraState cameraStateBefore, int editingPartUID) : base(parentStack, cameraStateBefore)
        {
            EditingPartUID = editingPartUID;

            Before = new PlacementsHybridCollection(ParentStack.DocumentViewInstance, EditingPartUID);
            After = null;
        }


        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(
                Command.CommandType.Command_ApplyHybridTransform, EditingPartUID, 0, ((PlacementsHybridCollection)Before).AsString(), null, null));
            AfterRollback();
        }


        public override void Execute()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(
                Command.CommandType.Command_ApplyHybridTransform, EditingPartUID, 0, ((PlacementsHybridCollection)After).AsString(), null, null));
            AfterExecute();
        }


        /// <summary>
        /// Replaces the base result: hasChanges is true only when the placements differ. For
        /// example, a move that returns everything to its start gives false. The base call still
        /// records the camera after-state.
        /// </summary>
        public override void Finalize(out bool hasChanges)
        {
            bool baseHasChanges;
            base.Finalize(out baseHasChanges);

            After = new PlacementsHybridCollection(ParentStack.DocumentViewInstance, EditingPartUID);
            hasChanges = !Before.IsEquals(After);
        }
    }

}
