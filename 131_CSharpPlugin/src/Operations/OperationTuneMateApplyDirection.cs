/*
 * Undo entry for changing a mate's constraint direction. The caller supplies the placements before
 * the change, and the constructor reads the current placements from the document as After. Execute
 * sends the new orientation with Before then After, and Rollback sends the old orientation with
 * the two snapshots swapped. Both reset the mating restorer.
 */
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Parts.Matings;

namespace CSharpPlugin.Operations
{
    public class OperationTuneMateApplyDirection : Operation
    {
        private int mateUID;
        private MatingPair.MateOrientation executeCommand, undoCommand;

        public PlacementsHybridCollection Before { get; private set; }
        public PlacementsHybridCollection After { get; private set; }


        public OperationTuneMateApplyDirection(OperationsStack parentStack, CameraState cameraStateBefore,
            int mateUID, MatingPair.MateOrientation executeCommand, MatingPair.MateOrientation undoCommand, PlacementsHybridCollection placementsBefore)
            : base(parentStack, cameraStateBefore)
        {
            MatingPair examinedMate = ParentStack.DocumentViewInstance.Document.FindMate(mateUID);
            Before = placementsBefore;
            // For a mate in a components environment, the snapshot also takes the component
            // placements of ItemB's superassembly. Otherwise -1 keeps only the part placements.
            After = new PlacementsHybridCollection(ParentStack.DocumentViewInstance, examinedMate.Environment == MatingPair.MateEnvironment.Components ? examinedMate.ItemB.SuperassemblyUID : -1);

            this.mateUID = mateUID;
            this.executeCommand = executeCommand;
            this.undoCommand = undoCommand;
        }


        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintDirection,
                mateUID, (int)undoCommand, "", After.AsString(), Before.AsString()));
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterRollback();
        }


        public override void Execute()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintDirection,
                mateUID, (int)executeCommand, "", Before.AsString(), After.AsString()));
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterExecute();
        }
    }
}
