/*
 * Undo entry for deleting parts, built from the parts, mates and tree nodes that a delete
 * reported. Rollback reattaches the tree nodes and reapplies each part's design data. It then
 * rolls back one wrapped OperationRemoveMate per deleted mate, so mates are restored last. Execute
 * deletes each stored part again by its key. Both paths reset the mating restorer before the base
 * handling.
 */
using System;
using System.Collections.Generic;
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.PCBLoad;

namespace CSharpPlugin.Operations
{
    public class OperationRemovePart : Operation
    {
        public List<KeyValuePair<string, PartDesignData>> DeletedParts { get; private set; }
        public List<OperationRemoveMate> DeletedMatesOperations { get; private set; }
        public List<Tuple<DocumentTreeNode, DocumentTreeNode>> DeletedNodes { get; private set; }


        public OperationRemovePart(OperationsStack parentStack, CameraState cameraStateBefore,
            List<KeyValuePair<string, PartDesignData>> deletedParts, List<MatingPair> deletedMates,
            List<Tuple<DocumentTreeNode, DocumentTreeNode>> deletedNodes) : base(parentStack, cameraStateBefore)
        {
            DeletedParts = deletedParts;
            foreach (var part in DeletedParts)
            {
                // Restoring reapplies this stored data, so the parts come back unselected.
                part.Value.IsSelected = false;
            }

            DeletedMatesOperations = new List<OperationRemoveMate>();
            foreach (MatingPair matingPair in deletedMates)
            {
                // Each mate gets its own OperationRemoveMate with a null camera state, since the
                // outer operation handles the camera.
                OperationRemoveMate operationRemoveMate = new OperationRemoveMate(ParentStack, null, matingPair, null);
                DeletedMatesOperations.Add(operationRemoveMate);
            }

            DeletedNodes = deletedNodes;
        }


        public override void Rollback()
        {
            if (DeletedNodes.Count > 0)
            {
                // Each pair is (node, parent). The node is added back under its old parent before
                // missing MBA tree nodes are added.
                foreach (var pair in DeletedNodes)
                {
                    var item = pair.Item1;
                    var parent = pair.Item2;
                    parent.AddChild(item);
                }
                ParentStack.DocumentViewInstance.AddMissingMBATreeViewNodes();
            }

            foreach (var part in DeletedParts)
            {
                ParentStack.DocumentViewInstance.ApplyPartDesignData(part.Key, part.Value, false, false, /*resetMatingRestorer:*/false);
            }

            foreach (var matingPair in DeletedMatesOperations)
            {
                matingPair.Rollback();
            }
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterRollback();
        }


        public override void Execute()
        {
            List<KeyValuePair<string, PartDesignData>> deletedParts = new List<KeyValuePair<string, PartDesignData>>();
            List<MatingPair> deletedMates = new List<MatingPair>();
            List<Tuple<DocumentTreeNode, DocumentTreeNode>> deletedNodes = new List<Tuple<DocumentTreeNode, DocumentTreeNode>>();

            // Parts are deleted by key. The lists DeleteModule fills are not kept, because
            // DeletedParts and DeletedMatesOperations from construction are reused by the next
            // rollback.
            foreach (var part in DeletedParts)
            {
                ParentStack.DocumentViewInstance.DeleteModule(part.Key, ref deletedParts, ref deletedMates, ref deletedNodes);
            }
            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterExecute();
        }
    }
}
