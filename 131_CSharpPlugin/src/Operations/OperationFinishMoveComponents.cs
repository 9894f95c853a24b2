/*
 * Undo entry for leaving component-move mode on one part. Rollback switches back into
 * MoveComponents for EditingPartUID, reapplies the placements recorded before, and restores each
 * mate captured at construction in the data model, the viewer and the tree. Execute switches to
 * MoveAssemblies mode. After is read from the document when the operation is built.
 */
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Parts.Matings;
using System.Collections.Generic;

namespace CSharpPlugin.Operations
{
    public class OperationFinishMoveComponents : Operation
    {
        public int EditingPartUID { get; private set; }
        public PlacementsHybridCollection Before { get; private set; }
        public PlacementsHybridCollection After { get; private set; }

        public bool ChangesWasApplyed { get; private set; }
        public List<MatingPair> ComponentMatesBefore { get; private set; }


        public OperationFinishMoveComponents(OperationsStack parentStack, CameraState cameraStateBefore, 
            int editingPartUID, PlacementsHybridCollection placementsBefore, List<MatingPair> componentMatesBefore, bool changesWasApplyed) : base(parentStack, cameraStateBefore)
        {
            if(changesWasApplyed)
            {
                throw new System.Exception("NOT IMPLEMENTED!");
            }

            EditingPartUID = editingPartUID;
            ChangesWasApplyed = changesWasApplyed;
            ComponentMatesBefore = componentMatesBefore;

            Before = placementsBefore;
            After = new PlacementsHybridCollection(ParentStack.DocumentViewInstance, EditingPartUID);
        }


        public override void Rollback()
        {
            if(ChangesWasApplyed)
            {
                throw new System.Exception("NOT IMPLEMENTED!");
            }

            // Re-enters MoveComponents for the edited part first, then applies Before's placements
            // with Command_ApplyHybridTransform.
            ParentStack.DocumentViewInstance.SwitchMode(OperationMode.MoveComponents, EditingPartUID);
            ParentStack.DocumentViewInstance.ProcessCommand(new Command(
                Command.CommandType.Command_ApplyHybridTransform, EditingPartUID, 0, 
                ((PlacementsHybridCollection)Before).AsString(), null, null));
            // Each mate is put into the data model's mates, sent to the viewer wrapped in a
            // one-item MatesCollection, and then shown in the tree.
            foreach (MatingPair componentMate in ComponentMatesBefore)
            {
                bool success;

                ((MBA2DocumentDataModel)ParentStack.DocumentViewInstance.Document.GetState_DataModel()).GetMates().AddMateOrReplace(componentMate, out success);

                MatesCollection cmdMatesCollection = new MatesCollection();
                cmdMatesCollection.MatingPairs.Add(componentMate);
                ParentStack.DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_AddMates, 0, 0, cmdMatesCollection.ToStr(), null, null));

                //Отображаем линию связи
                ParentStack.DocumentViewInstance.ApplyMatingPairToTreeView(componentMate, false);
            }

            AfterRollback();
        }


        public override void Execute()
        {
            if (ChangesWasApplyed)
            {
                throw new System.Exception("NOT IMPLEMENTED!");
            }

            ParentStack.DocumentViewInstance.SwitchMode(OperationMode.MoveAssemblies);

            AfterExecute();
        }
    }
}
