/*
 * Hosts a system design drawing as a server document. The constructor builds the editor form and
 * view, creates an empty drawing document and registers it with the drawing UI service; FileLoad
 * later swaps in a deserialized document. ECO calls are forwarded to an implementer that lives on
 * the current drawing document and is created on first use. Highlight calls collect highlight
 * methods and matching drawing items between HL_Begin and HL_End, then pass them to the UI's
 * cross-probe. FileLoad, SetBeingClosed and Dispose unregister whatever document the UI currently
 * holds, so registration always has to follow the document set on the UI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Melnotro.Designer.SdDrawing.Interfaces.Data;
using Melnotro.Designer.SdDrawing.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Implementation.UI.ServerEditorForm;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.LogicalObjects.Adapters;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties;
using Melnotro.Infrastructure.Composition;
using DXP;
using DXP.EDP;
using RT_ClientServerInterface;
using RT_SysObjs;
using RT_Workspace;
using Rt_SystemDesign;
using Rt_SystemDesign.Interfaces;
using ISystemDesignServerDrawingDocument = Rt_SystemDesign.ISystemDesignServerDrawingDocument;
using DrawingDocument = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document.DrawingDocument;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.External.Edp;
using Melnotro.Designer.SystemDesign.Common.Document;
using Melnotro.Designer.SystemDesign.Common;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Tabs;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CS3009 // Base type is not CLS-compliant

namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class SystemDesignServerDocument : ServerDocument, IECO, IHighlightedDocument, IServerDocument, ISystemDesignServerDocument, ISystemDesignServerDrawingDocument, IDisposable, IUndoRedoSupport
    {
        private const string ViewDocEditor = "SystemDesignerDrawingEditor";
        /// <summary>
        /// HL_HighlightMethod_IsApplicable reports only these two methods as supported.
        /// </summary>
        private readonly THighlightMethod[] supportedCrossprobeTypes = new[] { THighlightMethod.cSELECT, THighlightMethod.cZOOM };
        /// <summary>
        /// Together with itemsToHighlight, this is the state of one highlight session: HL_Begin
        /// empties both lists and HL_Perform sends snapshots of them.
        /// </summary>
        private readonly List<HighlightMethod> highlightMethods = new List<HighlightMethod>();
        private readonly List<DrawingDocumentItem> itemsToHighlight = new List<DrawingDocumentItem>();

        private readonly IComponentCompositionService componentCompositionService;

        /// <summary>
        /// Dispose sets this to null, so members that dereference it without a null check throw if
        /// they are called after Dispose.
        /// </summary>
        private IDrawingDocumentUI drawingDocumentUi;

        /// <summary>
        /// The imported services are null until SatisfyImportsOnce runs in the constructor.
        /// </summary>
        [Import]
        private IDataSerializationService dataSerializationService;

        [Import]
        private IDrawingDocumentUiService drawingDocumentUiService;

        [Import(RequiredCreationPolicy = CreationPolicy.Shared)]
        private IInteractivePropertiesAdaptersBuilder interactivePropertiesAdaptersBuilder;

        [Import]
        private IDrawingDocumentFactory drawingDocumentFactoryService;

        public SystemDesignServerDocument(IServerModule serverModule, string kind, string fileName, IComponentCompositionService componentCompositionService)
            : base(serverModule, kind, fileName)
        {
            this.componentCompositionService = componentCompositionService;
            // Imports have to be satisfied here, because the factory and UI service fields are
            // used later in this constructor.
            componentCompositionService.SatisfyImportsOnce(this);

            // The form is created first because the view's base constructor takes the form's
            // DxpServerForm; the view is then assigned back to the form.
            drawingDocumentUi = new SdServerEditorForm(this, componentCompositionService);

            var view = new SystemDesignServerDocumentEditorView(drawingDocumentUi, ViewDocEditor, this);
            drawingDocumentUi.EditorView = view;
            AddView(view);

            var drawingDocument = drawingDocumentFactoryService.CreateEmptyDocument();
            drawingDocument.ResetCurrentPage();
            // The logical document gets its context before the UI receives the drawing document.
            drawingDocument.LogicalDocument.Context = new SystemDesignDocumentContext(componentCompositionService);
            drawingDocumentUi.SetDrawingDocument(drawingDocument);
            // The key is the document the UI now reports, and the later unregister calls use the
            // same key.
            drawingDocumentUiService.RegisterDrawingDocumentUi(drawingDocumentUi.DrawingDocument, drawingDocumentUi);
            GlobalVars.Client.BroadcastNotification(new DocumentNotification(36, this, null));
        }

        #region IECO Implementation

        /// <summary>
        /// The implementer is stored on the drawing document, so after FileLoad swaps documents the
        /// next call creates a new implementer for the loaded document. Its imports are satisfied
        /// only once, when it is created.
        /// </summary>
        private IECO EcoImplementer
        {
            get
            {
                var drawingDocument = drawingDocumentUi.DrawingDocument;
                if (drawingDocument.EcoImplementer == null)
                {
                    drawingDocument.EcoImplementer = new Eco.Implementation.EcoImplementer(drawingDocument);
                    componentCompositionService.SatisfyImportsOnce(drawingDocument.EcoImplementer);
                }
                return drawingDocument.EcoImplementer;
            }
        }

        public void DM_Begin()
        {
            EcoImplementer.DM_Begin();
        }

        public void DM_End()
        {
            EcoImplementer.DM_End();
        }

        public bool DM_AddObject(TECO_Mode argMode, IDMObject argReferenceObject)
        {
            return EcoImplementer.DM_AddObject(argMode, argReferenceObject);
        }

        public bool DM_RemoveObject(TECO_Mode argMode, IDMObject argObjectToRemove)
        {
            return EcoImplementer.DM_RemoveObject(argMode, argObjectToRemove);
        }

        public bool DM_AddMemberToObject(TECO_Mode argMode, IDMObject argReferenceMember, IDMObject argReferenceParent, IDMObject argTargetParent)
        {
            return EcoImplementer.DM_AddMemberToObject(argMode, argReferenceMember, argReferenceParent, argTargetParent);
        }

        public bool DM_RemoveMemberFromObject(TECO_Mode argMode, IDMObject argMemberObject, IDMObject argParentObject)
        {
            return EcoImplementer.DM_RemoveMemberFromObject(argMode, argMemberObject, argParentObject);
        }

        public bool DM_ChangeObject(TECO_Mode argMode, TModificationKind argKind, IDMObject argObjectToChange, IDMObject argReferenceObject, IUpdateParameterOptions argUpdateParameterOptions)
        {
            return EcoImplementer.DM_ChangeObject(argMode, argKind, argObjectToChange, argReferenceObject, argUpdateParameterOptions);
        }
        #endregion

        #region IHighlightedDocument Implementation

        /// <summary>
        /// Starts a highlight session with no methods and no items.
        /// </summary>
        public void HL_Begin()
        {
            highlightMethods.Clear();
            itemsToHighlight.Clear();
        }

        public void HL_End()
        {
            HL_Perform();
        }

        /// <summary>
        /// If the UI does not implement INavigable, the collected items and methods are not sent
        /// anywhere.
        /// </summary>
        public void HL_Perform()
        {
            (drawingDocumentUi as INavigable)?.CrossProbe(itemsToHighlight.ToArray(), highlightMethods.ToArray());
        }

        /// <summary>
        /// Duplicate methods are ignored, so adding Select twice still sends it once.
        /// </summary>
        public void HL_HighlightMethod_Add(THighlightMethod argHighlightMethod)
        {
            var highlightMethod = GetHighlightMethod(argHighlightMethod);
            if (!highlightMethods.Contains(highlightMethod))
            {
                highlightMethods.Add(highlightMethod);
            }
        }

        public void HL_HighlightMethod_Remove(THighlightMethod argHighlightMethod)
        {
            var highlightMethod = GetHighlightMethod(argHighlightMethod);
            if (highlightMethods.Contains(highlightMethod))
            {
                highlightMethods.Remove(highlightMethod);
            }
        }

        /// <summary>
        /// Every value other than cSELECT maps to Zoom, including values that
        /// HL_HighlightMethod_IsApplicable reports as unsupported.
        /// </summary>
        private static HighlightMethod GetHighlightMethod(THighlightMethod argHighlightMethod)
        {
            return argHighlightMethod == THighlightMethod.cSELECT
                ? HighlightMethod.Select
                : HighlightMethod.Zoom;
        }

        /// <summary>
        /// Clears every method, whatever argument is passed.
        /// </summary>
        public void HL_HighlightMethod_Clear(THighlightMethod argHighlightMethod)
        {
            highlightMethods.Clear();
        }

        public bool HL_HighlightMethod_IsApplicable(THighlightMethod argHighlightMethod)
        {
            return supportedCrossprobeTypes.Contains(argHighlightMethod);
        }

        /// <summary>
        /// Each typed register method passes its argument through the same lookup in
        /// RegisterItemForHighlight.
        /// </summary>
        public void HL_Register_DMObject(IDMObject argnObject)
        {
            RegisterItemForHighlight(argnObject);
        }

        public void HL_Register_NetItem(INetItem argNetItem)
        {
            RegisterItemForHighlight(argNetItem);
        }

        public void HL_Register_Net(INet argNet)
        {
            RegisterItemForHighlight(argNet);
        }

        public void HL_Register_Bus(IBus argBus)
        {
            RegisterItemForHighlight(argBus);
        }

        public void HL_Register_Part(IPart argPart)
        {
            RegisterItemForHighlight(argPart);
        }

        public void HL_Register_Component(IComponent argComponent)
        {
            RegisterItemForHighlight(argComponent);
        }

        public void HL_Register_VHDLEntity(IVHDLEntity argVHDLEntity)
        {
            RegisterItemForHighlight(argVHDLEntity);
        }

        /// <summary>
        /// Areas are ignored; nothing is registered for them.
        /// </summary>
        public void HL_Register_Area(rt_basic.TRect argnArea)
        {
        }

        /// <summary>
        /// Removes only the item that holds the logical object directly. Connection segments added
        /// for pins stay until HL_UnRegister_AllObjects or HL_Begin clears the list.
        /// </summary>
        public void HL_UnRegister_Object(IDMObject argnObject)
        {
            var logicalObject = drawingDocumentUi.DrawingDocument?.LogicalDocument?.TryToGetLogicalObjectByEdpObject(argnObject);
            if (logicalObject == null) return;
            // Takes the first item across all pages whose logical object matches.
            var item = drawingDocumentUi.DrawingDocument.Pages.SelectMany(page => page.Items).OfType<ILogicalDataHolder>().FirstOrDefault(i => i.LogicalObject == logicalObject);
            if (item != null && itemsToHighlight.Contains((DrawingDocumentItem)item))
            {
                itemsToHighlight.Remove((DrawingDocumentItem)item);
            }
        }

        public void HL_UnRegister_AllObjects()
        {
            itemsToHighlight.Clear();
        }

        /// <summary>
        /// Reports zero objects whatever has been registered; the query members below return null
        /// or false in the same way.
        /// </summary>
        public int HL_ObjectCount()
        {
            return 0;
        }

        public IDMObject HL_Objects(int argnIndex)
        {
            return null;
        }

        public void HL_SetHighlightedNet(INet argNet)
        {
        }

        public INet HL_GetHighlightedNet()
        {
            return null;
        }

        public IDMObject HL_GetLinkedObject(IDMObject argDMObject)
        {
            return null;
        }

        public bool HL_ChooseObjectGraphically(ref IDMObject argDMObject)
        {
            return false;
        }

        public bool HL_XProbeChooseObject(ref IDMObject argDMObject)
        {
            return false;
        }

        /// <summary>
        /// Maps the host object to its logical object, then to the drawing item that holds it. A
        /// pin with no holding item is shown through the connection that carries its entry.
        /// </summary>
        private void RegisterItemForHighlight(IDMObject objectForHighlight)
        {
            var logicalObject = drawingDocumentUi.DrawingDocument?.LogicalDocument?.TryToGetLogicalObjectByEdpObject(objectForHighlight);
            if (logicalObject == null) return;

            var item = drawingDocumentUi.DrawingDocument.Pages.SelectMany(page => page.Items).OfType<ILogicalDataHolder>().FirstOrDefault(i => i.LogicalObject == logicalObject);
            // The else branch runs both when no item holds the object and when its item is already
            // registered.
            if (item != null && !itemsToHighlight.Contains((DrawingDocumentItem)item))
            {
                itemsToHighlight.Add((DrawingDocumentItem)item);
            }
            else
            {
                // Only pins use the fallback; other objects with no holding item are dropped.
                var pin = logicalObject as Pin;
                if (pin == null) return;
                var entry = pin.GetEntry();
                // Uses the first connection group on any page whose module entries contain the
                // pin's entry, and adds its selection segment without a duplicate check.
                var connectionGroup = drawingDocumentUi.DrawingDocument.Pages.SelectMany(page => page.Items).OfType<ConnectionGroupDrawingDocumentItem>()
                                           .FirstOrDefault(i => i.ModuleEntries.Contains(entry));
                var connection = connectionGroup?.GetConnectionSegmentForSelection();
                if (connection != null)
                {
                    itemsToHighlight.Add(connection);
                }
            }

        }
        #endregion

        ~SystemDesignServerDocument()
        {
        }

        #region File Handling Implementation

        /// <summary>
        /// Unregisters while the UI still reports its document, then clears that document's command
        /// context and detaches it, the editor view and this server document before releasing the
        /// UI.
        /// </summary>
        public void Dispose()
        {
            drawingDocumentUiService.UnregisterDrawingDocumentUi(drawingDocumentUi.DrawingDocument);
            drawingDocumentUi.DrawingDocument?.CommandContext.Clear();
            drawingDocumentUi.SetDrawingDocument(null);
            drawingDocumentUi.EditorView = null;
            drawingDocumentUi.ServerDocument = null;
            drawingDocumentUi = null;

            GC.Collect();
        }

        /// <summary>
        /// Returns false and keeps the current document when the file does not exist. If loading or
        /// swapping fails, this document is destroyed through the server module and the exception
        /// is rethrown.
        /// </summary>
        protected override bool FileLoad()
        {
            string fileName = GetFileName();
            if (Utils.FileExists(fileName))
            {
                try
                {
                    var drawingDocument = dataSerializationService.LoadDocument(fileName);
                    drawingDocument.ResetCurrentPage();
                    drawingDocument.LogicalDocument.Context = new SystemDesignDocumentContext(componentCompositionService);
                    // The old document must be unregistered before SetDrawingDocument; after that
                    // call the UI reports the new one and the old registration could no longer be
                    // removed.
                    drawingDocumentUiService.UnregisterDrawingDocumentUi(drawingDocumentUi.DrawingDocument);
                    drawingDocumentUi.SetDrawingDocument(drawingDocument);
                    drawingDocumentUiService.RegisterDrawingDocumentUi(drawingDocumentUi.DrawingDocument, drawingDocumentUi);

                    // The loaded message is sent only after the new document is set and
                    // registered.
                    drawingDocument.Context.SendMessage(new Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Messages.DocumentLoadedMessage(this, drawingDocument));
                }
                catch (Exception)
                {
                    GetServerModule()?.DestroyDocument(this);
                    throw;
                }
                return true;
            }
            return false;
        }

        protected override bool FileSave(string argKind)
        {
            // Only these three kind strings change the document kind; any other kind keeps the
            // current one.
            if (argKind == "Melnotro Sheet Templates")
            {
                drawingDocumentUi.DrawingDocument.DocumentKind = DrawingDocumentKind.SheetTemplate;
            }
            else if (argKind == "Melnotro Multi-board Schematic Document Templates")
            {
                drawingDocumentUi.DrawingDocument.DocumentKind = DrawingDocumentKind.DocumentTemplate;
            }
            else if (argKind == "Melnotro Multi-board Schematic")
            {
                drawingDocumentUi.DrawingDocument.DocumentKind = DrawingDocumentKind.RegularDocument;
            }

            // Template kinds return false without writing a file. For example, "Melnotro Sheet
            // Templates" sets SheetTemplate and stops here, and the kind stays changed.
            if (drawingDocumentUi.DrawingDocument.DocumentKind == DrawingDocumentKind.SheetTemplate || drawingDocumentUi.DrawingDocument.DocumentKind == DrawingDocumentKind.DocumentTemplate)
            {
                return false;
            }

            // FileMode.Create truncates an existing file, and running editors are cancelled before
            // the document is serialized into it.
            using (var fileStream = new FileStream(GetFileName(), FileMode.Create, FileAccess.Write))
            {
                drawingDocumentUi.Editing?.CancelRunningEditors();
                dataSerializationService.SaveDocument(drawingDocumentUi.DrawingDocument, fileStream);
            }
            // The modified flag is cleared only after the stream is closed; if serialization
            // throws, the flag stays set.
            drawingDocumentUi.DrawingDocument.IsModified = false;
            return true;
        }

        public ISdDocument GetData()
        {
            return drawingDocumentUi.DrawingDocument.LogicalDocument.GetAdapter<ISdDocument>();
        }

        public IDrawingPrimitive[] GetSelectedDrawingObjects()
        {
            // When there is no editing object, an empty selection is passed, so the result is an
            // empty array.
            return interactivePropertiesAdaptersBuilder.GetAdapters(drawingDocumentUi, drawingDocumentUi?.Editing?.SelectedItems ?? new DrawingDocumentItem[0]).ToArray();
        }

        public IDrawingDocument GetCurrentDocument()
        {
            return interactivePropertiesAdaptersBuilder.GetDocumentAdapter(drawingDocumentUi);
        }

        /// <summary>
        /// The base state is updated first; only closing (true) unregisters the drawing document.
        /// </summary>
        public override void SetBeingClosed(bool argValue)
        {
            base.SetBeingClosed(argValue);
            if (argValue)
            {
                drawingDocumentUiService.UnregisterDrawingDocumentUi(drawingDocumentUi.DrawingDocument);
            }
        }

        /// <summary>
        /// File names ending in ".$$$" go only to the base class. For example, "a.$$$" leaves the
        /// drawing document's file name unchanged.
        /// </summary>
        public override string SetFileName(string argFileName)
        {
            if(!argFileName.EndsWith(".$$$"))
            {
                drawingDocumentUi.DrawingDocument.FileName = argFileName;
            }
            return base.SetFileName(argFileName);
        }

        /// <summary>
        /// Only setting the flag to true updates the modified date stored for the current file
        /// name.
        /// </summary>
        public override void SetModified(bool argValue)
        {
            base.SetModified(argValue);

            if (argValue)
            {
                EdpHelper.UpdateDocumentModifiedDate(GetFileName());
            }
        }

        #endregion

        /// <summary>
        /// Command names that the host uses for undo and redo on this document.
        /// </summary>
        public string GetCommandName_Undo()
        {
            return "SystemDesigner:Undo";
        }

        public string GetCommandName_Redo()
        {
            return "SystemDesigner:Redo";
        }
    }
}
