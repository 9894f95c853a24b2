/*
 * Takes the user from a Concept object to the matching element in an EDP project. Each entry point
 * first resolves the source project or document from the Concept document's file name. It then
 * finds the target document, through GetDocument for a chosen CrossProbeDirection or through the
 * schematic search in CrossProbeToSch. The document is compiled, opened through OpenDocument, and
 * the matched EDP component is asked to cross-probe. Component IDs are compared after TrimUniqueId
 * keeps only the part after the last backslash. The MultiBoardAssembly path instead drives that
 * document's selection controller and zooms to the selection.
 */
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Implementation.Hosting;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using RT_ClientServerInterface;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;
using RT_MBA;
using RT_MBA.Controller;
using RT_MBA.DataModel;
using Melnotro.Designer.SystemDesign.Eco.Implementation;


namespace Melnotro.Designer.SystemDesign.External.Edp
{
    /// <summary>Helper class that allows to perform CrossProbe operations between EDP process elements and Concept.</summary>
    internal static class CrossProbeHelper
    {
        /// <summary>
        /// Combines the document's DM_FullPath with basePath through PathHelper.GetAbsolutePath and
        /// passes the result to the workspace's DM_OpenProject.
        /// </summary>
        private static void OpenDocument(IDocument document, string basePath)
        {
            var documentPath = PathHelper.GetAbsolutePath(basePath, document.DM_FullPath());
            EdpHelper.Workspace.DM_OpenProject(documentPath, true);
        }

        /// <summary>Performs the CrossProbe from Concept to EDP</summary>
        /// <param name="serverDocument">The server document.</param>
        /// <param name="source">The source.</param>
        /// <param name="component">The component to perform cross-probe on.</param>
        /// <param name="direction">The direction.</param>
        internal static void CrossprobeToSourceComponent(
            IServerDocument serverDocument, ExternalDataSource source, Component component, CrossProbeDirection direction)
        {
            // The Concept document's own file name is the base path for resolving the source
            // project, the board file and every document opened below.
            var documentPath = serverDocument.GetFileName();
            var sourceProject = EdpHelper.GetSourceProject(source, documentPath);

            // Schematic probing searches by parent document, ID and designator, so it takes its
            // own route; every other direction uses the single document that GetDocument picks.
            if (direction == CrossProbeDirection.SCH)
            {
                CrossProbeToSch(component, sourceProject, documentPath);
            }
            else
            {
                var document = GetDocument(sourceProject, documentPath, source.BoardFileName, direction);
                // No board, MultiBoardAssembly or SdDoc document matched, or the direction is not
                // handled, so nothing is opened.
                if (document == null)
                {
                    return;
                }
                document.DM_Compile();
                // Both sides are trimmed to the segment after the last backslash, so a
                // hierarchical ID such as A\B matches a plain B.
                var uniqueId = TrimUniqueId(component.GetSourceId());
                foreach (var edpComponent in document.Components())
                {
                    // A component must match on both the trimmed ID and the designator. The loop
                    // does not stop at the first hit, so every matching component is opened and
                    // probed in turn.
                    if (TrimUniqueId(edpComponent.DM_UniqueId()) == uniqueId
                        && edpComponent.GetDesignator() == component.Designator)
                    {
                        OpenDocument(document, documentPath);
                        edpComponent.DM_DoCrossProbe();
                    }
                }
            }
        }

        /// <summary>
        /// Tries three strategies in order and returns after the first component it probes. It
        /// searches the parent harness document found by GetParentSourceId, then every logical
        /// document by trimmed ID when there is no parent, and otherwise every logical document by
        /// designator.
        /// </summary>
        private static void CrossProbeToSch(Component component, IProject sourceProject, string documentFileName)
        {
            var sourceId = component.GetSourceId();
            // A null parent ID becomes an empty string before the project lookup.
            var sourceParentId = component.GetParentSourceId() ?? string.Empty;
            var parentHarnessDocument = sourceProject.DM_GetDocumentByDocumentId(sourceParentId);

            // Try to find document containing component instance by component ID and document Unique Id (for the hierarchical components).
            if (parentHarnessDocument != null && string.IsNullOrEmpty(sourceId))
            {
                // With a parent document but no source ID there is nothing to match, so only the
                // parent document is opened.
                OpenDocument(parentHarnessDocument, documentFileName);
                return;
            }

            // If no component in the parent matches, control goes on past the ID search below,
            // because that branch runs only when there is no parent.
            if (parentHarnessDocument != null && !string.IsNullOrEmpty(sourceId))
            {
                parentHarnessDocument.DM_Compile();
                foreach (var edpComponent in parentHarnessDocument.Components())
                {
                    if (TrimUniqueId(edpComponent.DM_UniqueId()) == TrimUniqueId(sourceId))
                    {
                        OpenDocument(parentHarnessDocument, documentFileName);
                        edpComponent.DM_DoCrossProbe();
                        return;
                    }
                }
            }

            // If there's no parent, find in all project documents by component ID
            var sourceDocuments = GetProjectDocuments(sourceProject);
            // The else branch is reached in two cases: no parent and an empty source ID, or a
            // parent whose components did not match the ID. If the ID search here finds nothing,
            // the method ends without probing and does not fall back to designators.
            if (parentHarnessDocument == null && !string.IsNullOrEmpty(sourceId))
            {
                foreach (var sourceDocument in sourceDocuments)
                {
                    sourceDocument.DM_Compile();
                    foreach (var edpComponent in sourceDocument.Components())
                    {
                        if (TrimUniqueId(edpComponent.DM_UniqueId()) == TrimUniqueId(sourceId))
                        {
                            OpenDocument(sourceDocument, documentFileName);
                            edpComponent.DM_DoCrossProbe();
                            return;
                        }
                    }
                }
            }
            // Otherwise find in all project documents by component designator
            else
            {
                // Documents are compiled one by one and the first component whose physical
                // designator equals the Concept designator wins, so equal designators in later
                // documents are never reached.
                foreach (var sourceDocument in sourceDocuments)
                {
                    sourceDocument.DM_Compile();
                    foreach (var edpComponent in sourceDocument.Components())
                    {
                        if (edpComponent.GetDesignator() == component.Designator)
                        {
                            OpenDocument(sourceDocument, documentFileName);
                            edpComponent.DM_DoCrossProbe();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the text after the last backslash, for example A\B\C gives C. An ID with no
        /// backslash, or one ending in a backslash such as A\, comes back unchanged. The ID must be
        /// non-null because LastIndexOf is called on it directly.
        /// </summary>
        private static string TrimUniqueId(string identity)
        {
            var separatorIndex = identity.LastIndexOf(@"\", StringComparison.Ordinal);

            if (separatorIndex != -1 && separatorIndex != identity.Length - 1)
            {
                return identity.Substring(separatorIndex + 1);
            }
            return identity;
        }

        /// <summary>
        /// Copies the logical documents into a list by index, so CrossProbeToSch builds it once
        /// before choosing a search branch.
        /// </summary>
        private static List<IDocument> GetProjectDocuments(IProject source)
        {
            var documents = new List<IDocument>();
            var documentCount = source.DM_LogicalDocumentCount();
            for (var i = 0; i < documentCount; i++)
            {
                documents.Add(source.DM_LogicalDocuments(i));
            }
            return documents;
        }

        /// <summary>Performs the CrossProbe from Concept to EDP source document.</summary>
        /// <param name="serverDocument">The server document.</param>
        /// <param name="source">The source.</param>
        /// <param name="direction">The direction.</param>
        internal static void CrossprobeToSourceDocument(
            IServerDocument serverDocument, ExternalDataSource source, CrossProbeDirection direction)
        {
            // Unlike the component probe, the SCH direction here goes through GetDocument and
            // opens the project's top-level schematic.
            var documentPath = serverDocument.GetFileName();
            var document = GetDocument(
                EdpHelper.GetSourceProject(source, documentPath), documentPath, source.BoardFileName, direction);
            if (document != null)
            {
                OpenDocument(document, documentPath);
            }
        }

        /// <summary>
        /// SCH takes the project's top-level document. PCB and MBA resolve BoardFileName against
        /// documentPath and take the first board or MultiBoardAssembly document whose full path
        /// matches it by SameText. MBS takes the first SdDoc document, and any other direction
        /// gives null.
        /// </summary>
        private static IDocument GetDocument(
            IProject sourceProject, string documentPath, string boardFileName, CrossProbeDirection direction)
        {
            switch (direction)
            {
                case CrossProbeDirection.SCH:
                    // The null-conditional returns null when the project has no top-level document
                    // structure.
                    return sourceProject.DM_GetTopLevelDocumentStructure()?.DM_GetDocument();
                case CrossProbeDirection.PCB:
                    var boardPath = PathHelper.GetAbsolutePath(documentPath, boardFileName);
                    return sourceProject.GetBoards()?.FirstOrDefault(b => boardPath.SameText(b.DM_FullPath()));
                case CrossProbeDirection.MBA:
                    var mbaPath0 = PathHelper.GetAbsolutePath(documentPath, boardFileName);
                    return sourceProject.LogicalDocuments("MultiBoardAssembly")
                        .FirstOrDefault((mbaDoc) => mbaPath0.SameText(mbaDoc.DM_FullPath()));
                case CrossProbeDirection.MBS:
                    return sourceProject.LogicalDocuments("SdDoc").FirstOrDefault();
                default:
                    return null;
            }
        }

        /// <summary> 
        /// Performs the CrossProbe from Concept to components and 
        /// boards in inherited MultiBoardAssembly documents 
        /// </summary>
        /// <param name="serverDocument">Source MultiBoardAssembly document.</param>
        /// <param name="logicalObject">The source Module in MultiBoardAssembly documents</param>
        public static void CrossprobeToInheritDocumentComponent(IServerDocument serverDocument, BaseLogicalObject logicalObject)
        {
            // The project is found from the open EDP document with this file name, and only its
            // first MultiBoardAssembly document is used.
            var edpProject = EdpHelper.GetProjectByDocumentFileName(serverDocument.GetFileName());
            var inheritDocument = edpProject.LogicalDocuments("MultiBoardAssembly").ToArray().FirstOrDefault();

            if (inheritDocument != null)
            {
                OpenDocument(inheritDocument, serverDocument.GetFileName());
                // The server document is looked up by path after opening. If it is not an
                // IMBA_ServerDocument, the method stops with the document open but nothing
                // selected.
                var server = DXP.GlobalVars.Client.GetDocumentByPath(inheritDocument.DM_FullPath()) as IMBA_ServerDocument;
                if (server == null) return;
                var stateDataModel = server.GetState_DataModel();
                var stateController = server.GetState_Controller();
                var selectionController = stateController.GetSelectionController();
                // Selection keys join the document unique ID and an ID, for example document U and
                // module 7 give U\7. For a module entry, the owning module's ID is used.
                var moduleId = logicalObject is Module
                    ? $@"{logicalObject.Document.UniqueId}\{logicalObject.Id}"
                    : $@"{logicalObject.Document.UniqueId}\{logicalObject.Owner.Id}";
                // Selection is cleared first, so only the probed objects end up selected and the
                // zoom below fits them alone.
                selectionController.ClearSelection();

                var isZoom = false;
                if (logicalObject is Module)
                {
                    isZoom = CrossprobeToInheritBoard(stateDataModel, moduleId, selectionController);
                }

                if (logicalObject is ModuleEntry)
                {
                    isZoom = CrossprobeToInheritComponents(logicalObject, stateDataModel, moduleId, selectionController);
                }

                // The zoom runs only when a selection call succeeded and is sent to the document's
                // first view. Objects that are neither Module nor ModuleEntry select nothing and
                // skip it.
                if (isZoom)
                {
                    DXP.Utils.MessageRouterSendCommandToModule(
                        "MultiBoardAssembly:ZoomToFit", "Scope=Selection",
                        server.GetView(0));
                }
            }
        }

        /// <summary>
        /// Collects the source IDs of the module entry's parts. It then walks every component of
        /// every super assembly and selects those whose schematic ID is in that list. Returns true
        /// if any selection call succeeds.
        /// </summary>
        private static bool CrossprobeToInheritComponents(BaseLogicalObject logicalObject, IMBA_DocumentDataModel stateDataModel,
            string moduleId, IMBA_SelectionController controller)
        {
            var isSelected = false;
            var sourceIds = new List<string>();
            foreach (var component in EntryHelper.GetParts((ModuleEntry)logicalObject))
            {
                sourceIds.Add(component.GetSourceId());
            }

            var superAssemblies = stateDataModel.GetSuperAssemblies();
            for (int i = 0; i < superAssemblies.GetCount(); i++)
            {
                var components = (superAssemblies.GetItems(i) as IMBA_PartDataModel).GetComponents();
                for (var j = 0; j < components.GetCount(); j++)
                {
                    var sourceId = (components.GetItems(j) as IMBA_ComponentDataModel).GetPCBParams().GetSchematicID();
                    // The null-conditional makes the comparison false when the controller is null,
                    // so no selection is attempted.
                    if (sourceIds.Contains(sourceId) && controller?.SetModuleEntrySelected(moduleId, sourceId, true) == TMBAControllerResult.eResult_Success)
                    {
                        isSelected = true;
                    }
                }
            }

            return isSelected;
        }

        private static bool CrossprobeToInheritBoard(IMBA_DocumentDataModel stateDataModel,
            string moduleId, IMBA_SelectionController controller)
        {
            if (controller == null) return false;
            // True only when the controller reports success for selecting the module key; a null
            // controller gives false above.
            return controller.SetModuleSelected(moduleId, true) == TMBAControllerResult.eResult_Success;
        }
    }
}
