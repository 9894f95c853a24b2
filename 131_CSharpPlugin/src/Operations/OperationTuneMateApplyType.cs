/*
 * Undo entry for changing a mate's constraint type. Before is supplied by the caller, and After is
 * read from the document at construction, with component placements only for mates in a components
 * environment. Execute sends the new type as an int with Before then After, and Rollback sends the
 * old type with the snapshots swapped. Each resets the mating restorer before the base handling.
 */
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Parts.Matings;

namespace CSharpPlugin.Operations
{
    public class OperationTuneMateApplyType : Operation
    {
        private int mateUID;
        private MatingPair.MateType executeCommand, undoCommand;

        public PlacementsHybridCollection Before { get; private set; }
        public PlacementsHybridCollection After { get; private set; }


        public OperationTuneMateApplyType(OperationsStack parentStack, CameraState cameraStateBefore,
            int mateUID, MatingPair.MateType executeCommand, MatingPair.MateType undoCommand, PlacementsHybridCollection placementsBefore)
            : base(parentStack, cameraStateBefore)
        {
            MatingPair examinedMate = ParentStack.DocumentViewInstance.Document.FindMate(mateUID);
            Before = placementsBefore;
            After = new PlacementsHybridCollection(ParentStack.DocumentViewInstance, examinedMate.Environment == MatingPair.MateEnvironment.Components ? examinedMate.ItemB.SuperassemblyUID : -1);

            this.mateUID = mateUID;
            this.executeCommand = executeCommand;
            this.undoCommand = undoCommand;
        }


        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintType,
                mateUID, (int)undoCommand, "", After.AsString(), Before.AsString()));
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterRollback();
        }


        public override void Execute()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintType,
                mateUID, (int)executeCommand, "", Before.AsString(), After.AsString()));
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterExecute();
        }
    }
}
