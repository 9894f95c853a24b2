/*
 * Undo entry for changing a mate's constraint settings. The execute and undo settings are carried
 * as strings, together with before and after placement snapshots. Execute and Rollback send
 * Command_Mating_ApplyConstraintSettings with the matching string and the snapshots in opposite
 * order. The appending group given at construction lets a run of keyboard edits to the same mate
 * merge into one entry.
 */
using System;
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Parts.Matings;

namespace CSharpPlugin.Operations
{
    public class OperationTuneMateApplySettings : Operation
    {
        private int mateUID;
        private String executeCommand, undoCommand;

        public PlacementsHybridCollection Before { get; private set; }
        public PlacementsHybridCollection After { get; private set; }


        public OperationTuneMateApplySettings(OperationsStack parentStack, CameraState cameraStateBefore,
            int mateUID, String executeCommand, String undoCommand, PlacementsHybridCollection placementsBefore,
            AppendingGroup appendingGroup) : base(parentStack, cameraStateBefore)
        {
            MatingPair examinedMate = ParentStack.DocumentViewInstance.Document.FindMate(mateUID);
            Before = placementsBefore;
            After = new PlacementsHybridCollection(ParentStack.DocumentViewInstance, examinedMate.Environment == MatingPair.MateEnvironment.Components ? examinedMate.ItemB.SuperassemblyUID : -1);

            this.mateUID = mateUID;
            this.executeCommand = executeCommand;
            this.undoCommand = undoCommand;
            Group = appendingGroup;
        }


        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintSettings,
                mateUID, 0, undoCommand, After.AsString(), Before.AsString()));
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterRollback();
        }


        public override void Execute()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintSettings,
                mateUID, 0, executeCommand, Before.AsString(), After.AsString()));
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterExecute();
        }


        /// <summary>
        /// Merges only with another settings operation on the same mate, then defers to the group
        /// check in the base class.
        /// </summary>
        public override bool CanAppend(Operation operation)
        {
            OperationTuneMateApplySettings opTuneMate = operation as OperationTuneMateApplySettings;
            if (opTuneMate == null)
            {
                return false;
            }

            if (mateUID != opTuneMate.mateUID)
            {
                return false;
            }

            return base.CanAppend(operation);
        }


        /// <summary>
        /// Relies on CanAppend having accepted the operation. Takes the newer operation's execute
        /// string and After, but keeps this one's undo string and Before. For example, three
        /// keyboard X-offset steps merge so that redo applies the third step's settings and undo
        /// returns to the placements before the first.
        /// </summary>
        public override void Append(Operation operation)
        {
            OperationTuneMateApplySettings opTuneMate = operation as OperationTuneMateApplySettings;
            executeCommand = opTuneMate.executeCommand;
            After = opTuneMate.After;
        }
    }
}
