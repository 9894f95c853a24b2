/*
 * Serves as the host-side document for a multi-board assembly. It loads and saves the file,
 * answers the host's IECO data-model callbacks for adding, removing and changing system-design
 * modules, and exposes the same model through COM controller and SDK interfaces. Most work is
 * forwarded to DocumentViewInstance, which owns the view, the operations stack, the tree panel and
 * the loaders; this class keeps the data model, the document ids and the compile-lock state.
 * Successful changes mark the document modified and request a compile, which is deferred while a
 * compilation lock is held. Batch edits wrap their work in StartPushingSuppressing and
 * StopSuppressingAndReset on the operations stack, and legacy-format files are converted into
 * parts in DM_End, once per document instance.
 */
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Interfaces;
using Melnotro.Forms;
using Melnotro.Host;
using CSharpPlugin.DocumentPanel;
using CSharpPlugin.DocumentPanel.Views;
using CSharpPlugin.DocumentPanel.Wpf;
using CSharpPlugin.Export.FileParsers.IniParser;
using CSharpPlugin.Export.TreeViewPanel;
using CSharpPlugin.Graphics;
using CSharpPlugin.Operations;
using CSharpPlugin.Parts;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.PCBLoad;
using CSharpPlugin.PCBLoad.Legacy;
using CSharpPlugin.PCBLoad.Serialization;
using CSharpPlugin.SDK;
using CSharpPlugin.Symbols;
using CSharpPlugin.Utils;
using CSharpPlugin.ViewerCallback;
using MultiBoardAssembly.Contracts;
using MultiBoardAssembly.DocumentPanel;
using MultiBoardAssembly.DocumentPanel.ViewModels;
using RT_ClientServerInterface;
using RT_MBA;
using RT_MBA.Controller;
using RT_MBA.DataModel;
using RT_MBA.Notifications;
using RT_MBA.Types;
using RT_MBA.ViewConfiguration;
using RT_MBA2.SDK;
using RT_SystemDesign.ECO;
using RT_Workspace;
using SharpDX;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Matrix = SharpDX.Matrix;
using ViewMath = CSharpPlugin.ViewerCallback.ViewMath;
using MessageBox = Melnotro.Controls.Wpf.MessageBox;
using TreeViewPanelItem = CSharpPlugin.Export.TreeViewPanel.TreeViewPanelItem;

namespace CSharpPlugin
{
    /// <summary>
    /// COM-visible document that generates no class interface, so COM clients reach it only through
    /// the interfaces listed here. Several of the interface getters below return this same object.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class Document : DXP.ServerDocument, IMBA_ServerDocument, IServerDocument, IECO, IUndoRedoSupport, IMBA_DocumentController, IMBA_SelectionController, IMBA2_SDK_Document
    {
        /// <summary>
        /// Static counter shared by all Document instances. Each constructor takes its current
        /// value as internalId and then increments it, so the first document gets 0 and the next
        /// gets 1.
        /// </summary>
        private static int lastDocumentId;

        /// <summary>
        /// View-side partner, set once in the constructor. Nearly every operation is forwarded to
        /// it, and it also serves as the notification publisher and owns the operations stack and
        /// the tree panel.
        /// </summary>
        public DocumentViewInstance DocumentViewInstance { get; private set; }

        /// <summary>
        /// Starts as an MBA2DocumentDataModel, and most members cast it back to that type to reach
        /// its part lists and tree. InvalidateDataModel sets it to null.
        /// </summary>
        private IMBA_DocumentDataModel dataModel = new MBA2DocumentDataModel();
        /// <summary>
        /// Numeric id reported by GetState_DocumentID. It is assigned from lastDocumentId in the
        /// constructor and can be replaced through SetState_DocumentID.
        /// </summary>
        private int internalId;
        /// <summary>
        /// GUID string created for each instance, read and overwritten through the
        /// GetState_UniqueID and SetState_UniqueID pair.
        /// </summary>
        private string uniqueId;
        /// <summary>
        /// Set once DM_End has imported a legacy document, so later DM_End calls on the same
        /// instance skip the import.
        /// </summary>
        private bool legacyImportFinished;
        /// <summary>
        /// Nesting depth of BeginCompilationLock calls. While it is above zero, CompileDocument
        /// only records that a compile is pending.
        /// </summary>
        private int compilationLockCount;
        /// <summary>
        /// Records that a compile was requested during a lock, so EndCompilationLock can run it
        /// once the count is back at zero.
        /// </summary>
        private bool compileAfterUnlock;

        /// <summary>
        /// Receives the document file name for each compile request made while no lock is held; it
        /// is constructed with 1000 as its argument.
        /// </summary>
        private QueuedDocumentCompiler queuedDocumentCompiler = new QueuedDocumentCompiler(1000);

        /// <summary>
        /// Passes the view's server module, the document kind and the file name to the base server
        /// document, then assigns the numeric id from the shared counter and a fresh GUID.
        /// </summary>
        public Document(DocumentViewInstance documentViewInstance, string argKind, string argFileName) :
            base(documentViewInstance.ServerModule, argKind, argFileName)
        {
            DocumentViewInstance = documentViewInstance;
            internalId = lastDocumentId++;
            uniqueId = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Linear scan of the top-level part list by InternalUID that returns the first match. It
        /// returns null when no part carries that id, which includes an empty document.
        /// </summary>
        public PartDesignData FindPart(int partInternalUID)
        {
            foreach (var part in (this.dataModel as MBA2DocumentDataModel).GetSuperAssembliesList())
            {
                if ((part as PartDesignData).InternalUID == partInternalUID)
                {
                    return part as PartDesignData;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Delegates to the mates collection of the data model, looked up by a part's internal id.
        /// </summary>
        public MatingPair FindMate(int partInternalUID)
        {
            return (this.dataModel as MBA2DocumentDataModel).GetMates().FindMate(partInternalUID);
        }

        /// <summary>
        /// Resets visibility across the whole data model and marks the document modified so the
        /// change is kept on save.
        /// </summary>
        public void FullResetVisibility()
        {
            (this.dataModel as MBA2DocumentDataModel).FullResetVisibility();
            SetModified(true);
        }

        #region PCB Update

        /// <summary>
        /// Refreshes every top-level part from its PCB source. The suppression is ended in finally,
        /// so it is released even if an update throws. Parts that are not modules are skipped
        /// inside UpdatePartFromPCB, and each successful update requests its own compile.
        /// </summary>
        public void UpdateAllPartsFromPCB()
        {
            DocumentViewInstance.OperationsStack.StartPushingSuppressing();
            try
            {
                foreach (IMBA_PartDataModel partDataModel in (this.dataModel as MBA2DocumentDataModel).GetSuperAssembliesList())
                {
                    UpdatePartFromPCB(partDataModel as PartDesignData);
                }
            }
            finally
            {
                DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
            }
        }

        /// <summary>
        /// Works like UpdateAllPartsFromPCB but only for parts whose IsSelected flag is set. With
        /// nothing selected, only the suppression begin and end calls run.
        /// </summary>
        public void UpdateSelectedPartsFromPCB()
        {
            DocumentViewInstance.OperationsStack.StartPushingSuppressing();
            try
            {
                foreach (IMBA_PartDataModel partDataModel in (this.dataModel as MBA2DocumentDataModel).GetSuperAssembliesList())
                {
                    PartDesignData data = partDataModel as PartDesignData;

                    if (data.IsSelected)
                    {
                        UpdatePartFromPCB(data);
                    }
                }
            }
            finally
            {
                DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
            }
        }

        #endregion

        #region General

        /// <summary>
        /// Either hands the file name to the queued compiler or, while compilationLockCount is
        /// above zero, sets compileAfterUnlock. Repeated requests during a lock therefore collapse
        /// into one compile at unlock.
        /// </summary>
        public void CompileDocument() 
        {
            if (compilationLockCount == 0)
            {
                queuedDocumentCompiler.Execute(GetFileName());
            }
            else
            {
                compileAfterUnlock = true;
            }            
        }

        /// <summary>
        /// Collects the selected top-level parts in list order and returns an empty list, not null,
        /// when none are selected.
        /// </summary>
        public List<PartDesignData> GetSelectedParts()
        {
            List<PartDesignData> partDataModels = new List<PartDesignData>();
            foreach (var part in (this.dataModel as MBA2DocumentDataModel).GetSuperAssembliesList())
            {
                PartDesignData data = part as PartDesignData;

                if (data.IsSelected)
                {
                    partDataModels.Add(data);
                }
            }
            return partDataModels;
        }

        /// <summary>
        /// Only parts of type MBA_PT_MODULE are refreshed; any other type returns false without
        /// touching the document. On success the document is marked modified and a compile is
        /// requested, and the view's result is returned unchanged.
        /// </summary>
        public bool UpdatePartFromPCB(IMBA_PartDataModel partDataModel)
        {
            if (partDataModel.GetPartType() != TMBAPartType.MBA_PT_MODULE)
            {
                return false;
            }

            bool updateSuccess = DocumentViewInstance.UpdatePartDesignDataFromPCB(partDataModel as PartDesignData);

            if (updateSuccess)
            {
                SetModified(true);
                CompileDocument();
            }
            return updateSuccess;
        }
        #endregion

        #region DataModel Interface

        /// <summary>
        /// Adds a PCB board as a part through the view, passing fixed flags false and true. Success
        /// marks the document modified and requests a compile. boardData is whatever the view's
        /// call puts out.
        /// </summary>
        private bool AddPCBModule(IDM_SystemDesignModule dataModelModule, out PartDesignData boardData)
        {
            bool addSuccess = DocumentViewInstance.AddPartDesignDataFromPCB(dataModelModule, false, true, out boardData);

            if (addSuccess)
            {
                SetModified(true);
                CompileDocument();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Loads a nested MBA document from the module's board file, passing the module's unique
        /// id, designator and title along. A non-null part list counts as success, which marks the
        /// document modified and requests a compile. The lists of STEP models and boards that were
        /// not found are not used here.
        /// </summary>
        private bool AddMBAModule(IDM_SystemDesignModule dataModelModule)
        {
            var parts = DocumentViewInstance.LoadDocumentFromFile(dataModelModule.DM_BoardFileName(),
                out List<string> notFoundStepModel, out List<int> notLoadedStepBoards, true, true,
                dataModelModule.DM_UniqueId(), 
                dataModelModule.DM_Designator(), 
                dataModelModule.DM_Title());

            if (parts != null)
            {
                SetModified(true);
                CompileDocument();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Chooses the add path from the host's document kind for the board file: "PCB" goes to
        /// AddPCBModule and "MultiBoardAssembly" goes to AddMBAModule. Any other kind leaves the
        /// result false and adds nothing.
        /// </summary>
        private bool AddDataModelModule(IDM_SystemDesignModule dataModelModule)
        {
            bool addSuccess = false;

            string boardKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(dataModelModule.DM_BoardFileName());

            if (boardKind == "PCB")
            {
                addSuccess = AddPCBModule(dataModelModule, out PartDesignData boardData);
            }
            else if (boardKind == "MultiBoardAssembly")
            {
                addSuccess = AddMBAModule(dataModelModule);
            }

            return addSuccess;
        }

        /// <summary>
        /// IECO callback for adding an object, answered in three modes: DM_ALLOW agrees, DM_TEST
        /// checks whether the object could be added, and DM_COMMIT performs the add. Suppression on
        /// the operations stack starts first, and every return path, including the fallback for
        /// unknown modes, ends it before returning.
        /// </summary>
        public bool DM_AddObject(TECO_Mode argMode, IDMObject argReferenceObject)
        {
            DocumentViewInstance.OperationsStack.StartPushingSuppressing();
            switch (argMode)
            {
                case TECO_Mode.DM_ALLOW:
                    DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                    return true;
                case TECO_Mode.DM_TEST:
                    // A module passes the test only when its board file exists on disk. An MBA
                    // board must also be in the current format, since a legacy nested document is
                    // refused with a warning.
                    if (argReferenceObject is IDM_SystemDesignModule dataModelModule && File.Exists(dataModelModule.DM_BoardFileName()))
                    {
                        var boardKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(dataModelModule.DM_BoardFileName());
                        if (boardKind == "MultiBoardAssembly")
                        {
                            // This only checks the format; the legacy loader's Load is not called
                            // during the test.
                            if(new LegacyMBALoader(dataModelModule.DM_BoardFileName()).IsLegacyDocument())
                            {
                                MessageBox.Show("The document that you're trying to synchronize with contains another MBA project created by the old version of MultiBoard Assembly.\nYou have to load it manually later",
                                "Legacy document import", MessageBoxButton.OK, MessageBoxImage.Warning);
                                DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                                return false;
                            }
                        }
                        // Existing PCB boards and current-format MBA boards are accepted here.
                        DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                        return true;
                    }
                    else if (argReferenceObject is IDM_SystemDesignConnection || argReferenceObject is IDM_SystemDesignPhysicalConnection)
                    {
                        // Connections are parts of DataModel, no check should be performed
                        DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                        return true;
                    }
                    else
                    {
                        // Any other kind of object, including null, fails the test.
                        DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                        return false;
                    }
                case TECO_Mode.DM_COMMIT:
                    // Only modules are committed, and the add is routed by board kind in
                    // AddDataModelModule. Connections and other objects return false here.
                    if (argReferenceObject is IDM_SystemDesignModule module && AddDataModelModule(module))
                    {
                        DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                        return true;
                    }
                    else
                    {
                        DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                        return false;
                    }
            }
            DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
            return false;
        }

        /// <summary>
        /// Adds a STEP file as a part through the view and passes needCacheToOperationsStack on.
        /// Success marks the document modified and requests a compile; failure changes nothing
        /// here.
        /// </summary>
        public bool AddStepModule(string fileName, bool needCacheToOperationsStack, out PartDesignData stepData)
        {
            bool addSuccess = DocumentViewInstance.AddPartDesignDataFromSTEP(fileName, needCacheToOperationsStack, out stepData);

            if (addSuccess)
            {
                SetModified(true);
                CompileDocument();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// IECO callback for removing an object. DM_TEST accepts any system-design object. On
        /// DM_COMMIT only modules are deleted, inside a suppression begin and end pair, and the
        /// lists DeleteModule fills by reference are discarded. Unknown modes return false.
        /// </summary>
        public bool DM_RemoveObject(TECO_Mode argMode, IDMObject argObjectToRemove)
        {
            switch (argMode)
            {
                case TECO_Mode.DM_ALLOW:
                    return true;
                case TECO_Mode.DM_TEST:
                    return argObjectToRemove is IDM_SystemDesignObject;
                case TECO_Mode.DM_COMMIT:
                    if (argObjectToRemove is IDM_SystemDesignModule objectToRemove)
                    {
                        DocumentViewInstance.OperationsStack.StartPushingSuppressing();
                        var notFoundStepModel = new List<KeyValuePair<string, PartDesignData>>();
                        var deletedMatingPairs = new List<MatingPair>();
                        var changedPartUpdatedConnections = new List<Tuple<DocumentTreeNode, DocumentTreeNode>>();

                        DocumentViewInstance.DeleteModule(objectToRemove, ref notFoundStepModel, ref deletedMatingPairs, ref changedPartUpdatedConnections);
                        DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                        return true;
                    }
                    else if (argObjectToRemove is IDM_SystemDesignConnection connectionToRemove)
                    {
                        // Connections are parts of DataModel, no check should be performed
                        return false;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Moving a member between parents is refused in every mode.
        /// </summary>
        public bool DM_AddMemberToObject(TECO_Mode argMode, IDMObject argReferenceMember, IDMObject argReferenceParent, IDMObject argTargetParent)
        {
            return false;
        }

        /// <summary>
        /// Removing a member from a parent is refused in every mode.
        /// </summary>
        public bool DM_RemoveMemberFromObject(TECO_Mode argMode, IDMObject argMemberObject, IDMObject argParentObject)
        {
            return false;
        }

        /// <summary>
        /// Nothing is prepared at the start of an IECO batch; the matching DM_End does the work.
        /// </summary>
        public void DM_Begin()
        {
        }

        /// <summary>
        /// At the end of an IECO batch, converts a legacy-format file into current parts if this
        /// instance has not imported it yet. Nothing happens if the file does not exist or is
        /// already in the current format.
        /// </summary>
        public void DM_End()
        {
            var fileName = GetFileName();
            if (!DXP.Utils.FileExists(fileName))
            {
                return;
            }
            var loader = new LegacyMBALoader(fileName);
            if (loader.IsLegacyDocument() && !legacyImportFinished)
            {
                DocumentViewInstance.OperationsStack.StartPushingSuppressing();
                // Load fills STEPTransforms and PCBTransforms, both keyed by paths relative to
                // this document.
                loader.Load();
                List<string> notSettledSTEPs = new List<string>();
                foreach (var stepTransform in loader.STEPTransforms)
                {
                    string relativePath = stepTransform.Key;
                    var transform = stepTransform.Value;

                    // Each relative key is resolved against this document's folder. Files that are
                    // no longer present are gathered for the warning shown after both loops.
                    string absolutePath = GetAbsolutePath(relativePath);
                    if (!File.Exists(absolutePath))
                    {
                        notSettledSTEPs.Add(absolutePath);
                    }
                    else
                    {
                        // AddStepModule is told not to cache to the operations stack. The stored
                        // placement is applied only when the add succeeded and produced a part id.
                        if (AddStepModule(absolutePath, false, out var module))
                        {
                            SetPartPlacement(module.InternalUID, transform.ToMatrix());
                        }
                    }
                }

                // PCB boards are not added here. A stored transform is applied only to an existing
                // top-level part whose key matches the relative path, and unmatched entries are
                // skipped without notice.
                foreach (var pcbTransform in loader.PCBTransforms)
                {
                    string relativePath = pcbTransform.Key;
                    var transform = pcbTransform.Value;

                    if ((this.dataModel as MBA2DocumentDataModel).TryGetSuperAssembly(relativePath, out var superAssembly))
                    {
                        SetPartPlacement((superAssembly as PartDesignData).InternalUID, transform.ToMatrix());
                    }
                }

                // The camera is reset once, after every placement command has been issued.
                DocumentViewInstance.ProcessCommand(Command.CommandType.Command_CameraReset);
                // Only missing STEP files are reported, one absolute path per line.
                if (notSettledSTEPs.Count > 0)
                {
                    StringBuilder message = new StringBuilder("The following STEPs were not found at their previous locations:\n");
                    foreach (var notSettledSTEP in notSettledSTEPs)
                    {
                        message.AppendLine(notSettledSTEP);
                    }
                    message.Append("You should load them manually by choosing \"File -> Insert STEP\" option in the menu");
                    MessageBox.Show(message.ToString(),
                        "Legacy document import", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                // Set before the suppression ends, so later DM_End calls on this instance skip the
                // import.
                legacyImportFinished = true;
                DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
            }
        }

        /// <summary>
        /// IECO callback for changing a module. In DM_TEST, &amp;&amp; binds tighter than ||, so
        /// the test passes when both objects are system-design objects, or whenever the reference
        /// object is any kind of connection. DM_COMMIT returns true whether or not anything
        /// changed, and modes other than ALLOW, TEST and COMMIT return false.
        /// </summary>
        public bool DM_ChangeObject(TECO_Mode argMode, TModificationKind argKind, IDMObject argObjectToChange,
            IDMObject argReferenceObject, IUpdateParameterOptions argUpdateParameterOptions)
        {
            switch (argMode)
            {
                case TECO_Mode.DM_ALLOW:
                    return true;
                case TECO_Mode.DM_TEST:
                    return argObjectToChange is IDM_SystemDesignObject
                    && argReferenceObject is IDM_SystemDesignObject
                    || argReferenceObject is IDM_SystemDesignConnection 
                    || argReferenceObject is IDM_SystemDesignPhysicalConnection;
                case TECO_Mode.DM_COMMIT:
                    // Both objects must be modules for anything to change; otherwise the commit
                    // only runs the suppression begin and end pair.
                    DocumentViewInstance.OperationsStack.StartPushingSuppressing();
                    var objectToChange = argObjectToChange as IDM_SystemDesignModule;
                    var dataModelModuleNew = argReferenceObject as IDM_SystemDesignModule;

                    if (objectToChange != null && dataModelModuleNew != null)
                    {
                        // Parts are looked up by the old module's unique id, since that is the id
                        // they were stored under.
                        string oldUniqueID = objectToChange.DM_UniqueId();
                        var superAssemblies = (this.dataModel as MBA2DocumentDataModel).GetRelatedSuperAssemblies(oldUniqueID);

                        switch (argKind)
                        {
                            // UI change
                            case TModificationKind.MODIFIED_ACTIVATE:
                                // MODIFIED_ACTIVATE keeps the parts and rewrites their metadata
                                // from the new module: the title, the board path stored relative
                                // to this document, the source project file and the ECO
                                // designator.
                                foreach (var assembly in superAssemblies)
                                {
                                    PartDesignData partDesignData = assembly as PartDesignData;

                                    partDesignData.SetTitle(dataModelModuleNew.DM_Title());
                                    partDesignData.SetDocumentPath(GetRelativePath(dataModelModuleNew.DM_BoardFileName()));
                                    partDesignData.SetSourceProjectFileName(dataModelModuleNew.DM_SourceProjectFileName());

                                    partDesignData.GetECOProperties().SetDesignator(dataModelModuleNew.DM_Designator());

                                    string dataModelModuleKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(dataModelModuleNew.DM_BoardFileName());

                                    // PCB parts also keep their own designator and title copies,
                                    // and the tree caption is then rebuilt from the part name so
                                    // it shows the new values.
                                    if (dataModelModuleKind == "PCB")
                                    {
                                        partDesignData.PCBDesignator = dataModelModuleNew.DM_Designator();
                                        partDesignData.PCBTitle = dataModelModuleNew.DM_Title();

                                        ((DocumentTreeItemBase)DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(
                                            partDesignData.InternalUID, TreeViewPanelItem.Type.PCBBoard)).Caption = partDesignData.GetName();
                                    }
                                    else if (dataModelModuleKind == "MultiBoardAssembly")
                                    {
                                        // For a nested MBA, the tree item is found by the key from
                                        // FindOrAddNestedMBA, and the data-model tree node by the
                                        // new module's unique id. The designator and title are set
                                        // on that node, and the caption is rebuilt from its name.
                                        int mbaKey = DocumentViewInstance.FindOrAddNestedMBA(dataModelModuleNew.DM_UniqueId(), out bool wasAdded);
                                        var mbaTreeViewNode = DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(
                                            mbaKey, TreeViewPanelItem.Type.MBA) as DocumentTreeViewPanelItem;
                                        var node = ((this.dataModel as MBA2DocumentDataModel).GetTree().FindNode(
                                            n => n.DataModelUniqueId == dataModelModuleNew.DM_UniqueId(),
                                            (this.dataModel as MBA2DocumentDataModel).GetTree()).Item1);
                                        node.Designator = dataModelModuleNew.DM_Designator();
                                        node.Title = dataModelModuleNew.DM_Title();

                                        mbaTreeViewNode.Caption = node.GetName();
                                    }
                                }
                                // The modified flag and the compile request are issued once, after
                                // all related parts have been updated.
                                SetModified(true);
                                CompileDocument();
                                break;

                            // ADD_REMOVE
                            case TModificationKind.MODIFIED_ID:
                                // MODIFIED_ID replaces the module by deleting the old part and
                                // adding the new board. The old transform is kept only when both
                                // the old and the new boards are PCBs.
                                var objectToChangeBoardFileKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(objectToChange.DM_BoardFileName());
                                var dataModelModuleBoardFileKind = DXP.GlobalVars.Client.GetDocumentKindFromDocumentPath(dataModelModuleNew.DM_BoardFileName());

                                bool isPCBChange = objectToChangeBoardFileKind == "PCB" && dataModelModuleBoardFileKind == "PCB";

                                Matrix transform = default(Matrix);
                                if (isPCBChange)
                                {
                                    // The transform is read before DeleteModule runs, while the
                                    // old top-level part can still be found by its unique id.
                                    transform = ((this.dataModel as MBA2DocumentDataModel).GetSuperAssembly(objectToChange.DM_UniqueId()) as PartDesignData).Transform;
                                }

                                var notFoundStepModel = new List<KeyValuePair<string, PartDesignData>>();
                                var deletedMatingPairs = new List<MatingPair>();
                                var changedPartUpdatedConnections = new List<Tuple<DocumentTreeNode, DocumentTreeNode>>();

                                DocumentViewInstance.DeleteModule(objectToChange, ref notFoundStepModel, ref deletedMatingPairs, ref changedPartUpdatedConnections);

                                if (dataModelModuleBoardFileKind == "PCB")
                                {
                                    bool addSuccessful = AddPCBModule(dataModelModuleNew, out PartDesignData boardData);

                                    // The saved transform is reapplied to the new board as a
                                    // PlacementsCollection string through Command_ApplyTransform.
                                    // If the add fails, or either board is not a PCB, the new part
                                    // keeps whatever placement the add gave it.
                                    if (addSuccessful && isPCBChange)
                                    {
                                        PlacementsCollection placementsCollection = new PlacementsCollection(PlacementsCollection.TransformsOwners.Parts, -1);
                                        placementsCollection.Placements.Add(boardData.InternalUID, transform);
                                        DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_ApplyTransform, 0, 0, placementsCollection.AsString(), null, null));
                                    }
                                }
                                else if (dataModelModuleBoardFileKind == "MultiBoardAssembly")
                                {
                                    // The result of a nested MBA add is not checked, and the
                                    // commit still returns true.
                                    AddMBAModule(dataModelModuleNew);
                                }
                                break;

                            // Other modification kinds leave the document unchanged.
                            default:
                                break;
                        }
                    }

                    DocumentViewInstance.OperationsStack.StopSuppressingAndReset();
                    return true;
            }

            return false;
        }
        #endregion

        #region SDK

        /// <summary>
        /// Builds a snapshot of every top-level part's transform, keyed by InternalUID. An empty
        /// document yields an empty collection.
        /// </summary>
        public PlacementsCollection GetPartsPlacements()
        {
            PlacementsCollection collection = new PlacementsCollection(PlacementsCollection.TransformsOwners.Parts, -1);
            foreach (var item in (this.dataModel as MBA2DocumentDataModel).GetSuperAssembliesList())
            {
                PartDesignData data = item as PartDesignData;
                collection.Placements.Add(data.InternalUID, data.Transform);
            }
            return collection;
        }

        /// <summary>
        /// Ray queries pass straight to the view. In this overload the part and component are
        /// fixed, and only the face index comes back; the SDK methods below treat a negative index
        /// as no hit.
        /// </summary>
        public int SDKFindFaceByRaycasting(int partID, int componentID, double rayOriginX, double rayOriginY, double rayOriginZ, double rayDirectionX, double rayDirectionY, double rayDirectionZ, double rayRadius)
        {
            return DocumentViewInstance.SDKFindFaceByRaycasting(partID, componentID, rayOriginX, rayOriginY, rayOriginZ, rayDirectionX, rayDirectionY, rayDirectionZ, rayRadius);
        }

        /// <summary>
        /// The part is fixed; the component hit by the ray is returned through componentID.
        /// </summary>
        public int SDKFindFaceByRaycasting(int partID, double rayOriginX, double rayOriginY, double rayOriginZ, double rayDirectionX, double rayDirectionY, double rayDirectionZ, double rayRadius, out int componentID)
        {
            return DocumentViewInstance.SDKFindFaceByRaycasting(partID, rayOriginX, rayOriginY, rayOriginZ, rayDirectionX, rayDirectionY, rayDirectionZ, rayRadius, out componentID);
        }

        /// <summary>
        /// Searches the whole scene and returns the part and component that were hit through the
        /// out parameters.
        /// </summary>
        public int SDKFindFaceByRaycasting(double rayOriginX, double rayOriginY, double rayOriginZ, double rayDirectionX, double rayDirectionY, double rayDirectionZ, double rayRadius, out int partID, out int componentID)
        {
            return DocumentViewInstance.SDKFindFaceByRaycasting(rayOriginX, rayOriginY, rayOriginZ, rayDirectionX, rayDirectionY, rayDirectionZ, rayRadius, out partID, out componentID);
        }

        /// <summary>
        /// Finds the glyph on a known face nearest to the ray; the callers below treat a negative
        /// index as nothing found.
        /// </summary>
        public int SDKFindNearestGlyph(int partID, int componentID, int faceID, double rayOriginX, double rayOriginY, double rayOriginZ, double rayDirectionX, double rayDirectionY, double rayDirectionZ)
        {
            return DocumentViewInstance.SDKFindNearestGlyph(partID, componentID, faceID, rayOriginX, rayOriginY, rayOriginZ, rayDirectionX, rayDirectionY, rayDirectionZ);
        }

        /// <summary>
        /// Coordinate conversions take a part's InternalUID and forward to the view. Positions and
        /// directions have separate methods, and the SDK wrappers below pack the three outputs into
        /// a TMBAVec3.
        /// </summary>
        public void SDKConvertLocalToWorldPosition(int partID, double localPosX, double localPosY, double localPosZ, out double outWorldPosX, out double outWorldPosY, out double outWorldPosZ)
        {
            DocumentViewInstance.SDKConvertLocalToWorldPosition(partID, localPosX, localPosY, localPosZ, out outWorldPosX, out outWorldPosY, out outWorldPosZ);
        }

        public void SDKConvertLocalToWorldDirection(int partID, double localDirX, double localDirY, double localDirZ, out double outWorldDirX, out double outWorldDirY, out double outWorldDirZ)
        {
            DocumentViewInstance.SDKConvertLocalToWorldDirection(partID, localDirX, localDirY, localDirZ, out outWorldDirX, out outWorldDirY, out outWorldDirZ);
        }

        public void SDKConvertWorldToLocalPosition(int partID, double worldPosX, double worldPosY, double worldPosZ, out double outLocalPosX, out double outLocalPosY, out double outLocalPosZ)
        {
            DocumentViewInstance.SDKConvertWorldToLocalPosition(partID, worldPosX, worldPosY, worldPosZ, out outLocalPosX, out outLocalPosY, out outLocalPosZ);
        }

        public void SDKConvertWorldToLocalDirection(int partID, double worldDirX, double worldDirY, double worldDirZ, out double outLocalDirX, out double outLocalDirY, out double outLocalDirZ)
        {
            DocumentViewInstance.SDKConvertWorldToLocalDirection(partID, worldDirX, worldDirY, worldDirZ, out outLocalDirX, out outLocalDirY, out outLocalDirZ);
        }

        /// <summary>
        /// Adds a mate with explicit settings. The overload below makes type and orientation
        /// nullable, which the SDK AddMate variants use to leave either one unspecified.
        /// </summary>
        public MatingPair SDKAddMate(MatingItem itemA, MatingItem itemB, MatingPair.MateType type, MatingPair.MateOrientation orientation, MatingSettings settings)
        {
            return DocumentViewInstance.SDKAddMate(itemA, itemB, type, orientation, settings);
        }

        public MatingPair SDKAddMate(MatingItem itemA, MatingItem itemB, MatingPair.MateType? type, MatingPair.MateOrientation? orientation)
        {
            return DocumentViewInstance.SDKAddMate(itemA, itemB, type, orientation);
        }

        /// <summary>
        /// Computes settings and orientation for two items without creating a mate.
        /// </summary>
        public void SDKCalculateMatingSettings(MatingItem itemA, MatingItem itemB, out MatingSettings matingSettings, out MatingPair.MateOrientation mateOrientation)
        {
            DocumentViewInstance.SDKCalculateMatingSettings(itemA, itemB, out matingSettings, out mateOrientation);
        }

        /// <summary>
        /// The placement is applied through the view's command path as a string of the form
        /// Part|{id}|{matrix}, so part 7 gives a string starting with Part|7|.
        /// </summary>
        public void SetPartPlacement(int partID, Matrix placement)
        {
            DocumentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_ApplyTransform, 0, 0, $"Part|{partID}|{placement.AsString()}", null, null));
        }

        /// <summary>
        /// Reads the current transform straight from the data model by InternalUID, without going
        /// through the command path.
        /// </summary>
        public Matrix GetPartPlacement(int partID)
        {
            return (this.dataModel as MBA2DocumentDataModel).GetSuperAssembly(partID).Transform;
        }

        /// <summary>
        /// Distance queries forward to the view. Each returns the distance and gives the point used
        /// on each side through the six out parameters.
        /// </summary>
        public double SDKMeasureDistanceFaceToFace(int partA_ID, int componentA_ID, int faceA_ID, int partB_ID, int componentB_ID, int faceB_ID, out double partA_PointX, out double partA_PointY, out double partA_PointZ, out double partB_PointX, out double partB_PointY, out double partB_PointZ)
        {
            return DocumentViewInstance.SDKMeasureDistanceFaceToFace(partA_ID, componentA_ID, faceA_ID, partB_ID, componentB_ID, faceB_ID, out partA_PointX, out partA_PointY, out partA_PointZ, out partB_PointX, out partB_PointY, out partB_PointZ);
        }

        public double SDKMeasureDistanceComponentToFace(int partA_ID, int componentA_ID, int partB_ID, int componentB_ID, int faceB_ID, out double partA_PointX, out double partA_PointY, out double partA_PointZ, out double partB_PointX, out double partB_PointY, out double partB_PointZ)
        {
            return DocumentViewInstance.SDKMeasureDistanceComponentToFace(partA_ID, componentA_ID, partB_ID, componentB_ID, faceB_ID, out partA_PointX, out partA_PointY, out partA_PointZ, out partB_PointX, out partB_PointY, out partB_PointZ);
        }

        public double SDKMeasureDistanceComponentToComponent(int partA_ID, int componentA_ID, int partB_ID, int componentB_ID, out double partA_PointX, out double partA_PointY, out double partA_PointZ, out double partB_PointX, out double partB_PointY, out double partB_PointZ)
        {
            return DocumentViewInstance.SDKMeasureDistanceComponentToComponent(partA_ID, componentA_ID, partB_ID, componentB_ID, out partA_PointX, out partA_PointY, out partA_PointZ, out partB_PointX, out partB_PointY, out partB_PointZ);
        }

        #endregion

        #region MBA COM Part

        /// <summary>
        /// The document itself serves as the controller.
        /// </summary>
        public IMBA_DocumentController GetState_Controller()
        {
            return this;
        }

        public IMBA_DocumentDataModel GetState_DataModel()
        {
            return dataModel;
        }

        /// <summary>
        /// The view instance is handed out as the notification publisher.
        /// </summary>
        public IMBA_NotificationPublisher GetState_NotificationPublisher()
        {
            return DocumentViewInstance;
        }

        public IMBA_ViewConfiguration GetState_ViewConfiguration()
        {
            return DocumentViewInstance.ViewConfig;
        }

        public int GetState_DocumentID()
        {
            return internalId;
        }

        /// <summary>
        /// Overwrites the id assigned in the constructor; lastDocumentId is left as it is.
        /// </summary>
        public void SetState_DocumentID(int argValue)
        {
            internalId = argValue;
        }

        public string GetState_UniqueID()
        {
            return uniqueId;
        }

        public void SetState_UniqueID(string argValue)
        {
            uniqueId = argValue;
        }

        /// <summary>
        /// Drops the data-model reference, so GetState_DataModel returns null afterwards.
        /// </summary>
        public void InvalidateDataModel()
        {
            dataModel = null;
        }

        public void ToggleMeasurementSystem()
        {
            DocumentViewInstance.ToggleUnits();
        }

        /// <summary>
        /// Builds one command for the chosen format and hands it to the view. STEP and XT pass the
        /// target file name. The MBA_E3D_IDF case does not use argFileName; it passes this
        /// document's file name and the selected parts' file names. Unknown formats throw
        /// NotSupportedException.
        /// </summary>
        public void Export3D([In, MarshalAs(UnmanagedType.BStr)] string argFileName, TMBAExport3DFormat argFormat)
        {
            if (argFileName is null)
            {
                throw new ArgumentNullException(nameof(argFileName));
            }

            Command command = null;
            switch (argFormat)
            {
                case TMBAExport3DFormat.MBA_E3D_STEP:
                    command = new Command(Command.CommandType.Command_ExportToSTEPFile, 0, 0, argFileName, null, null);
                    break;
                case TMBAExport3DFormat.MBA_E3D_XT:
                    command = new Command(Command.CommandType.Command_ExportToXTFile, 0, 0, argFileName, null, null);
                    break;
                case TMBAExport3DFormat.MBA_E3D_IDF:
                    Document document = DocumentViewInstance.Document;
                    List<IMBA_PartDataModel> selectedParts = (document.GetState_DataModel() as MBA2DocumentDataModel).GetSelectedParts();
                    string documentPath = Path.GetFileName(document.GetFileName());
                    string partPaths = string.Empty;
                    // Names are joined with semicolons: parts at C:\B\a.PcbDoc and C:\B\b.PcbDoc
                    // give a.PcbDoc;b.PcbDoc. With no selection, Environment.NewLine is passed in
                    // place of the list.
                    foreach (var selectedPart in selectedParts)
                    {
                        if (partPaths != string.Empty)
                        {
                            partPaths += ";";
                        }
                        partPaths += Path.GetFileName(selectedPart.GetDocumentPath());
                    }
                    command = new Command(Command.CommandType.Command_ExportToPDF3DFile, 0, 0, documentPath, selectedParts.Count == 0 ? Environment.NewLine : partPaths, null);
                    break;
                default:
                    throw new NotSupportedException($"Export format is not supported: {argFormat}");
            }
            DocumentViewInstance.ProcessCommand(command);
        }

        /// <summary>
        /// Locks nest, and each call must be matched by one EndCompilationLock.
        /// </summary>
        public void BeginCompilationLock()
        {
            compilationLockCount++;
        }

        /// <summary>
        /// When the count reaches zero, a compile requested during the lock runs once and the flag
        /// is cleared; an extra End is clamped back to zero. Example: after two Begins,
        /// CompileDocument only sets the flag; the first End leaves the count at 1 and does
        /// nothing, and the second reaches 0 and compiles.
        /// </summary>
        public void EndCompilationLock()
        {
            compilationLockCount--;
            if (compilationLockCount <= 0)
            {
                compilationLockCount = 0;
                if (compileAfterUnlock)
                {
                    CompileDocument();
                    compileAfterUnlock = false;
                }
            }
        }

        #endregion

        #region IServerDocument

        /// <summary>
        /// Returns false only when the file is missing. A legacy file loads only its colour
        /// configuration and shows a warning, leaving its parts for a later import. A
        /// current-format file is loaded through the view and its load time is recorded. The lists
        /// of missing STEP files and unloaded projects are not used.
        /// </summary>
        protected override bool FileLoad()
        {
            var fileName = GetFileName();
            if (!DXP.Utils.FileExists(fileName))
            {
                return false;
            }

            // Opening the sample document with this file name records an analytics feature event;
            // loading is unaffected.
            if (Path.GetFileName(fileName).SameText("MiniPC.MbaDoc"))
            {
                AnalyticsMonitor.TrackFeature("MultiBoardSampleCase");
            }
            var loader = new LegacyMBALoader(fileName);
            if (loader.IsLegacyDocument())
            {
                AnalyticsMonitor.TrackFeature("LegacyFileOpen");
                loader.Load();
                // Colours from the legacy file are copied into the view configuration, and the
                // configuration view model is then reloaded so it shows them.
                DocumentViewInstance.ViewConfig.ColorConfiguration.CopyFromLegacy(loader.Colors);
                ((MultiboardViewModelBase)DocumentViewInstance.ConfigurationViewModel).Reload();
                MessageBox.Show("The document that you're trying to load was created by the old version of MultiBoard Assembly.\n" +
                    "Please run \"Design -> Import\" to convert it to the current version",
                    "Legacy document import", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, IntPtr.Zero);
            }
            else
            {
                using (var fileLoadTime = AnalyticsMonitor.TrackTiming("FileLoad.Time"))
                {
                    List<string> notFoundStepFiles;
                    List<int> notLoadedProjects;
                    DocumentViewInstance.LoadDocumentFromFile(fileName, out notFoundStepFiles, out notLoadedProjects, false, false, "", "", "");
                }
            }
            return true;
        }

        /// <summary>
        /// Serializes the data model to the document's current path, clears the modified flag and
        /// records the part count. It returns true whenever serialization completes without
        /// throwing.
        /// </summary>
        protected override bool FileSave(string argKind)
        {
            var fullPath = GetFileName();
            using (var fileSaveTime = AnalyticsMonitor.TrackTiming("FileSave.Time"))
            {
                DataModelSerializer.Serialize(this, dataModel, fullPath);
            }

            SetModified(false);
            AnalyticsMonitor.TrackValue("Parts.Count", dataModel.GetSuperAssemblies().GetCount());

            return true;
        }

        #endregion


        /// <summary>
        /// Turns an absolute path into one relative to this document's folder, using backslashes; a
        /// path on another drive is returned unchanged. Example: for document C:\Proj\Asm.MbaDoc,
        /// the target C:\Proj\Boards\B1.PcbDoc gives Boards\B1.PcbDoc and C:\Other\X.PcbDoc gives
        /// ..\Other\X.PcbDoc.
        /// </summary>
        public string GetRelativePath(string absoluteDocumentPath)
        {
            var currentDocumentPath = GetFileName();
            if (!PathUtils.SameDrive(currentDocumentPath, absoluteDocumentPath))
            {
                return absoluteDocumentPath;
            }
            var sourceUri = new Uri(currentDocumentPath);
            var targetUri = new Uri(absoluteDocumentPath);
            // MakeRelativeUri escapes characters such as spaces as %20, so the result is unescaped
            // before the forward slashes become backslashes.
            var relativeUri = Uri.UnescapeDataString(sourceUri.MakeRelativeUri(targetUri).ToString()).Replace("/", "\\");

            return relativeUri;
        }


        /// <summary>
        /// Counterpart of GetRelativePath for stored paths: it resolves the relative path against
        /// the document's folder.
        /// </summary>
        public string GetAbsolutePath(string relativeDocumentPath)
        {
            var currentDocumentDir = GetDocumentDir();
            var absolutePath = currentDocumentDir.GetAbsolutePath(relativeDocumentPath);

            return absolutePath;
        }

        /// <summary>
        /// Folder of the document file with a trailing separator, used as the base in
        /// GetAbsolutePath.
        /// </summary>
        private string GetDocumentDir()
        {
            var documentPath = GetFileName();
            var docDir = Path.GetDirectoryName(documentPath).PathAddTrailingSlash();
            return docDir;
        }

        /// <summary>
        /// Host command names for undo and redo of this document type.
        /// </summary>
        public string GetCommandName_Undo()
        {
            return "MultiBoardAssembly:Undo";
        }

        public string GetCommandName_Redo()
        {
            return "MultiBoardAssembly:Redo";
        }

        #region IMBA_Controller

        /// <summary>
        /// Selection requests are handled by this same object through its IMBA_SelectionController
        /// methods.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        public IMBA_SelectionController GetSelectionController()
        {
            return this;
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        public IMBA_ObjectStateController GetObjectStateController()
        {
            throw new NotImplementedException();
        }

        [return: MarshalAs(UnmanagedType.Interface)]
        public IMBA_SceneController GetSceneController()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IMBA_SelectionController
        /// <summary>
        /// Selects or deselects every part tied to the module id, both in the tree panel and on the
        /// part, then refreshes the view's selection from the tree once. Returns MBA_CR_ERROR when
        /// no part is tied to the id and MBA_CR_OK otherwise.
        /// </summary>
        public TMBAControllerResult SetModuleSelected([In, MarshalAs(UnmanagedType.BStr)] string argModuleID, [MarshalAs(UnmanagedType.I1)] bool argSelected)
        {
            bool changed = false;
            foreach (var assembly in (this.dataModel as MBA2DocumentDataModel).GetRelatedSuperAssemblies(argModuleID))
            {
                var part = assembly as PartDesignData;
                DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(
                    part.InternalUID, TreeViewPanelItem.Type.PCBBoard).IsSelected = argSelected;
                part.IsSelected = argSelected;
                changed = true;
            }

            if (changed)
            {
                DocumentViewInstance.UpdateSelectionFromTreeView(false);
            }

            return !changed ? TMBAControllerResult.MBA_CR_ERROR : TMBAControllerResult.MBA_CR_OK;
        }

        /// <summary>
        /// Finds the module's part, then the first component whose SourceUniqueId equals the entry
        /// id. It sets the flag on that component and on its tree item under the board. An unknown
        /// module or entry gives MBA_CR_ERROR and no refresh.
        /// </summary>
        public TMBAControllerResult SetModuleEntrySelected([In, MarshalAs(UnmanagedType.BStr)] string argModuleID, [In, MarshalAs(UnmanagedType.BStr)] string argModuleEntryID, [MarshalAs(UnmanagedType.I1)] bool argSelected)
        {
            bool changed = false;
            if ((this.dataModel as MBA2DocumentDataModel).TryGetSuperAssembly(argModuleID, out IMBA_PartDataModel part))
            {
                var boardData = part as PartDesignData;
                foreach (var component in boardData.Components)
                {
                    if (component.SourceUniqueId == argModuleEntryID)
                    {
                        component.IsSelected = argSelected;
                        DocumentViewInstance.TreeViewPanelDataContext.FindRecursiveChild(
                            boardData.InternalUID, TreeViewPanelItem.Type.PCBBoard).FindRecursiveChild(
                                component.InternalUID, TreeViewPanelItem.Type.Component).IsSelected = argSelected;
                        changed = true;
                        break;
                    }
                }
            }
            if (changed)
            {
                DocumentViewInstance.UpdateSelectionFromTreeView(false);
            }
            return !changed ? TMBAControllerResult.MBA_CR_ERROR : TMBAControllerResult.MBA_CR_OK;
        }

        /// <summary>
        /// Clears the tree selection on boards, STEP files, components and both sides of mates, and
        /// reports MBA_CR_OK.
        /// </summary>
        public TMBAControllerResult ClearSelection()
        {
            DocumentViewInstance.TreeViewPanelDataContext.FullResetSelect(
                TreeViewPanelItem.Type.PCBBoard,
                TreeViewPanelItem.Type.Stepfile,
                TreeViewPanelItem.Type.Component,
                TreeViewPanelItem.Type.MatedItemA,
                TreeViewPanelItem.Type.MatedItemB);
            return TMBAControllerResult.MBA_CR_OK;
        }

        /// <summary>
        /// Returns a one-element list holding the view's current mate, cast to the core data-model
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        public IMBA_ArrayList GetSelectedObjects()
        {
            var selectedMate = DocumentViewInstance.CurrentMate;

            return new MBA2ArrayList(new List<IMBA_CoreObjectDataModel>()
            {
                (IMBA_CoreObjectDataModel)selectedMate
            });
        }

        #endregion

        #region IMBA2_SDK_Document

        /// <summary>
        /// SDK callers reach the data model through an adapter obtained from SdkHelper for this
        /// document.
        /// </summary>
        IMBA2_SDK_DataModel IMBA2_SDK_Document.GetDataModel()
        {
            return SdkHelper.GetAdapter<SdkDataModelAdapter>(this, this.dataModel);
        }

        /// <summary>
        /// Adds a PCB board with a fresh GUID as its unique id, an empty designator and title, and
        /// the project file derived from the path. Unlike AddPCBModule, it marks the document
        /// modified on success but requests no compile. The adapter is built from boardData in
        /// either case.
        /// </summary>
        IMBA2_SDK_Part IMBA2_SDK_Document.AddPCBPart([In, MarshalAs(UnmanagedType.BStr)] string argFileName)
        {
            if (string.IsNullOrEmpty(argFileName))
            {
                throw new ArgumentNullException(nameof(argFileName));
            }

            if (this.DocumentViewInstance.AddPartDesignDataFromPCB(
                    Guid.NewGuid().ToString(), "", "", argFileName, SdkHelper.GetProjectFileNameFromDocumentPath(argFileName),
                    false, true, out PartDesignData boardData))
            {
                SetModified(true);
            }

            return SdkHelper.GetAdapter<SdkPartAdapter>(this, boardData);
        }

        /// <summary>
        /// Reuses AddStepModule, so success marks the document modified and requests a compile.
        /// There is no operations-stack caching, and the success flag is not checked.
        /// </summary>
        IMBA2_SDK_Part IMBA2_SDK_Document.AddSTEPPart([In, MarshalAs(UnmanagedType.BStr)] string argFileName)
        {
            if (string.IsNullOrEmpty(argFileName))
            {
                throw new ArgumentNullException(nameof(argFileName));
            }

            this.AddStepModule(argFileName, false, out PartDesignData stepData);
            return SdkHelper.GetAdapter<SdkPartAdapter>(this, stepData);
        }

        /// <summary>
        /// Loads a nested MBA file under a fresh GUID with an empty designator and title, and wraps
        /// the returned part list for the caller.
        /// </summary>
        IMBA2_SDK_ArrayList IMBA2_SDK_Document.AddMBAPart([In, MarshalAs(UnmanagedType.BStr)] string argFileName)
        {
            if (string.IsNullOrEmpty(argFileName))
            {
                throw new ArgumentNullException(nameof(argFileName));
            }

            List<PartDesignData> parts = this.DocumentViewInstance.LoadDocumentFromFile(
                argFileName, out List<string> notFoundStepModel, out List<int> notLoadedStepBoards,
                true, true, Guid.NewGuid().ToString(), "", "");

            return new SdkArrayList<IMBA_PartDataModel>(this, parts);
        }

        /// <summary>
        /// Deletes a part by the unique id the data model holds for it. The three lists only
        /// receive DeleteModule's output by reference, and the result reports whether the first
        /// list received any entries.
        /// </summary>
        bool IMBA2_SDK_Document.RemovePart([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart)
        {
            var partData = ((SdkPartAdapter)argPart).Part;
            string partId = (this.dataModel as MBA2DocumentDataModel).GetSuperAssemblyDataModelUniqueID(partData);

            var notLoadedStepBoards = new List<KeyValuePair<string, PartDesignData>>();
            var deletedMatingPairs = new List<MatingPair>();
            var changedPartUpdatedConnections = new List<Tuple<DocumentTreeNode, DocumentTreeNode>>();

            this.DocumentViewInstance.DeleteModule(
                partId, 
                ref notLoadedStepBoards,
                ref deletedMatingPairs,
                ref changedPartUpdatedConnections);

            return notLoadedStepBoards.Count > 0;
        }

        /// <summary>
        /// Converts the SDK matrix and applies it through SetPartPlacement, so it takes the same
        /// command path as a placement made in the view.
        /// </summary>
        void IMBA2_SDK_Document.SetPartTransform([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart, [In] TMBAMat4 argTransform)
        {
            var partData = ((SdkPartAdapter)argPart).Part;
            SetPartPlacement(partData.InternalUID, SdkHelper.ToMat4(argTransform));
        }

        /// <summary>
        /// Forwards to UpdateAllPartsFromPCB, including its suppression handling.
        /// </summary>
        void IMBA2_SDK_Document.UpdateAllParts()
        {
            this.UpdateAllPartsFromPCB();
        }

        /// <summary>
        /// Forwards to UpdatePartFromPCB and drops its result, so a part that is not a module is
        /// skipped without any signal.
        /// </summary>
        void IMBA2_SDK_Document.UpdatePart([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart)
        {
            var partDesignData = ((SdkPartAdapter)argPart).Part;
            this.UpdatePartFromPCB(partDesignData);
        }

        /// <summary>
        /// AddMate passes null for both type and orientation; AddMate2 fixes only the type,
        /// AddMate3 only the orientation and AddMate4 both. How the nulls are filled is left to the
        /// view's SDKAddMate.
        /// </summary>
        IMBA2_SDK_MatingPair IMBA2_SDK_Document.AddMate([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemA, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemB)
        {
            var itemA = ((SdkMatingItemAdapter)argItemA).SdkMatingItem;
            var itemB = ((SdkMatingItemAdapter)argItemB).SdkMatingItem;

            MatingPair pair = this.SDKAddMate(itemA, itemB, null, null);
            return SdkHelper.GetAdapter<SdkMatingPairAdapter>(this, pair);
        }

        IMBA2_SDK_MatingPair IMBA2_SDK_Document.AddMate2([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemA, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemB, [In] TMBAMateType argMateType)
        {
            var itemA = ((SdkMatingItemAdapter)argItemA).SdkMatingItem;
            var itemB = ((SdkMatingItemAdapter)argItemB).SdkMatingItem;

            var pair = this.SDKAddMate(itemA, itemB, argMateType, null);
            return SdkHelper.GetAdapter<SdkMatingPairAdapter>(this, pair);
        }

        IMBA2_SDK_MatingPair IMBA2_SDK_Document.AddMate3([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemA, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemB, [In] TMBAMateOrientation argMateOrientation)
        {
            var itemA = ((SdkMatingItemAdapter)argItemA).SdkMatingItem;
            var itemB = ((SdkMatingItemAdapter)argItemB).SdkMatingItem;

            var pair = this.SDKAddMate(itemA, itemB, null, argMateOrientation);
            return SdkHelper.GetAdapter<SdkMatingPairAdapter>(this, pair);
        }

        IMBA2_SDK_MatingPair IMBA2_SDK_Document.AddMate4([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemA, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemB, [In] TMBAMateType argMateType, [In] TMBAMateOrientation argMateOrientation)
        {
            var itemA = ((SdkMatingItemAdapter)argItemA).SdkMatingItem;
            var itemB = ((SdkMatingItemAdapter)argItemB).SdkMatingItem;

            var pair = this.SDKAddMate(itemA, itemB, argMateType, argMateOrientation);
            return SdkHelper.GetAdapter<SdkMatingPairAdapter>(this, pair);
        }


        /// <summary>
        /// The only variant that also takes explicit offset and rotation, converted by SdkHelper.
        /// </summary>
        IMBA2_SDK_MatingPair IMBA2_SDK_Document.AddMateWithSettings([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemA, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemB, [In] TMBAMateType argMateType, [In] TMBAMateOrientation argMateOrientation, [In] TMBAMateSettings argMateSettings)
        {
            var itemA = ((SdkMatingItemAdapter)argItemA).SdkMatingItem;
            var itemB = ((SdkMatingItemAdapter)argItemB).SdkMatingItem;

            var pair = this.SDKAddMate(itemA, itemB, argMateType, argMateOrientation, SdkHelper.ToMateSettings(argMateSettings));
            return SdkHelper.GetAdapter<SdkMatingPairAdapter>(this, pair);
        }

        /// <summary>
        /// The mate is removed through the view, and true is returned without a check.
        /// </summary>
        bool IMBA2_SDK_Document.RemoveMate([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingPair argMate)
        {
            var matingPair = ((SdkMatingPairAdapter)argMate).MatingPair;
            this.DocumentViewInstance.RemoveMatingPair(matingPair);
            return true;
        }

        /// <summary>
        /// The change is applied directly to the wrapped MatingPair.
        /// </summary>
        void IMBA2_SDK_Document.SetMateType([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingPair argMate, [In] TMBAMateType argMateType)
        {
            ((SdkMatingPairAdapter)argMate).MatingPair.SwitchType(argMateType);
        }

        void IMBA2_SDK_Document.SetMateOrientation([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingPair argMate, [In] TMBAMateOrientation argMateOrientation)
        {
            ((SdkMatingPairAdapter)argMate).MatingPair.SwitchOrientation(argMateOrientation);
        }

        /// <summary>
        /// Offset X, Y, Z and rotation are copied field by field, and NoGroup is passed as the
        /// appending group.
        /// </summary>
        void IMBA2_SDK_Document.SetMateSettings([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingPair argMate, [In] TMBAMateSettings argSettings)
        {
            ((SdkMatingPairAdapter)argMate).MatingPair.ChangeSettings(
                argSettings.Offset.X, argSettings.Offset.Y, argSettings.Offset.Z, argSettings.Rotation,
                Operation.AppendingGroup.NoGroup);
        }

        /// <summary>
        /// Unpacks the vector, converts it through the part's InternalUID and packs the three
        /// outputs back into a TMBAVec3; the three conversions below follow the same pattern.
        /// </summary>
        TMBAVec3 IMBA2_SDK_Document.ConvertLocalToWorldPosition([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart, [In] TMBAVec3 argPosition)
        {
            var partData = ((SdkPartAdapter)argPart).Part;
            this.SDKConvertLocalToWorldPosition(partData.InternalUID, argPosition.X, argPosition.Y, argPosition.Z, out double outWorldPosX, out double outWorldPosY, out double outWorldPosZ);
            return new TMBAVec3() { X = outWorldPosX, Y = outWorldPosY, Z = outWorldPosZ };
        }

        TMBAVec3 IMBA2_SDK_Document.ConvertLocalToWorldDirection([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart, [In] TMBAVec3 argDirection)
        {
            var partData = ((SdkPartAdapter)argPart).Part;
            this.SDKConvertLocalToWorldDirection(partData.InternalUID, argDirection.X, argDirection.Y, argDirection.Z, out double outWorldDirX, out double outWorldDirY, out double outWorldDirZ);
            return new TMBAVec3() { X = outWorldDirX, Y = outWorldDirY, Z = outWorldDirZ };
        }

        TMBAVec3 IMBA2_SDK_Document.ConvertWorldToLocalPosition([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart, [In] TMBAVec3 argPosition)
        {
            var partData = ((SdkPartAdapter)argPart).Part;
            this.SDKConvertWorldToLocalPosition(partData.InternalUID, argPosition.X, argPosition.Y, argPosition.Z, out double outLocalPosX, out double outLocalPosY, out double outLocalPosZ);
            return new TMBAVec3() { X = outLocalPosX, Y = outLocalPosY, Z = outLocalPosZ };
        }

        TMBAVec3 IMBA2_SDK_Document.ConvertWorldToLocalDirection([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart, [In] TMBAVec3 argDirection)
        {
            var partData = ((SdkPartAdapter)argPart).Part;
            this.SDKConvertWorldToLocalDirection(partData.InternalUID, argDirection.X, argDirection.Y, argDirection.Z, out double outLocalDirX, out double outLocalDirY, out double outLocalDirZ);
            return new TMBAVec3() { X = outLocalDirX, Y = outLocalDirY, Z = outLocalDirZ };
        }

        /// <summary>
        /// Searches the whole scene. Any negative face, part or component index means no hit and
        /// returns null; otherwise the hit is wrapped as a face adapter.
        /// </summary>
        IMBA2_SDK_Face IMBA2_SDK_Document.FindFaceByRay([In] TMBAVec3 argRayOrigin, [In] TMBAVec3 argRayDirection, [In] double argRayRadius)
        {
            int faceIndex = this.SDKFindFaceByRaycasting(argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z, argRayRadius, out int partId, out int componentId);
            if (faceIndex < 0 || partId < 0 || componentId < 0)
            {
                return null;
            }

            var sdkFace = new SdkFace(partId, componentId, faceIndex);
            return SdkHelper.GetAdapter<SdkFaceAdapter>(this, sdkFace);
        }

        /// <summary>
        /// The ray is limited to one part; a negative face or component index returns null.
        /// </summary>
        IMBA2_SDK_Face IMBA2_SDK_Document.FindFaceOfPartByRay([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart, [In] TMBAVec3 argRayOrigin, [In] TMBAVec3 argRayDirection, [In] double argRayRadius)
        {
            var partData = ((SdkPartAdapter)argPart).Part;

            int faceIndex = this.SDKFindFaceByRaycasting(partData.InternalUID, argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z, argRayRadius, out int componentId);
            if (faceIndex < 0 || componentId < 0)
            {
                return null;
            }

            var sdkFace = new SdkFace(partData.InternalUID, componentId, faceIndex);
            return SdkHelper.GetAdapter<SdkFaceAdapter>(this, sdkFace);
        }

        /// <summary>
        /// The ray is limited to one component, so only the face index can signal a miss.
        /// </summary>
        IMBA2_SDK_Face IMBA2_SDK_Document.FindFaceOfComponentByRay([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Component argComponent, [In] TMBAVec3 argRayOrigin, [In] TMBAVec3 argRayDirection, [In] double argRayRadius)
        {
            var comp = ((SdkComponentAdapter)argComponent).SdkComponent;

            int faceIndex = this.SDKFindFaceByRaycasting(comp.PartId, comp.ComponentId, argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z, argRayRadius);
            if (faceIndex < 0)
            {
                return null;
            }

            var sdkFace = new SdkFace(comp.PartId, comp.ComponentId, faceIndex);
            return SdkHelper.GetAdapter<SdkFaceAdapter>(this, sdkFace);
        }

        /// <summary>
        /// Finds the glyph on the given face that is nearest to the ray and wraps it, with the
        /// face, as a mating item. Returns null when no glyph is found; no radius is used at this
        /// step.
        /// </summary>
        IMBA2_SDK_MatingItem IMBA2_SDK_Document.FindNearestMatingItemOfFaceByRay([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Face argFace, [In] TMBAVec3 argRayOrigin, [In] TMBAVec3 argRayDirection)
        {
            var face = ((SdkFaceAdapter)argFace).SdkFace;

            int glyphIndex = this.SDKFindNearestGlyph(face.PartId, face.ComponentId, face.FaceId, argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z);
            if (glyphIndex < 0)
            {
                return null;
            }

            var matingItem = new SdkMatingItem(face, glyphIndex);
            return SdkHelper.GetAdapter<SdkMatingItemAdapter>(this, matingItem);
        }

        /// <summary>
        /// Works in two steps: the ray picks a face anywhere in the scene, then the same origin and
        /// direction pick the nearest glyph on that face. A miss at either step returns null, and
        /// the radius applies only to the face search.
        /// </summary>
        IMBA2_SDK_MatingItem IMBA2_SDK_Document.FindNearestMatingItemByRay([In] TMBAVec3 argRayOrigin, [In] TMBAVec3 argRayDirection, [In] double argRayRadius)
        {
            int faceIndex = this.SDKFindFaceByRaycasting(argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z, argRayRadius, out int partId, out int componentId);
            if (faceIndex < 0 || partId < 0 || componentId < 0)
            {
                return null;
            }

            var sdkFace = new SdkFace(partId, componentId, faceIndex);
            int glyphIndex = this.SDKFindNearestGlyph(sdkFace.PartId, sdkFace.ComponentId, sdkFace.FaceId, argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z);
            if (glyphIndex < 0)
            {
                return null;
            }

            var sdkMatingItem = new SdkMatingItem(sdkFace, glyphIndex);
            return SdkHelper.GetAdapter<SdkMatingItemAdapter>(this, sdkMatingItem);
        }

        /// <summary>
        /// Same two-step search, with the face search restricted to one part.
        /// </summary>
        IMBA2_SDK_MatingItem IMBA2_SDK_Document.FindNearestMatingItemOfPartByRay([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Part argPart, [In] TMBAVec3 argRayOrigin, [In] TMBAVec3 argRayDirection, [In] double argRayRadius)
        {
            var partData = ((SdkPartAdapter)argPart).Part;

            int faceIndex = this.SDKFindFaceByRaycasting(partData.InternalUID, argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z, argRayRadius, out int componentId);
            if (faceIndex < 0 || componentId < 0)
            {
                return null;
            }

            var sdkFace = new SdkFace(partData.InternalUID, componentId, faceIndex);
            int glyphIndex = this.SDKFindNearestGlyph(sdkFace.PartId, sdkFace.ComponentId, sdkFace.FaceId, argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z);
            if (glyphIndex < 0)
            {
                return null;
            }

            var sdkMatingItem = new SdkMatingItem(sdkFace, glyphIndex);
            return SdkHelper.GetAdapter<SdkMatingItemAdapter>(this, sdkMatingItem);
        }

        /// <summary>
        /// Same two-step search, with the face search restricted to one component.
        /// </summary>
        IMBA2_SDK_MatingItem IMBA2_SDK_Document.FindNearestMatingItemOfComponentByRay([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Component argComponent, [In] TMBAVec3 argRayOrigin, [In] TMBAVec3 argRayDirection, [In] double argRayRadius)
        {
            var comp = ((SdkComponentAdapter)argComponent).SdkComponent;

            int faceIndex = this.SDKFindFaceByRaycasting(comp.PartId, comp.ComponentId, argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z, argRayRadius);
            if (faceIndex < 0)
            {
                return null;
            }

            var sdkFace = new SdkFace(comp.PartId, comp.ComponentId, faceIndex);
            int glyphIndex = this.SDKFindNearestGlyph(sdkFace.PartId, sdkFace.ComponentId, sdkFace.FaceId, argRayOrigin.X, argRayOrigin.Y, argRayOrigin.Z, argRayDirection.X, argRayDirection.Y, argRayDirection.Z);
            if (glyphIndex < 0)
            {
                return null;
            }

            var sdkMatingItem = new SdkMatingItem(sdkFace, glyphIndex);
            return SdkHelper.GetAdapter<SdkMatingItemAdapter>(this, sdkMatingItem);
        }

        /// <summary>
        /// Computes settings without adding a mate. The orientation is converted to the SDK enum by
        /// numeric value, and the offsets are repacked into a TMBAVec3.
        /// </summary>
        TMBAMateSettingsWithOrientation IMBA2_SDK_Document.CalculateMateSettings([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemA, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_MatingItem argItemB)
        {
            var itemA = ((SdkMatingItemAdapter)argItemA).SdkMatingItem;
            var itemB = ((SdkMatingItemAdapter)argItemB).SdkMatingItem;

            this.SDKCalculateMatingSettings(itemA, itemB, out var mateSettings, out var mateOrientation);

            return new TMBAMateSettingsWithOrientation()
            {
                Offset = new TMBAVec3() { X = mateSettings.XOffset, Y = mateSettings.YOffset, Z = mateSettings.ZOffset },
                Rotation = mateSettings.Rotation,
                Orientation = (TMBAMateOrientation)mateOrientation
            };
        }

        /// <summary>
        /// Only the distance is returned; the measured points are discarded.
        /// </summary>
        double IMBA2_SDK_Document.MeasureDistanceFaceToFace([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Face argFaceA, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Face argFaceB)
        {
            var faceA = ((SdkFaceAdapter)argFaceA).SdkFace;
            var faceB = ((SdkFaceAdapter)argFaceB).SdkFace;

            return this.SDKMeasureDistanceFaceToFace(faceA.PartId, faceA.ComponentId, faceA.FaceId, faceB.PartId, faceB.ComponentId, faceB.FaceId, 
                out _, out _, out _, out _, out _, out _);
        }

        /// <summary>
        /// Measures from a component to a face and returns only the distance.
        /// </summary>
        double IMBA2_SDK_Document.MeasureDistanceComponentToFace([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Component argComponent, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Face argFace)
        {
            var comp = ((SdkComponentAdapter)argComponent).SdkComponent;
            var face = ((SdkFaceAdapter)argFace).SdkFace;

            return this.SDKMeasureDistanceComponentToFace(comp.PartId, comp.ComponentId, face.PartId, face.ComponentId, face.FaceId, 
                out _, out _, out _, out _, out _, out _);
        }

        /// <summary>
        /// Measures between two components and returns only the distance.
        /// </summary>
        double IMBA2_SDK_Document.MeasureDistanceComponentToComponent([MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Component argComponentA, [MarshalAs(UnmanagedType.Interface)] IMBA2_SDK_Component argComponentB)
        {
            var compA = ((SdkComponentAdapter)argComponentA).SdkComponent;
            var compB = ((SdkComponentAdapter)argComponentB).SdkComponent;

            return this.SDKMeasureDistanceComponentToComponent(compA.PartId, compA.ComponentId, compB.PartId, compB.ComponentId, 
                out _, out _, out _, out _, out _, out _);
        }

        string IMBA2_SDK_Document.GetSceneData()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
