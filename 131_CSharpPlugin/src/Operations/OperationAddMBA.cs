/*
 * Undo entry for loading an MBA file into the document. Rollback removes the mates and then the
 * modules whose ids were recorded for the load. Execute loads the same file again, passing the
 * stored NewGUID. Both paths reset the mating restorer before the base class applies the camera
 * and marks the document modified.
 */
using System.Collections.Generic;
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.PCBLoad;

namespace CSharpPlugin.Operations
{
    public class OperationAddMBA : Operation
    {
        public string FileName { get; private set; }
        //Новый идентификатор загружаемого MBA-файла
        public string NewGUID { get; private set; }
        public List<string> LoadedPartsDMUniqueIDs { get; private set; }
        public List<int> LoadedMatesIDs { get; private set; }

        public OperationAddMBA(OperationsStack parentStack, CameraState cameraStateBefore, string fileName, 
            string newGUID, List<string> loadedPartsDMUniqueIDs, List<int> loadedMatesIDs) : base(parentStack, cameraStateBefore)
        {
            FileName = fileName;
            NewGUID = newGUID;
            LoadedPartsDMUniqueIDs = loadedPartsDMUniqueIDs;
            LoadedMatesIDs = loadedMatesIDs;
    }


        /// <summary>
        /// Mates are removed before modules. Each DeleteModule call gets fresh lists, and the items
        /// it reports in them are discarded.
        /// </summary>
        public override void Rollback()
        {
            //Удаляем все линии связки из загруженной MBA
            foreach (int matingPairUid in LoadedMatesIDs)
            {
                MatingPair matingPair = ParentStack.DocumentViewInstance.Document.FindMate(matingPairUid);
                ParentStack.DocumentViewInstance.RemoveMatingPair(matingPair);
            }

            //Удаляем все детали из загруженной MBA
            foreach (string dataModelUniqueId in LoadedPartsDMUniqueIDs)
            {
                List<KeyValuePair<string, PartDesignData>> deletedParts  = new List<KeyValuePair<string, PartDesignData>>();
                List<MatingPair> deletedMates = new List<MatingPair>();
                List<System.Tuple<DocumentTreeNode, DocumentTreeNode>> deletedNodes = new List<System.Tuple<DocumentTreeNode, DocumentTreeNode>>();

                ParentStack.DocumentViewInstance.DeleteModule(dataModelUniqueId, ref deletedParts, ref deletedMates, ref deletedNodes);
            }

            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterRollback();
        }


        public override void Execute()
        {
            // The duplicate part ids and ignored mate ids reported by the load are not kept.
            List<string> duplicatePartsDMIds;
            List<int> ignoredMatesIDs;
            ParentStack.DocumentViewInstance.LoadDocumentFromFile(FileName, out duplicatePartsDMIds, out ignoredMatesIDs, 
                /*isExecutedFromToolbarButton:*/true, /*textEditorFileOpen:*/false, NewGUID, /*crossProbe:*/"", /*pathFolder:*/"");

            //Для Document гарантированно выставится, что он не актуальный
            ParentStack.DocumentViewInstance.Document.SetModified(true);

            ParentStack.DocumentViewInstance.ProcessCommand(Command.CommandType.Command_ResetMatingRestorer);

            AfterExecute();
        }
    }
}
