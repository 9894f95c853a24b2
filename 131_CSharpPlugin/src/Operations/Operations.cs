/*
 * Implements undo and redo for the assembly view as Operation subclasses held on two stacks in
 * OperationsStack. Each operation keeps the state it needs and replays it through
 * DocumentViewInstance commands or tree-view changes: Execute reapplies the change and Rollback
 * reverses it. Push finalizes an operation, drops it when it reports no change, merges it into the
 * top entry when that entry accepts it, and clears the redo stack. Undo and Redo suppress pushing
 * while they replay. PlacementsCollection snapshots transforms by UID and serializes them for
 * those commands.
 */
using SharpDX;
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpPlugin.Utils;


namespace CSharpPlugin.Operations
{
    /// <summary>
    /// Execute sets IsLocked on the tree node found by AssemblyUID and Rollback clears it. Rollback
    /// therefore always leaves the node unlocked, whatever its state was before.
    /// </summary>
    public class OperationLockAssembly : Operation
    {
        public int AssemblyUID { get; private set; }
        public OperationLockAssembly(OperationsStack parentStack, Parts.Camera.CameraState cameraStateBefore, int assemblyUID)
            : base(parentStack, cameraStateBefore)
        {
            this.AssemblyUID = assemblyUID;
        }
        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(AssemblyUID).IsLocked = false;
            AfterRollback();
        }
        public override void Execute()
        {
            ParentStack.DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(AssemblyUID).IsLocked = true;
            AfterExecute();
        }
    }

    public class OperationRemoveMate : Operation
    {
        public Parts.Matings.MatingPair DeletedMate { get; private set; }
        public PlacementsHybridCollection Before { get; private set; }
        public PlacementsHybridCollection After { get; private set; }

        public OperationRemoveMate(OperationsStack parentStack, Parts.Camera.CameraState cameraStateBefore, Parts.Matings.MatingPair deletedMate, PlacementsHybridCollection placementsBefore)
            : base(parentStack, cameraStateBefore)
        {
            Before = placementsBefore;
            // Keeps a new MatingPair built from the argument, not the caller's reference, so
            // Rollback restores the pair as it was at this point.
            DeletedMate = new Parts.Matings.MatingPair(deletedMate);
            After = null;
            // After is read from the view as it stands when the operation is constructed. Without
            // a Before snapshot, no placements are tracked at all. For a component mate, the
            // snapshot is scoped to ItemB's superassembly; otherwise -1 is passed.
            if (Before != null)
            {
                After = new PlacementsHybridCollection(ParentStack.DocumentViewInstance, DeletedMate.Environment == Parts.Matings.MatingPair.MateEnvironment.Components ? DeletedMate.ItemB.SuperassemblyUID : -1);
            }
        }

        public override void Rollback()
        {
            // Rollback re-adds the mate to the data model first, then sends the command, then
            // updates the tree view.
            bool unused;
            (ParentStack.DocumentViewInstance.Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().AddMateOrReplace(DeletedMate, out unused);

            Parts.Matings.MatesCollection mates = new Parts.Matings.MatesCollection();
            mates.MatingPairs.Add(DeletedMate);

            if (Before == null)
            {
                // With no snapshot, both placement arguments are null, so only the mate itself is
                // restored.
                ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_AddMates, 0, 0, mates.ToStr(), null, null));                
            }
            else
            {
                // The unmated placements (After) go first and the mated ones (Before) second. This
                // is the same order OperationAddMate.Execute uses for its own unmated and mated
                // states.
                ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_AddMates, 0, 0, mates.ToStr(), After.AsString(), Before.AsString()));                
            }

            ParentStack.DocumentViewInstance.ApplyMatingPairToTreeView(DeletedMate, false);
            AfterRollback();
        }

        public override void Execute()
        {
            ParentStack.DocumentViewInstance.RemoveMatingPair(DeletedMate);

            // After is null only when Before was null. In that case placements stay as
            // RemoveMatingPair left them.
            if (After != null)
            {
                ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_ApplyHybridTransform, 0, 0, After.AsString(), null, null));
            }

            AfterExecute();
        }
    }

    public class OperationAddMate : Operation
    {
        public PlacementsHybridCollection Before { get; private set; }
        public PlacementsHybridCollection After { get; private set; }
        public Parts.Matings.MatingPair NewMate { get; private set; }

        /// <summary>
        /// Before is not null-checked here, but Rollback and Execute both call Before.AsString(),
        /// so it must be supplied.
        /// </summary>
        public OperationAddMate(OperationsStack parentStack, Parts.Camera.CameraState cameraStateBefore, Parts.Matings.MatingPair mate, PlacementsHybridCollection placementsBeforeMate)
           : base(parentStack, cameraStateBefore)
        {
            NewMate = new Parts.Matings.MatingPair(mate);
            Before = placementsBeforeMate;
            // After snapshots the placements at construction time. It holds the mated state only
            // if the mate was already applied when the operation was built.
            After = new PlacementsHybridCollection(ParentStack.DocumentViewInstance, mate.Environment == Parts.Matings.MatingPair.MateEnvironment.Components ? mate.ItemB.SuperassemblyUID : -1);
        }
        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.RemoveMatingPair(NewMate);
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_ApplyHybridTransform, 0, 0, Before.AsString(), null, null));
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);
            AfterRollback();
        }
        public override void Execute()
        {
            bool unused;
            (ParentStack.DocumentViewInstance.Document.GetState_DataModel() as MBA2DocumentDataModel).GetMates().AddMateOrReplace(NewMate, out unused);

            Parts.Matings.MatesCollection mates = new Parts.Matings.MatesCollection();
            mates.MatingPairs.Add(NewMate);

            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_AddMates, 0, 0, mates.ToStr(), Before.AsString(), After.AsString()));
            ParentStack.DocumentViewInstance.ApplyMatingPairToTreeView(NewMate, false);
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);
            AfterExecute();
        }
    }

    public class OperationMoveAssembly : Operation
    {
        public PlacementsCollection Before { get; private set; }
        public PlacementsCollection After { get; private set; }
    
        /// <summary>
        /// Before is read here and After only in Finalize. The move therefore has to happen between
        /// constructing the operation and pushing it, and Execute before Finalize would dereference
        /// a null After.
        /// </summary>
        public OperationMoveAssembly(OperationsStack parentStack, Parts.Camera.CameraState cameraStateBefore)
            : base(parentStack, cameraStateBefore)
        {
            Before = parentStack.DocumentViewInstance.Document.GetPartsPlacements();
            After = null;
        }
        public override void Rollback()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_ApplyTransform, 0, 0, Before.AsString(), null, null));            
            AfterRollback();
        }
        public override void Execute()
        {
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_ApplyTransform, 0, 0, After.AsString(), null, null));
            AfterExecute();
        }
        /// <summary>
        /// The base method's flag is discarded; only the placement comparison decides. Equal
        /// snapshots give hasChanges false, and Push then discards the operation.
        /// </summary>
        public override void Finalize(out bool hasChanges)
        {
            bool unused;
            base.Finalize(out unused);
            After = ParentStack.DocumentViewInstance.Document.GetPartsPlacements();
            hasChanges = !Before.IsEquals(After);
        }
    }

    public class OperationsStack
    {
        public DocumentViewInstance DocumentViewInstance { get; private set; }

        /// <summary>
        /// Only ever 0 or 1: Start throws unless the counter is 0 and Stop throws unless it is 1,
        /// so suppression cannot nest.
        /// </summary>
        private int pushingSuppressingCounter;
        public bool PushingSuppressed => pushingSuppressingCounter > 0;
        /// <summary>
        /// The top of undoStack is the latest recorded operation. redoStack holds undone operations
        /// until the next recorded Push clears it.
        /// </summary>
        private Stack<Operation> undoStack = new Stack<Operation>();
        private Stack<Operation> redoStack = new Stack<Operation>();

        /// <summary>
        /// Undo, Redo and Push lock this object, so a replay or push on one thread completes before
        /// another starts. Monitor locks are reentrant, so a Push reached on the same thread during
        /// a replay enters the lock and then returns because pushing is suppressed.
        /// </summary>
        private OrderLocker orderLocker = new OrderLocker();
        private class OrderLocker
        {
            public bool Flag { get; set; }
        }

        public OperationsStack(DocumentViewInstance documentViewInstance)
        {
            DocumentViewInstance = documentViewInstance;
            pushingSuppressingCounter = 0;
        }
        public void Reset()
        {
            undoStack.Clear();
            redoStack.Clear();
            OnCanUndoOrRedoChanged();
        }
        /// <summary>
        /// Throws when suppression is already active. Every call has to be matched by
        /// StopPushingSuppressing.
        /// </summary>
        public void StartPushingSuppressing()
        {
            if (pushingSuppressingCounter != 0)
            {
                throw new Exception("Error at StartPushingSuppressing()");
            }
            pushingSuppressingCounter++;
        }
        public void StopPushingSuppressing()
        {
            if (1 != pushingSuppressingCounter)
            {
                throw new Exception("Error at StopPushingSuppressing()");
            }
            pushingSuppressingCounter--;
        }
        public void StopSuppressingAndReset()
        {
            // If suppression is not active, this throws and Reset does not run.
            StopPushingSuppressing();
            Reset();
        }
        public void Undo()
        {
            lock (orderLocker)
            {
                if (!CanUndo)
                {
                    return;
                }
                DocumentViewInstance.BeforeUpdo();
                // Suppression starts before Rollback, so any Push reached while replaying returns
                // without recording. If Rollback throws, the counter stays at 1: later Push calls
                // are ignored, and the next Undo or Redo throws from StartPushingSuppressing.
                StartPushingSuppressing();
                DocumentViewInstance.ProcessCommand(Command.CommandType.Command_RemoveMeasuredDistances);
                Operation topOperation = undoStack.Pop();
                topOperation.Rollback();
                // The same object moves to the redo stack, so Redo later calls Execute on it.
                redoStack.Push(topOperation);
                StopPushingSuppressing();
                OnCanUndoOrRedoChanged();
            }
        }
        public void Redo()
        {
            lock (orderLocker)
            {
                if (!CanRedo)
                {
                    return;
                }
                DocumentViewInstance.BeforeRedo();                
                StartPushingSuppressing();
                DocumentViewInstance.ProcessCommand(Command.CommandType.Command_RemoveMeasuredDistances);
                Operation topOperation = redoStack.Pop();
                topOperation.Execute();
                undoStack.Push(topOperation);
                StopPushingSuppressing();
                OnCanUndoOrRedoChanged();
            }
        }
        public bool CanUndo => PossibleUndoCount > 0;
        public bool CanRedo => PossibleRedoCount > 0;
        void OnCanUndoOrRedoChanged()
        {
            // Raised after Reset, Undo, Redo and each recorded Push. It is not raised when a Push
            // is suppressed or discarded.
            if (null != CanUndoOrRedoChanged)
            {
                CanUndoOrRedoChanged(this, EventArgs.Empty);
            }
        }
        public event EventHandler CanUndoOrRedoChanged;

        public int PossibleUndoCount => undoStack.Count;
        public int PossibleRedoCount => redoStack.Count;

        public void Push(Operation operation)
        {
            lock (orderLocker)
            {
                if (PushingSuppressed)
                {
                    return;
                }
                bool unused;
                operation.Finalize(out unused);//придание операции законченного состояния
                // Despite its name, the flag holds the operation's hasChanges result. When it is
                // false, the operation is dropped and neither stack changes.
                if (!unused)
                {
                    return;
                }
                // Stack<T>.First() enumerates from the top, so this is the most recent operation,
                // the same one Peek would return. When that operation accepts the new one, the two
                // become a single undo step.
                if (undoStack.Count > 0 && undoStack.First().CanAppend(operation))
                {
                    undoStack.First().Append(operation);
                }
                else
                {
                    undoStack.Push(operation);
                }
                // Any recorded operation, merged or pushed, wipes the redo history.
                redoStack.Clear();
                OnCanUndoOrRedoChanged();
            }
        }
    }

    public class PlacementsCollection
    {
        public enum TransformsOwners
        {
            Parts = 0,
            Components = 1
        }

        /// <summary>
        /// Keyed by part or component UID. When Owners is Components, PartUIDForComponentsOwning
        /// holds the owning part's UID, and it defaults to -1.
        /// </summary>
        public Dictionary<int, Matrix> Placements { get; private set; }
        public TransformsOwners Owners { get; private set; }
        public int PartUIDForComponentsOwning { get; private set; }

        public PlacementsCollection(TransformsOwners transformsOwners, int partUIDForComponentsOwning = -1)
        {
            Placements = new Dictionary<int, Matrix>();
            PartUIDForComponentsOwning = partUIDForComponentsOwning;
            Owners = transformsOwners;
        }

        /// <summary>
        /// Ignores key order and compares matrices exactly, with no tolerance. For example, {1:A,
        /// 2:B} equals {2:B, 1:A} but not {1:A, 2:C} when C differs from B in any single element.
        /// </summary>
        public bool IsEquals(PlacementsCollection equalsTo)
        {
            if (Placements.Count != equalsTo.Placements.Count)
            {
                return false;
            }
            foreach (int key in Placements.Keys)
            {
                if (!equalsTo.Placements.ContainsKey(key))
                {
                    return false;
                }
                if (!Placements[key].Equals(equalsTo.Placements[key]))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Keeps this collection's entries whose matrix differs from the other's. A key missing
        /// from diffsWith throws KeyNotFoundException, and keys found only in diffsWith are
        /// ignored.
        /// </summary>
        public PlacementsCollection ExtractDiffs(PlacementsCollection diffsWith)
        {
            PlacementsCollection outData = new PlacementsCollection(Owners, PartUIDForComponentsOwning);
            foreach (int key in Placements.Keys)
            {
                if (!Placements[key].Equals(diffsWith.Placements[key]))
                {
                    outData.Placements.Add(key, Placements[key]);
                }
            }
            return outData;
        }
        public string AsString()
        {
            // For example, Parts owners with key 7 give "?Part| 7|" followed by the matrix text.
            // Components owned by part 3 give "?Comp|3| 7|" followed by the matrix text. An empty
            // collection yields "".
            string compFlag = Owners == TransformsOwners.Parts ? "Part" : "Comp|" + PartUIDForComponentsOwning.ToString();
            string s = "";
            foreach (int key in Placements.Keys)
            {
                SharpDX.Matrix matrix = Placements[key];
                s += "?" + compFlag + "| " + key.ToString() + "|";
                s += matrix.AsString();
            }
            return s;
        }
    }
}
