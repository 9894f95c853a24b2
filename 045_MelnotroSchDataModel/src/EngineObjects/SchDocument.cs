using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Melnotro.Edp.Classes;
using Melnotro.Edp.Classes.Utils;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Preferences;
using Melnotro.Sch.DataModel.Utils;
using Basic;
using DXP;
using RT_ClientServerInterface;
using RT_LogicalDocument;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using RT_Workspace;
using rt_basic;
using Rt_Schematic;
using SCHInterfaces;
using Consts = Rt_Schematic.Consts;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    /// <summary>
    /// This is the schematic document. It has all the elements of a parametrized group, a graphical object and a nestable container.
    /// </summary>
    public partial class SchDocument : SchParametrizedGroup, ISchDocument, IReadonlySupportDocument, ISch_Document
    {
        #region private vars

        /// <summary>
        /// Compared against `Guid.ToString()`, which yields lowercase hyphenated text, so this
        /// constant must stay lowercase for the match in `SupportsObject` to succeed.
        /// </summary>
        private const string IUnknownGuidString = "00000000-0000-0000-c000-000000000046";
        /// <summary>
        /// Owner as handed to `SetOwner`; kept even when it lacks the schematic document interface,
        /// so `HasServerDocument` and `PostProcess_Import_FromUser` can still use it.
        /// </summary>
        private IServerDocument serverDocumentBasic;
        /// <summary>
        /// Same owner seen through the schematic interface; stays null when the owner lacks that
        /// interface, and every view or document-name lookup then falls back or returns early.
        /// </summary>
        private ISCH_DocumentInterface serverDocument;
        /// <summary>
        /// Created lazily by `GetState_ViewNotifier` and disposed in `DestroyObject`; `SetOwner`
        /// forwards a new owner to it only if it already exists.
        /// </summary>
        private ViewNotifier viewNotifier;
        private ISelectedObjects selectedObjects;
        private ISchExpressionManager expressionManager;
        private ISch_SelectionFilter selectionFilter;
        /// <summary>
        /// Native handle from the helper; `IntPtr.Zero` means not yet created, and `DestroyObject`
        /// frees it through the helper rather than through COM release.
        /// </summary>
        private IntPtr expressionEngine;

        /// <summary>
        /// Stored only for reading back; nothing here derives sheet sizes from it.
        /// </summary>
        private string customSheetStyle;
        /// <summary>
        /// Sheet size, zones and margin form a cache that `Update_SheetStyle` overwrites, and
        /// `GetState_OwnBoundingRectangle` calls that on every call, so values set directly through
        /// the setters last only until the next recalculation.
        /// </summary>
        private int sheetSizeX;
        private int sheetSizeY;
        private int sheetZonesX;
        private int sheetZonesY;
        private int sheetMarginWidth;
        /// <summary>
        /// Set by `Navigate_MaskList` and `SetState_ObjectsDisableState`, cleared by
        /// `SetState_Default`; only read back through `GetState_IsMasked`.
        /// </summary>
        private bool isMasked;

        private string activePage;

        /// <summary>
        /// Plain flag that loading code sets and reads; nothing in this class acts on it.
        /// </summary>
        private bool modifiedInLoad;

        /// <summary>
        /// Fallback name, used by `GetState_DocumentName` only while no schematic server document
        /// is attached.
        /// </summary>
        private string documentName;
        private bool successfullyLoaded;
        /// <summary>
        /// Holds whatever minor version the loader reports; only echoed back by
        /// `GetState_MinorVersion`.
        /// </summary>
        private int minorVersion;

        /// <summary>
        /// Cached lookup result from `UpdateVaultNameFromGUID`; it is not refreshed when the
        /// release vault GUID changes.
        /// </summary>
        private string releaseVaultName;

        /// <summary>
        /// Static counter shared by every instance; only ever advanced with
        /// `Interlocked.Increment`, so ids are unique within the process and start at 1.
        /// </summary>
        private static int globalSchDocId = 0;
        
        /// <summary>
        /// Key under which this instance sits in the factory's documents map; the same key is used
        /// to remove it in `DestroyObject`.
        /// </summary>
        private readonly int schDocId;

        /// <summary>
        /// Sole source of editability: `GetState_IsEditable` returns its inverse and `SetReadOnly`
        /// writes it directly.
        /// </summary>
        private bool forcedReadonly;

        /// <summary>
        /// Typed view of the data object, shadowing the base member so callers get
        /// document-specific accessors; it must be kept in step with the base through
        /// `SetDataObject`.
        /// </summary>
        SchDataDocument DataObject { get; set; }

        #endregion

        #region constructors/destructors
        /// <summary>
        /// Tailored constructor for SchDocument.
        /// </summary>
        public SchDocument(SchDataDocument dataObject)
            : base(dataObject)
        {
            // If no DataObject is passed into the constructor , then 
            // DataObject should already have been set by the root base-ctor
            DataObject = dataObject ?? base.DataObject as SchDataDocument;
            // The atomic increment keeps ids distinct even when documents are created on several
            // threads; the new id is then used as the registry key.
            schDocId = System.Threading.Interlocked.Increment(ref globalSchDocId);
            // `TryAdd` leaves the map unchanged if the key already exists, and ids are unique, so
            // every constructed document gets exactly one registry entry until `DestroyObject`
            // removes it.
            ObjectsFactory.Instance.DocumentsMap.TryAdd(this.schDocId, this);
        }
        
        /// <summary>
        /// Replaces the data object on both the base and this typed property; skipping either half
        /// would make base-class logic and the accessors here read different objects.
        /// </summary>
        public void SetDataObject(SchDataDocument dataObject)
        {
            base.SetDataObject(dataObject);
            DataObject = dataObject;            
        }

        /// <summary>
        /// Per-document cache of underline colours, filled on demand by
        /// `Get_UnderlineColorForDrawing` and emptied by `ResetNetColorsCache`.
        /// </summary>
        private readonly NetColorsCache netColorsCache = new NetColorsCache();

        /// <summary>
        /// Two-step release for helper-created wrappers: the helper frees its side first, then the
        /// COM reference is dropped. Null input is ignored.
        /// </summary>
        private void FreeWrapper(object wrapper)
        {
            if (wrapper != null)
            {
                SchDataModel.Instance.Helper.FreeWrapper(wrapper);
                ComObjectReleaser.ReleaseComObject(wrapper);
            }
        }

        /// <summary>
        /// Tear-down order: leave the registry first so lookups by id stop finding this instance,
        /// then release each lazily created helper and null its field so a later getter would build
        /// a fresh one, and call the base last.
        /// </summary>
        public override void DestroyObject()
        {
            ISch_Document trash;
            ObjectsFactory.Instance.DocumentsMap.TryRemove(this.schDocId, out trash);

            viewNotifier?.Dispose();
            viewNotifier = null;

            FreeWrapper(selectedObjects);
            selectedObjects = null;

            FreeWrapper(expressionManager);
            expressionManager = null;

            if (selectionFilter != null)
            {
                ComObjectReleaser.ReleaseComObject(selectionFilter);
                selectionFilter = null;
            }

            // The expression engine is a raw handle, not a COM object, so it goes back through the
            // helper's `FreeObject` and is reset to zero to mark it gone.
            if (expressionEngine != IntPtr.Zero)
            {
                SchDataModel.Instance.Helper.FreeObject(expressionEngine);
                expressionEngine = IntPtr.Zero;
            }

            // Only the schematic-interface reference is released here; `serverDocumentBasic` is
            // left as is.
            if (serverDocument != null)
            {
                ComObjectReleaser.ReleaseComObject(serverDocument);
                serverDocument = null;
            }

            base.DestroyObject();
        }
        #endregion

        #region Interface methods

        /// <summary>
        /// Get the object id of this schematic object.
        /// </summary>
        public override TObjectId GetState_ObjectId()
        {
            return TObjectId.eSheet;
        }

        /// <summary>
        /// Returns null when the global workspace is missing or of another type; every caller
        /// guards the result with `?.`.
        /// </summary>
        private IWorkspace GetWorkspace()
        {
            return GlobalVars.DXPWorkSpace as IWorkspace;
        }

        /// <summary>
        /// Set the object to its default state.
        /// </summary>
        public override void SetState_Default(TUnitSystem unit, bool isNewObject, bool byDataObject)
        {
            // Base defaults first; `SetDefaultDataFormat` then fills the data format only if it is
            // still empty and a server document is attached, then the local-only fields are reset.
            base.SetState_Default(unit, isNewObject, byDataObject);
            SetDefaultDataFormat();

            this.activePage = string.Empty;
            this.isMasked = false;
            this.modifiedInLoad = false;
            this.releaseVaultName = string.Empty;
        }

        /// <summary>
        /// Runs only when a schematic server document exists and the data format is empty, so a
        /// format already loaded from file is never replaced. Window kind 2 picks the library
        /// format string; any other kind picks the sheet format.
        /// </summary>
        private void SetDefaultDataFormat()
        {
            if (serverDocument != null && string.IsNullOrEmpty(DataObject.GetDataFormat()))
            {
                var localWindowKind = serverDocument.GetLocalWindowKind();

                if (localWindowKind == 2)
                {
                    // library document
                    DataObject.SetDataFormat("Advanced Schematic binary library v5.0 (*.lib)");
                }
                else
                {
                    DataObject.SetDataFormat("Advanced Schematic binary v5.0 (*.sch)");
                }
            }
        }

        public void SetState_DocumentBorderStyle(TSheetDocumentBorderStyle value)
        {
            DataObject.SetDocumentBorderStyle(value);
        }

        /// <summary>
        /// Only cached locally; unlike the sheet style it is not written into `DataObject`.
        /// </summary>
        public void SetState_CustomSheetStyle(string value)
        {
            this.customSheetStyle = value;
        }

        public void SetState_SheetStyle(TSheetStyle value)
        {
            DataObject.SetSheetStyle(value);
        }

        public void SetState_WorkspaceOrientation(TSheetOrientation value)
        {
            DataObject.SetWorkspaceOrientation(value);
        }

        public void SetState_TitleBlockOn(bool value)
        {
            DataObject.SetTitleBlockOn(value);
        }

        public void SetState_ReferenceZonesOn(bool value)
        {
            DataObject.SetReferenceZonesOn(value);
        }

        public void SetState_BorderOn(bool value)
        {
            DataObject.SetBorderOn(value);
        }

        public void SetState_UseCustomSheet(bool value)
        {
            DataObject.SetUseCustomSheet(value);
        }

        public void SetState_CustomX(int value)
        {
            DataObject.SetCustomX(value);
        }

        public void SetState_CustomY(int value)
        {
            DataObject.SetCustomY(value);
        }

        public void SetState_CustomXZones(int value)
        {
            DataObject.SetCustomXZones(value);
        }

        public void SetState_CustomYZones(int value)
        {
            DataObject.SetCustomYZones(value);
        }

        public void SetState_CustomMarginWidth(int value)
        {
            DataObject.SetCustomMarginWidth(value);
        }

        public void SetState_SnapGridOn(bool value)
        {
            DataObject.SetSnapGridOn(value);
        }

        /// <summary>
        /// Enforces a floor on the snap grid: a request of 50000 is stored as 100000, while 250000
        /// passes through unchanged.
        /// </summary>
        public void SetState_SnapGridSize(int value)
        {
            if (value < 100000)
            {
                value = 100000;
            }
            DataObject.SetSnapGridSize(value);
        }

        public void SetState_VisibleGridOn(bool value)
        {
            DataObject.SetVisibleGridOn(value);
        }

        public void SetState_VisibleGridSize(int value)
        {
            DataObject.SetVisibleGridSize(value);
        }

        public virtual void SetState_HotSpotGridOn(bool value)
        {
            DataObject.SetHotSpotGridOn(value);
        }

        public void SetState_HotSpotGridSize(int value)
        {
            DataObject.SetHotSpotGridSize(value);
        }

        /// <summary>
        /// Second spelling of `SetState_HotSpotGridOn`; both write the same data-object field, but
        /// only the other one is virtual.
        /// </summary>
        public void SetState_HotspotGridOn(bool value)
        {
            DataObject.SetHotSpotGridOn(value);
        }

        public void SetState_HotspotGridSize(int value)
        {
            DataObject.SetHotSpotGridSize(value);
        }

        public void SetState_ShowTemplateGraphics(bool value)
        {
            DataObject.SetShowTemplateGraphics(value);
        }

        public void SetState_TemplateFileName(string value)
        {
            DataObject.SetTemplateFileName(value);
        }

        /// <summary>
        /// Info: This method cannot directly set the property value. We need to decide what 'sheet style' the user wants
        /// before processing this value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetState_SheetSizeX(int value)
        {
            this.sheetSizeX = value;
        }

        /// <summary>
        /// Info: This method cannot directly set the property value. We need to decide what 'sheet style' the user wants
        /// before processing this value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetState_SheetSizeY(int value)
        {
            this.sheetSizeY = value;
        }

        /// <summary>
        /// Info: This method cannot directly set the property value. We need to decide what 'sheet style' the user wants
        /// before processing this value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetState_SheetZonesX(int value)
        {
            this.sheetZonesX = value;
        }

        /// <summary>
        /// Info: This method cannot directly set the property value. We need to decide what 'sheet style' the user wants
        /// before processing this value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetState_SheetZonesY(int value)
        {
            this.sheetZonesY = value;
        }

        /// <summary>
        /// Info: This method cannot directly set the property value. We need to decide what 'sheet style' the user wants
        /// before processing this value.
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetState_SheetMarginWidth(int value)
        {
            this.sheetMarginWidth = value;
        }

        public void SetState_SystemFont(int value)
        {
            DataObject.SetSystemFont(value);
        }

        public void SetState_LoadFormat(string value)
        {
            DataObject.SetDataFormat(value);
        }

        /// <summary>
        /// Local-only value; nothing in this class uses it beyond the getter.
        /// </summary>
        public void SetState_ActivePage(string value)
        {
            this.activePage = value;
        }

        public void SetState_IsMasked(bool value)
        {
            this.isMasked = value;
        }

        public void SetState_Unit(TUnit value)
        {
            DataObject.SetDisplayUnit(value);
        }

        public void SetState_ModifiedInLoad(bool value)
        {
            this.modifiedInLoad = value;
        }

        public virtual void SetState_ReleaseVaultGUID(string value)
        {
            DataObject.SetReleaseVaultGUID(value);
        }

        public void SetState_DocumentName(string value)
        {
            this.documentName = value;
        }

        public void SetState_SuccessfullyLoaded(bool value)
        {
            this.successfullyLoaded = value;
        }

        public void SetState_InFileLoad(bool value)
        {
            DataObject.SetIsLoading(value);
        }

        public void SetState_MinorVersion(int value)
        {
            this.minorVersion = value;
        }

        /// <summary>
        /// Get the release item version.
        /// </summary>
        public string GetState_ReleaseItemGUID()
        {
            return DataObject.GetReleaseItemGUID();
        }

        /// <summary>
        /// Gets the item revision GUID on the document level.
        /// </summary>
        public string GetState_ItemRevisionGUID()
        {
            return DataObject.GetItemRevisionGUID();
        }

        /// <summary>
        /// Set the release item version.
        /// </summary>
        public void SetState_ReleaseItemGUID(string value)
        {
            DataObject.SetReleaseItemGUID(value);
        }

        /// <summary>
        /// Sets the item revision GUID on document level.
        /// </summary>
        public void SetState_ItemRevisionGUID(string value)
        {
            DataObject.SetItemRevisionGUID(value);
        }

        /// <summary>
        /// Get the release vault GUID.
        /// </summary>
        public string GetState_ReleaseVaultGUID()
        {
            return DataObject.GetReleaseVaultGUID();
        }

        /// <summary>
        /// A live server document wins over the cached `documentName`, so the name tracks renames
        /// once `SetOwner` has attached one.
        /// </summary>
        public string GetState_DocumentName()
        {
            if (serverDocument != null)
            {
                return serverDocument.GetDocumentName();
            }
            return this.documentName;
        }

        public TSheetDocumentBorderStyle GetState_DocumentBorderStyle()
        {
            return DataObject.GetDocumentBorderStyle();
        }

        public string GetState_CustomSheetStyle()
        {
            return this.customSheetStyle;
        }

        public TSheetStyle GetState_SheetStyle()
        {
            return DataObject.GetSheetStyle();
        }

        public TSheetOrientation GetState_WorkspaceOrientation()
        {
            return DataObject.GetWorkspaceOrientation();
        }

        public bool GetState_TitleBlockOn()
        {
            return DataObject.GetTitleBlockOn();
        }

        public bool GetState_ReferenceZonesOn()
        {
            return DataObject.GetReferenceZonesOn();
        }

        public bool GetState_BorderOn()
        {
            return DataObject.GetBorderOn();
        }

        public bool GetState_UseCustomSheet()
        {
            return DataObject.GetUseCustomSheet();
        }

        public int GetState_CustomX()
        {
            return DataObject.GetCustomX();
        }

        public int GetState_CustomY()
        {
            return DataObject.GetCustomY();
        }

        public int GetState_CustomXZones()
        {
            return DataObject.GetCustomXZones();
        }

        public int GetState_CustomYZones()
        {
            return DataObject.GetCustomYZones();
        }

        public int GetState_CustomMarginWidth()
        {
            return DataObject.GetCustomMarginWidth();
        }

        public bool GetState_SnapGridOn()
        {
            return DataObject.GetSnapGridOn();
        }

        public int GetState_SnapGridSize()
        {
            return DataObject.GetSnapGridSize();
        }

        public bool GetState_VisibleGridOn()
        {
            return DataObject.GetVisibleGridOn();
        }

        public int GetState_VisibleGridSize()
        {
            return DataObject.GetVisibleGridSize();
        }

        public virtual bool GetState_HotspotGridOn()
        {
            return DataObject.GetHotSpotGridOn();
        }

        public int GetState_HotspotGridSize()
        {
            return DataObject.GetHotSpotGridSize();
        }

        public bool GetState_ShowTemplateGraphics()
        {
            return DataObject.GetShowTemplateGraphics();
        }

        public string GetState_TemplateFileName()
        {
            return DataObject.GetTemplateFileName();
        }

        public int GetState_SheetSizeX()
        {
            return this.sheetSizeX;
        }

        public int GetState_SheetSizeY()
        {
            return this.sheetSizeY;
        }

        public int GetState_SheetZonesX()
        {
            return this.sheetZonesX;
        }

        public int GetState_SheetZonesY()
        {
            return this.sheetZonesY;
        }

        public int GetState_SheetMarginWidth()
        {
            return this.sheetMarginWidth;
        }

        public int GetState_SystemFont()
        {
            return DataObject.GetSystemFont();
        }

        public string GetState_LoadFormat()
        {
            return DataObject.GetDataFormat();
        }

        public string GetState_ActivePage()
        {
            return this.activePage;
        }

        public bool GetState_IsMasked()
        {
            return this.isMasked;
        }

        public TUnit GetState_Unit()
        {
            return DataObject.GetDisplayUnit();
        }

        /// <summary>
        /// This method only instanced ViewNotifier object. The drawing is made by [TSchematicView] 
        /// </summary>
        public IViewNotifier GetState_ViewNotifier()
        {
            // Built on first use through the overridable `GetViewNotifier`; many navigation, zoom
            // and lock calls go through this getter, so they create the notifier as a side effect.
            if (viewNotifier == null)
            {
                viewNotifier = GetViewNotifier();
            }

            return viewNotifier;
        }

        /// <summary>
        /// Returns wrapper to [ISelectedObjects] 
        /// </summary>
        public ISelectedObjects GetState_SelectedObjects()
        {
            // Lazily wraps this document; the same instance is returned afterwards until
            // `DestroyObject` frees it.
            return selectedObjects ?? (selectedObjects = new SelectedObjects(this));
        }

        public IntPtr GetState_ExpressionEngine()
        {
            // The helper creates the engine once per document; later calls return the same handle
            // until `DestroyObject` frees it.
            if (expressionEngine == IntPtr.Zero)
            {
                expressionEngine = SchDataModel.Instance.Helper.Document_CreateExpressionEngine(this);
            }

            return expressionEngine;
        }

        public TUnitSystem GetState_UnitSystem()
        {
            // The unit system is derived from the display unit each time rather than stored, so
            // changing the unit changes the tolerance returned below.
            return DataObject.GetDisplayUnit().GetUnitSystem();
        }

        /// <summary>
        /// Get the internal tolerance for the unit system of the document.
        /// </summary>
        public int GetState_InternalTolerance()
        {
            var system = GetState_UnitSystem();
            // Looks the tolerance up in a constant table indexed by the current unit system.
            return Consts.cSchInternalTolerance[system];
        }

        public bool GetState_ModifiedInLoad()
        {
            return this.modifiedInLoad;
        }

        /// <summary>
        /// Same value as `GetState_ReleaseVaultGUID`; the two differ only in the casing of the
        /// name.
        /// </summary>
        public string GetState_ReleasevaultGUID()
        {
            return DataObject.GetReleaseVaultGUID();
        }

        public string GetState_ReleaseVaultName()
        {
            return releaseVaultName;
        }

        public bool GetState_SuccessfullyLoaded()
        {
            return this.successfullyLoaded;
        }

        public bool GetState_InFileLoad()
        {
            return DataObject.GetIsLoading();
        }

        #endregion

        /// <summary>
        /// Returns an empty rectangle when no schematic server document or view exists. The wrapper
        /// ties the view reference to the server document so it is released when the using block
        /// ends.
        /// </summary>
        public TCoordRect Graphical_VirtualRectangle()
        {
            ISCH_GraphicalViewInterface graphicalView = serverDocument?.GetFirstGraphicalView();
            if (graphicalView == null)
            {
                return new TCoordRect();
            }

            using (ComWrapperExt<ISCH_GraphicalViewInterface> wrapper = new ComWrapperExt<ISCH_GraphicalViewInterface>(graphicalView, serverDocument))
            {
                return graphicalView.GetState_VirtualRect().MyRectToCoordRect();
            }
        }

        /// <summary>
        /// Bounding box of all selected children, computed by a fresh calculator on each call.
        /// </summary>
        public TCoordRect BoundingRectangle_Selected()
        {
            BrAllSelectedChildren boundingRectangle = new BrAllSelectedChildren(this);
            return boundingRectangle.Calculate();
        }

        /// <summary>
        /// Only containers that also implement `IBasicContainer` are registered; anything else is
        /// silently ignored, and the same applies to unregistering.
        /// </summary>
        public void RegisterSchObjectInContainer(ISch_BasicContainer container)
        {
            if (container is IBasicContainer containerIntf)
            {
                I_RegisterInDocument(containerIntf);
            }
        }

        public void UnRegisterSchObjectFromContainer(ISch_BasicContainer container)
        {
            if (container is IBasicContainer containerIntf)
            {
                I_UnRegisterFromDocument(containerIntf);
            }
        }

        /// <summary>
        /// Returns a reference zone only for graphical objects owned by this very document; foreign
        /// or non-graphical containers yield an empty string. The zone is computed from the
        /// object's location against the server document's sheet layout.
        /// </summary>
        public string ObjectReferenceZone(ISch_BasicContainer container)
        {
            IGraphicalObject obj = container as IGraphicalObject;
            if (obj != null)
            {
                ISchDocument doc = obj.GetOwnerDocumentExt();

                if ((doc != null) && (this == doc))
                {
                    TLocation loc = obj.GetState_Location();

                    return DocumentUtils.GetReferenceZone(serverDocument, loc.X, loc.Y);
                }
            }
            return string.Empty;
        }

        public void RedrawToDC(IntPtr dC, int printKind, int printWhat)
        {
            SchDataModel.Instance.Helper.Document_RedrawToDC(this, dC, printKind, printWhat);
        }

        public void UnregisterAndFreeAllConnectionLines()
        {
            UnregisterAndFreeAllObjectsOfKind(TObjectId.eConnectionLine);
        }

        /// <summary>
        /// Each object of the given kind is detached from the document and reported to the view as
        /// deleted. A single zoom redraw follows at the end, even when nothing matched.
        /// </summary>
        public void UnregisterAllObjectsOfKind(ISafeInterfaceList list, TObjectId objectId)
        {
            foreach (IGraphicalObject obj in list.GetItems<IGraphicalObject>())
            {
                if (obj.GetState_ObjectId() == objectId)
                {
                    RemoveContainedObject(obj);
                    GetState_ViewNotifier().Notify_DeleteGrafObject(obj);
                }
            }

            GetState_ViewNotifier().Notify_ZoomRedraw(); //visual state
        }

        /// <summary>
        /// Collects matching objects into a separate list before removing them, so removal does not
        /// alter the collection being walked.
        /// </summary>
        public void UnregisterAndFreeAllObjectsOfKind(TObjectId objectId)
        {
            ISafeInterfaceList objList = GetAllObjectsOfKind(objectId);
            UnregisterAllObjectsOfKind(objList, objectId);
        }

        /// <summary>
        /// Lock and unlock go through the view notifier and are meant to be paired; the notifier is
        /// created on demand if it does not exist yet.
        /// </summary>
        public void LockViewUpdate()
        {
            GetState_ViewNotifier().LockNotifications();
        }

        public void UnLockViewUpdate()
        {
            GetState_ViewNotifier().UnLockNotifications();
        }

        /// <summary>
        /// Activates the logical document first when the server document supports it, then clears
        /// physical-view overrides through `UpdateDisplayForLogicalSheet`.
        /// </summary>
        public void SwitchToEditorView()
        {
            if (serverDocument is ILogicalDocument logicalDocument)
            {
                logicalDocument.SetLogicalDocumentAsActive();
            }
            UpdateDisplayForLogicalSheet();
        }

        public ISch_HitTest CreateHitTest(THitTestMode testMode, TLocation location)
        {
            return SchDataModel.Instance.Helper.Document_CreateHitTest(this, testMode, location);
        }

        /// <summary>
        /// On return the caller's reference holds the loaded component, or null when loading fails
        /// or the object is not a component; only a successfully loaded component gets its size
        /// computed and is added to this document.
        /// </summary>
        public void PlaceSchComponent(string libraryPath, string libRef, ref ISch_Component schObject)
        {
            schObject = SchLibQuickReader.CreateAndLoadComponentFromLibrary(libRef, libraryPath) as ISch_Component;
            if (schObject == null)
                return;
            schObject.SetState_xSizeySize();
            AddContainedObject(schObject as ISchComponent);
        }

        public void CreateLibraryFromProject(bool libToProject, string fileName, bool runQuiet)
        {
            SchDataModel.Instance.Helper.Document_CreateLibraryFromProject(this, libToProject, fileName, runQuiet);
        }

        /// <summary>
        /// The virtual world is sized from `GetState_OwnBoundingRectangle`, which already refreshes
        /// the sheet style; grid and font settings are then pushed to the view, and the sheet cache
        /// is refreshed once more.
        /// </summary>
        public void UpdateDocumentProperties()
        {
            SetVirtualWorldToWorkspaceSize();
            UpdateEnvironmentVariables();
            Update_SheetStyle();
        }

        public bool ChooseLocationInteractively(ref TLocation location, string prompt)
        {
            return SchDataModel.Instance.Helper.Document_ChooseLocationInteractively(ref location, prompt);
        }

        public bool ChooseRectangleInteractively(ref TCoordRect rect, string prompt1, string prompt2)
        {
            return SchDataModel.Instance.Helper.Document_ChooseRectangleInteractively(ref rect, prompt1, prompt2);
        }

        /// <summary>
        /// Sums the view's context-menu counts over each object kind in the set; returns 0 when
        /// there is no view.
        /// </summary>
        public int CountContextMenuObjects(ref TObjectSet objectSet)
        {
            int objectCount = 0;

            var graphicalView = serverDocument?.GetFirstGraphicalView();
            if (graphicalView == null)
            {
                return objectCount;
            }

            using (new ComWrapperExt<ISCH_GraphicalViewInterface>(graphicalView, serverDocument))
            {
                foreach (var possibleObject in objectSet.GetValues())
                {
                    objectCount += graphicalView.GetState_ContextMenuObjectsCount(possibleObject);
                }
            }

            return objectCount;
        }

        /// <summary>
        /// Unlike most view helpers here, this reads the server document without a null check
        /// before asking for its first view; it returns null only when that view is missing.
        /// </summary>
        public ISch_HitTest PopupMenuHitTest()
        {
            ISCH_DocumentInterface documentInterface = ServerDocument();
            ISCH_GraphicalViewInterface graphicalView = documentInterface.GetFirstGraphicalView();
            if (graphicalView == null)
            {
                return null;
            }

            using (new ComWrapperExt<ISCH_GraphicalViewInterface>(graphicalView, documentInterface))
            {
                return graphicalView.GetPopupMenuHitTest() as ISch_HitTest;
            }
        }

        /// <summary>
        /// Prompts with the current electrical grid size as the starting value and stores the new
        /// size only if the user confirms; the result tells whether the value changed.
        /// </summary>
        public bool Import_FromUser_ElectricalGrid()
        {
            int temp = DataObject.GetHotSpotGridSize();

            bool result = SchDataModel.Instance.Helper.GetCoord(ref temp, GetState_Unit(), "Choose an electrical grid size");
            if (result)
            {
                DataObject.SetHotSpotGridSize(temp);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Align a coordinate to the closest up grid line taking into account the status of the grids.
        /// </summary>
        public int GridCoordinateUp(int coord)
        {
            if (GetState_SnapGridOn())
            {
                coord = coord.AlignToGridIncrease(GetState_SnapGridSize());
            }
            else if (GetState_VisibleGridOn())
            {
                coord = coord.AlignToGridIncrease(GetState_VisibleGridSize());
            }
            return coord;
        }

        /// <summary>
        /// Align a coordinate to the closest grid line taking into account the status of the grids.
        /// </summary>
        public int GridCoordinateClosest(int coord)
        {
            if (GetState_SnapGridOn())
            {
                coord = coord.AlignToGridClosest(GetState_SnapGridSize());
            }
            else if (GetState_VisibleGridOn())
            {
                coord = coord.AlignToGridClosest(GetState_VisibleGridSize());
            }
            return coord;
        }

        /// <summary>
        /// Searches wire-type objects at any depth and returns the first whose underline colour
        /// matches exactly, or null when none does.
        /// </summary>
        public IWire GetFirstUnderlinedWire(uint underlineColor)
        {
            return DataObject.GetObjects<IWire>(TLookupDepth.eAnyChild, RtSchematicExt.WireObjectsSet).FirstOrDefault(g => g.GetState_UnderlineColor() == underlineColor);
        }

        /// <summary>
        /// Nudges the whole selection by one grid step and refreshes hot-spot highlighting. Order
        /// matters: stationary hot spots are collected while the selection is excluded, then the
        /// selection is moved and its own spots are collected, so each moved spot can be matched
        /// against unmoved geometry. The hot-spot arrays are process-wide singletons, which is why
        /// they are reset both before and after.
        /// </summary>
        public void MoveSelectionByIncrement(TCursorMove direction, bool shiftPressed, ISCH_GraphicalViewInterface graphicalInterface)
        {
            // See `CalculateIncrementForMoveSelection`: for example, right with a 100000 snap grid
            // and Shift held gives dx = 1000000 and dy = 0.
            CalculateIncrementForMoveSelection(direction, shiftPressed, out int dx, out int dy);

            BrAllSelectedObjectsAndTheirChildrenForPainting boundingRect = new BrAllSelectedObjectsAndTheirChildrenForPainting(this);
            // Measured before any object moves, so the clamping below uses the selection's
            // original extent.
            TCoordRect objectRect = boundingRect.Calculate();

            // Delete orthogonal connection data for wires and sheets, because they might need to
            // re-ortho themselves from scratch
            if (this is ISheet thisSheet)
            {
                // Connection points inside the selected area get their object count zeroed, so
                // they are recomputed after the move instead of keeping stale data.
                IConnectionsArray wcArray = thisSheet.GetState_WireConnections();
                foreach (IConnection connection in wcArray.GetState_ConnectionsCount().GetObjects(wcArray.GetState_Connection))
                {
                    // Remove any connection point that's in the selected range
                    if (connection.GetState_Location().LocationInsideRect(objectRect))
                    {
                        connection.SetState_ObjectsCount(0);
                    }
                }

                // Clamps the offset so the selection stays on the sheet. With a sheet width of
                // 1000, Right at 950 and dx = 100, dx becomes 50; with Left at 30 and dx = -100,
                // dx becomes -30. The vertical pair works the same way using Top and Bottom.
                if (objectRect.Right + dx > this.sheetSizeX)
                {
                    dx = this.sheetSizeX - objectRect.Right;
                }

                if (objectRect.Left + dx < 0)
                {
                    dx = -objectRect.Left;
                }

                if (objectRect.Top + dy > this.sheetSizeY)
                {
                    dy = this.sheetSizeY - objectRect.Top;
                }

                if (objectRect.Bottom + dy < 0)
                {
                    dy = -objectRect.Bottom;
                }
            }

            //We have to clear the object's spots matrices, because we will calculate new spots 
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedGridSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_MainHotSpots().Reset();

            //We need re-calculate all document spots, we will test any selected spot with that to know what objects we should leave selected
            HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().Reset();

            //We will save the selected object spots using this matrix, we will test any of these spot with all the document spots to know if this spot is being used by other object or not
            HotSpotArrayFactory.Instance.HotSpotArray_Object().Reset();

            // This local shadows the field with the lazily created selection wrapper; it is walked
            // by index in each pass below.
            ISelectedObjects selectedObjects = GetState_SelectedObjects();

            // Optional: when no robot manager is registered, the begin and end invalidation
            // broadcasts are skipped but the move still happens.
            IRobotManager robotManager = IoCProvider.ResolveOptional<IRobotManager>();

            var preferences = SchDataPreferences.Instance;

            //Before any modification we need to check if there is a locked object
            foreach (IGraphicalObject graphicalObject in selectedObjects.Count().GetObjects(selectedObjects.At))
            {
                if (graphicalObject.GetState_GraphicallyLocked() || IsLockedPin(graphicalObject) /*Only for component pins*/)
                {
                    // if protect objects locked in current document (Preferences> System> Graphical Edit)
                    if (preferences.GetProtectGraphicallyLockedObjects())
                    {
                        return;
                    }
                    if (!DXP.Utils.ConfirmNoYesWithExclamation("This primitive is locked. Continue?"))
                    {
                        return;
                    }
                    break;
                }
            }

            //We need invalidate the graphical objects in order to erase any influence of their original position
            //Note: we need these objects at their original position to recalculate the other hotspot matrices correctly
            foreach (IGraphicalObject graphicalObject in selectedObjects.Count().GetObjects(selectedObjects.At))
            {
                graphicalObject.SetState_EnableAddToHotSpots(false);

                bool invalidateOwner = graphicalObject.ChangesEffectOwnerContainer();
                if (invalidateOwner)
                {
                    IGraphicalObject owner = graphicalObject.GetState_GraphicalContainer();

                    robotManager?.SendMessage(owner, Consts.c_BroadCast, (ushort)ESCH_ServerEvent.eSERVER_INVALOBJ_BEGIN, Consts.c_NoEventData);
                    if (owner != null)
                    {
                        owner.GraphicallyInvalidate();
                    }
                }
                else
                {
                    robotManager?.SendMessage(graphicalObject, Consts.c_BroadCast, (ushort)ESCH_ServerEvent.eSERVER_INVALOBJ_BEGIN, Consts.c_NoEventData);
                    graphicalObject.GraphicallyInvalidate();
                }
            }

            //We will add the spots that remain stationary to the HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument using the whole document.
            HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().AddObjectHotSpots(this);

            // container list to resize assist spots (if need be!).
            var owners = new List<IRectangularEntryContainer>();

            //We need move the selected objects by offset amount
            foreach (IGraphicalObject graphicalObject in selectedObjects.Count().GetObjects(selectedObjects.At))
            {
                // grab any entries that could be moved
                if (graphicalObject is IBasicEntry entry)
                {
                    owners.Add(entry.GetState_OwnerEntryContainer());
                }

                graphicalObject.ShiftPositionByXY(dx, dy);

                graphicalObject.SetState_EnableAddToHotSpots(true);
                HotSpotArrayFactory.Instance.HotSpotArray_Object().AddObjectHotSpots(graphicalObject);

                if (graphicalObject.GetState_ObjectId() == TObjectId.eNetLabel)
                {
                    // A moved net label's new location is queued with the helper's global
                    // net-label invalidation list.
                    SchDataModel.Instance.Helper.AddLocationTo_GlobalNetLabelLocationsToInvalidate(graphicalObject.GetState_Location());
                }

                // In a library document, a moved parameter is synchronised with the library's
                // parameter set.
                if (this is ISchLib objectLib)
                {
                    if (graphicalObject is ISchParameter objectPara)
                    {
                        objectLib.SynchronizeLibraryParameters(objectPara);
                    }
                }
            }

            //Looking for best grid, we will need to see if another grid gives any better selected spots amount
            TLocation bestGridOffset = GetOffset_ForBestGrid(HotSpotArrayFactory.Instance.HotSpotArray_Object(), true);
            // A nonzero best-grid offset means a small extra shift aligns more of the moved spots
            // to the grid, so the selection is shifted again and the per-object array is rebuilt
            // from the final positions.
            if (bestGridOffset.X != 0 || bestGridOffset.Y != 0)
            {
                //We need to readjust the HotSpotArrayFactory.Instance.HotSpotArray_Object
                HotSpotArrayFactory.Instance.HotSpotArray_Object().Reset();
                foreach (IGraphicalObject graphicalObject in selectedObjects.Count().GetObjects(selectedObjects.At))
                {
                    graphicalObject.ShiftPositionByXY(bestGridOffset.X, bestGridOffset.Y);
                    HotSpotArrayFactory.Instance.HotSpotArray_Object().AddObjectHotSpots(graphicalObject);
                }
            }

            // Each distinct owner container is resized once per selected entry it owns; the same
            // container can appear several times in the list. Each reference is released after
            // use.
            foreach (var cathod in owners)
            {
                // with the efforts above the sheet entry container takes care of this sort of resizing up until this call. Do not add this call
                // anywhere else, since it may cause the move to take considerably longer. Rather add to the calling event that needs it.
                if (cathod != null)
                {
                    cathod.AdjustSizeToEncloseAllSheetEntries(this);
                    ComObjectReleaser.ReleaseComObject(cathod);
                }
            }
            owners.Clear();

            //We need setting the first graphical mode and repaint all the moved objects
            foreach (IGraphicalObject graphicalObject in selectedObjects.Count().GetObjects(selectedObjects.At))
            {
                if (graphicalObject.ChangesEffectOwnerContainer())
                {
                    IGraphicalObject owner = graphicalObject.GetState_GraphicalContainer();
                    if (owner != null)
                    {
                        owner.GraphicallyInvalidate();
                    }

                    robotManager?.SendMessage(owner, Consts.c_BroadCast, (ushort)ESCH_ServerEvent.eSERVER_INVALOBJ_END, Consts.c_NoEventData);
                }
                else
                {
                    graphicalObject.GraphicallyInvalidate();
                    robotManager?.SendMessage(graphicalObject, Consts.c_BroadCast, (ushort)ESCH_ServerEvent.eSERVER_INVALOBJ_END, Consts.c_NoEventData);
                }
            }

            // Compares the moved spots against the stationary ones to fill the highlighted-spot
            // arrays, which the inverted hot-spot drawing below reads.
            UpdateHighlightedSpotsArrays();

            //By now we will make a full update
            graphicalInterface.BeginScreenUpdate(true);
            {
                graphicalInterface.DrawHotSpots_Inverted();
            }
            graphicalInterface.EndScreenUpdate();

            //We should discard all the array objects
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedGridSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_MainHotSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_Object().Reset();
        }

        /// <summary>
        /// Returns true only for a pin on a sheet whose owning component forbids pin movement;
        /// library documents (window kind 2) and all other objects report false.
        /// </summary>
        private bool IsLockedPin(IGraphicalObject graphicalObject)
        {
            // This only works on schematic
            if (this.serverDocument?.GetLocalWindowKind() == 2) // Library document
            {
                return false;
            }

            // To avoid calls to DM, always confirm before moving a schematic component pin
            if (graphicalObject.GetState_ObjectId() == TObjectId.ePin)
            {
                if (graphicalObject is ISch_Pin schPin)
                {
                    ISch_Component schComponent = schPin.OwnerSchComponent();
                    if (schComponent != null)
                    {
                        return !schComponent.GetState_PinsMoveable();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Maps the direction to a unit step, then scales by snap grid, else visible grid, else
        /// 100000, and by ten with Shift. Up is +y and down is -y. An unlisted direction leaves
        /// both at 0.
        /// </summary>
        private void CalculateIncrementForMoveSelection(TCursorMove direction, bool shiftPressed, out int dx, out int dy)
        {
            dx = dy = 0;

            switch (direction)
            {
                case TCursorMove.cmLeft:
                    dx = -1;
                    break;
                case TCursorMove.cmRight:
                    dx = 1;
                    break;
                case TCursorMove.cmUp:
                    dy = 1;
                    break;
                case TCursorMove.cmDown:
                    dy = -1;
                    break;
            }

            // apply the "actual" grids to the move only! Note: the grid element of the right mouse menu is actually the workspace scroll grid
            int increment = 100000;

            if (GetState_SnapGridOn())
            {
                increment = GetState_SnapGridSize();
            }
            else if (GetState_VisibleGridOn())
            {
                increment = GetState_VisibleGridSize();
            }

            if (shiftPressed)
            {
                increment *= 10;
            }

            dx = dx * increment;
            dy = dy * increment;
        }

        public void UpdateVaultNameFromGUID()
        {
            // Resolves the vault's display name from the stored GUID and caches it; an unresolved
            // lookup stores whatever the utility returns.
            this.releaseVaultName = DocumentUtils.GetVaultNameFromVaultGUID(DataObject.GetReleaseVaultGUID());
        }

        #region SymbolUpdateToLogicalProject

        /// <summary>
        /// Returns the first data-model component with a sub-part whose handle matches the
        /// schematic component's handle ignoring case, or null. The first hit wins, so duplicates
        /// further on are never examined.
        /// </summary>
        private IComponent GetDMComponentFromSchComponent(IDocument document, ISchComponent schComponent)
        {
            string schHandle = schComponent.GetState_Handle();

            foreach (IComponent component in document.DM_ComponentCount().GetObjects(document.DM_Components))
            {
                foreach (IPart part in component.DM_SubPartCount().GetObjects(component.DM_SubParts))
                {
                    // Parts with the same handle.
                    if (string.Equals(schHandle, part.DM_SchHandle(), StringComparison.OrdinalIgnoreCase))
                    {
                        // Assumes there is only one instance of the document in the project.
                        return component;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the position of a variation by reference identity, returning -1 when absent; the
        /// index is needed because the variant removes variations by position.
        /// </summary>
        private int GetVariationIndex(IProjectVariant projectVariant, IComponentVariation componentVariation)
        {
            int componentVariationCount = projectVariant.DM_VariationCount();
            for (int i = 0; i < componentVariationCount; ++i)
            {
                if (projectVariant.DM_Variations(i) == componentVariation)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Lets the user edit the alternate library link for one component in the current variant.
        /// A variation is created on demand, and if the user cancels, a variation that was just
        /// created is removed again so no empty variation is left. Any early return happens before
        /// the project update bracket is opened.
        /// </summary>
        public void ChooseComponentAlternatePart(ISchComponent schComponent, string physicalSheetName)
        {
            IWorkspace workspace = GetWorkspace();
            using (var projectWrapper = new ComWrapperExt<IProject>(workspace?.DM_FocusedProject(), workspace))
            {
                IProject project = projectWrapper.Value;
                IProjectVariant projectVariant = project?.DM_CurrentProjectVariant();
                if (projectVariant == null)
                    return;

                IDocument document = DocumentUtils.FindDMDocument(serverDocument.GetDocumentName(), physicalSheetName);
                if (document == null)
                    return;

                IComponent component = GetDMComponentFromSchComponent(document, schComponent);
                if (component == null)
                    return;

                // `DM_BeginUpdate` and `DM_EndUpdate` must pair; the finally block closes the
                // update even if the dialog or a variation call throws.
                project.DM_BeginUpdate();
                try
                {
                    // If the component is changed for the first time, we need to add a new component variation for it.
                    bool addVariation = false;
                    IComponentVariation componentVariation = projectVariant.DM_FindComponentVariationByUniqueId(component.DM_UniqueId());
                    if (componentVariation == null)
                    {
                        componentVariation = projectVariant.DM_AddComponentVariation();
                        componentVariation.DM_SetPhysicalDesignator(component.DM_PhysicalDesignator());
                        componentVariation.DM_SetUniqueId(component.DM_UniqueId());
                        addVariation = true;
                    }

                    if (componentVariation.DM_EditAlternateLibraryLink(schComponent))
                    {
                        schComponent.GraphicallyInvalidate();
                    }
                    else if (addVariation)
                    {
                        projectVariant.DM_RemoveComponentVariation(GetVariationIndex(projectVariant, componentVariation));
                    }
                }
                finally
                {
                    project.DM_EndUpdate();
                }
            }
        }

        #endregion

        /// <summary>
        /// Update the display according to DM component variation.
        /// </summary>
        public void UpdateDisplayForCurrentSheet()
        {
            // Works only when the client's current view is a schematic graphical view; otherwise
            // nothing is updated. The wrapper releases the view reference afterwards.
            IClient client = GlobalVars.Client;
            using (var viewWrapper = new ComWrapperExt<IServerDocumentView>(client.GetCurrentView(), client))
            {
                if (viewWrapper.Value is ISCH_GraphicalViewInterface graphicalView)
                {
                    UpdateDisplayForChangedPhysicalSheet(graphicalView.GetState_PhysicalSheetName());
                }
            }
        }

        /// <summary>
        /// Update the display according to DM component variation.
        /// </summary>
        public void UpdateDisplayForChangedPhysicalSheet(string physicalSheetName)
        {
            // Applies physical-sheet display data in a fixed order: component variant options and
            // designators, net labels, power objects, ports, title-block parameters, then size and
            // redraw. It stops silently when the project has no flattened document or the physical
            // sheet cannot be found.
            IProject project = this.GetProject();
            IDocument documentFlattened = project?.DM_DocumentFlattened();
            if (documentFlattened == null)
            {
                return;
            }

            IDocument document = DocumentUtils.FindDMDocument(serverDocument.GetDocumentName(), physicalSheetName);
            if (document == null)
            {
                return;
            }

            using (var projectVariantPtr = new ComWrapperExt<IProjectVariant>(project.DM_CurrentProjectVariant(), project))
            {
                UpdateComponentsDisplayOptions(document, documentFlattened, projectVariantPtr.Value);
            }

            UpdateNetLabelsDisplayStrings(document);

            UpdatePowerObjectsDisplayStrings(document);

            UpdatePortsDisplayStrings(document);

            // Edit project parameter variation for title block string. Editing these does NOT change variation kind = design
            UpdateSheetParameterString(document, TSystemParameterKind.SystemParameterKind_Title);
            UpdateSheetParameterString(document, TSystemParameterKind.SystemParameterKind_Revision);
            UpdateSheetParameterString(document, TSystemParameterKind.SystemParameterKind_DrawnBy);

            // Update x,y size of Sch Component, else a gap will be left by "Physical Design Differences/Drawing Positions" in DM_Variation.
            SetState_xSizeySize();
            GraphicallyInvalidate();
        }

        /// <summary>
        /// Matches each flattened data-model component's sub-parts located on the given physical
        /// document to schematic components by handle, then applies the variant state, alternate
        /// library link, parameter overrides and physical designator. Components are invalidated
        /// once, after all updates.
        /// </summary>
        private void UpdateComponentsDisplayOptions(IDocument document, IDocument documentFlattened, IProjectVariant projectVariant)
        {
            if (document == null || documentFlattened == null)
            {
                return;
            }

            IWorkspace workspace = GetWorkspace();
            using (var prefsWrapper = new ComWrapperExt<IWorkspacePreferences>(workspace?.DM_Preferences(), workspace))
            {
                IVariantOption variantOption = prefsWrapper.Value?.GetVariantOption();

                // Collect all the components in the flattened document.
                var components = new HashSet<IComponent>();
                foreach (var component in documentFlattened.DM_ComponentCount().GetObjects<IComponent>(documentFlattened.DM_Components))
                {
                    components.Add(component);
                }

                // Map the sch component handles and sch components.
                var schComponentMap = new Dictionary<string, ISchComponent>(StringComparer.OrdinalIgnoreCase);
                // Handle map keeps the first component per handle (case-insensitive); components
                // with empty handles can never be matched.
                foreach (var schComponent in DataObject.GetObjects<ISchComponent>(TLookupDepth.eAnyChild, TObjectId.eComponent))
                {
                    string schHandle = schComponent.GetState_Handle();
                    if (!string.IsNullOrEmpty(schHandle) && !schComponentMap.ContainsKey(schHandle))
                    {
                        schComponentMap.Add(schHandle, schComponent);
                    }
                }

                bool expandComponentDesignator = SchDataPreferences.Instance.GetExpandComponentDesignators();
                var drawingSchAnts = new HashSet<ISchComponent>();

                foreach (IComponent component in components)
                {
                    //Get the DM of the component at the current project.
                    IComponentVariation componentVariation = projectVariant?.DM_FindComponentVariationByUniqueId(component.DM_UniqueId());

                    foreach (IPart part in component.DM_SubPartCount().GetObjects(component.DM_SubParts))
                    {
                        if (!ReferenceEquals(part.DM_OwnerDocument(), document))
                        {
                            continue;
                        }

                        if (!schComponentMap.TryGetValue(part.DM_SchHandle(), out ISchComponent schComponent))
                        {
                            continue;
                        }

                        //Set the variant option to false first.
                        schComponent.SetState_VariantOption(null);

                        if (componentVariation != null)
                        {
                            if (componentVariation.DM_VariationKind() == TVariationKind.eVariationKind_Alternate)
                            {
                                schComponent.SetState_VariantOption(variantOption);
                            }

                            // Any existing variation sets the library link from its alternate
                            // link, whatever its kind; without a variation the link is cleared.
                            schComponent.SetVariantComponentFromLibLink(componentVariation.DM_AlternateLibraryLink());
                        }
                        else
                        {
                            schComponent.SetVariantComponentFromLibLink(null);
                        }

                        UpdateParametersOverrideStrings(schComponent, component, componentVariation, variantOption);

                        // Get the designator displayed and the one from DM variation.
                        IDesignator designator = schComponent.GetState_Designator();

                        // Set physical designator ("U1"), regardless of variation
                        designator.SetState_PhysicalDesignator(part.DM_PhysicalDesignator());

                        // Note: Get OverrideDisplayString should *NOT* be calculated with a valid variation
                        var physDesTextToDisplay = part.DM_FullPhysicalDesignatorForDisplay();
                        // Empty string means we need to use the original designator in the display. 
                        if (!string.IsNullOrEmpty(physDesTextToDisplay) &&
                            !string.Equals(physDesTextToDisplay, designator.GetState_OverrideDisplayString(), StringComparison.OrdinalIgnoreCase))
                        {
                            if (expandComponentDesignator)
                            {
                                designator.SetState_SuperscriptString(designator.GetState_DisplayString());
                                designator.SetState_OverrideDisplayString(physDesTextToDisplay);
                            }
                            else
                            {
                                // The empty string: this is to erase Superscript for e.g. "R3.1  [C1]"
                                designator.SetState_OverrideDisplayString(String.Empty);
                                designator.SetState_SuperscriptString(String.Empty);
                            }
                        }

                        // Collected in a set so a component reached through several parts is
                        // invalidated once.
                        drawingSchAnts.Add(schComponent);
                    }
                }

                foreach (var schComponent in drawingSchAnts)
                {
                    schComponent.GraphicallyInvalidate();
                }
            }
        }

        /// <summary>
        /// Does nothing unless net-label expansion is enabled. Labels from ordinary nets and
        /// harness nets are gathered into one set, matched to schematic labels by handle, and every
        /// matched label is invalidated whether or not its text changed.
        /// </summary>
        private void UpdateNetLabelsDisplayStrings(IDocument document)
        {
            if (!SchDataPreferences.Instance.GetExpandNetLabelsText())
            {
                return;
            }
            // Collect all the netlabels used in the document and in the document's sheet entries
            var netlabels = new HashSet<INetLabel>();

            // Populate the HashSets at document and project level (for now they are the same since we only allow one instance per document.
            foreach (INet net in document.DM_NetCount().GetObjects(document.DM_Nets))
            {
                foreach (INetItem netlabel in net.DM_NetLabelCount().GetObjects(net.DM_NetLabels))
                {
                    netlabels.Add(netlabel as INetLabel);
                }
            }

            foreach (INet net in document.DM_HarnessNetCount().GetObjects(document.DM_HarnessNets))
            {
                foreach (INetItem netlabel in net.DM_NetLabelCount().GetObjects(net.DM_NetLabels))
                {
                    netlabels.Add(netlabel as INetLabel);
                }
            }

            // Map the netlabel handles and netlabels.
            var schNetlabelMap = new Dictionary<string, ISchNetLabel>(StringComparer.OrdinalIgnoreCase);
            foreach (var netlabel in DataObject.GetObjects<ISchNetLabel>(TLookupDepth.eAnyChild, TObjectId.eNetLabel))
            {
                string netlabelHandle = netlabel.GetState_Handle();
                if (!string.IsNullOrEmpty(netlabelHandle) && !schNetlabelMap.ContainsKey(netlabelHandle))
                {
                    schNetlabelMap.Add(netlabelHandle, netlabel);
                }
            }

            foreach (var netlabel in netlabels)
            {
                // A null data-model handle is turned into an empty string, which never matches
                // because empty handles are kept out of the map.
                if (schNetlabelMap.TryGetValue(netlabel.DM_SchHandle() ?? String.Empty, out ISchNetLabel schNetlabel))
                {
                    string text = netlabel.DM_PrintableNetName(out bool isTextOverridden);
                    if (isTextOverridden)
                    {
                        // Only an overridden name that differs from the current override is
                        // applied; the old display string is kept as superscript.
                        if (!string.Equals(text, schNetlabel.GetState_OverrideDisplayString(), StringComparison.OrdinalIgnoreCase))
                        {
                            schNetlabel.SetState_SuperscriptString(schNetlabel.GetState_DisplayString());
                            schNetlabel.SetState_OverrideDisplayString(text);
                        }
                    }
                    schNetlabel.GraphicallyInvalidate();
                }
            }
        }

        /// <summary>
        /// Guarded by the same net-label expansion preference. Non-inferred power objects show
        /// their data-model id, while inferred ones, directly or from a harness, get their override
        /// cleared; a redraw happens only when the text differed.
        /// </summary>
        private void UpdatePowerObjectsDisplayStrings(IDocument document)
        {
            if (!SchDataPreferences.Instance.GetExpandNetLabelsText())
            {
                return;
            }

            // Map the sch power object handles and sch power objects.

            Dictionary<string, ISchPowerObject> schPowerObjects =
                new Dictionary<string, ISchPowerObject>(StringComparer.OrdinalIgnoreCase);
            // Local function reading `schPowerObjects`, so the map must be filled before the net
            // loops below call it.
            void ProcessPowerObjectsFromNet(INet net)
            {
                foreach (INetItem powerObject in net.DM_PowerObjectCount().GetObjects(net.DM_PowerObjects))
                {
                    if (schPowerObjects.TryGetValue(powerObject.DM_SchHandle() ?? String.Empty, out ISchPowerObject schPowerObject))
                    {
                        string text = powerObject.DM_Id();
                        if (!string.Equals(text, schPowerObject.GetState_OverrideDisplayString(), StringComparison.OrdinalIgnoreCase))
                        {
                            if (!powerObject.DM_IsInferredObject() && !powerObject.DM_IsInferredFromHarness())
                            {
                                schPowerObject.SetState_OverrideDisplayString(text);
                            }
                            else
                            {
                                schPowerObject.SetState_OverrideDisplayString(String.Empty);
                            }
                            schPowerObject.GraphicallyInvalidate();
                        }
                    }
                }
            }

            // Populate the HashSets at document and project level (for now they are the same since we only allow one instance per document.
            foreach (var schPowerObject in DataObject.GetObjects<ISchPowerObject>(TLookupDepth.eAnyChild, TObjectId.ePowerObject))
            {
                string schHandle = schPowerObject.GetState_Handle();
                if (!string.IsNullOrEmpty(schHandle) && !schPowerObjects.ContainsKey(schHandle))
                {
                    schPowerObjects.Add(schHandle, schPowerObject);
                }
            }
            foreach (INet net in document.DM_NetCount().GetObjects(document.DM_Nets))
            {
                ProcessPowerObjectsFromNet(net);
            }

            foreach (INet net in document.DM_HarnessNetCount().GetObjects(document.DM_HarnessNets))
            {
                ProcessPowerObjectsFromNet(net);
            }
        }

        /// <summary>
        /// Runs regardless of any preference check at entry. With port expansion on, a differing
        /// data-model id becomes the override unless the port is inferred from a harness; with it
        /// off, the override is cleared. Either way, ports whose text differed are redrawn.
        /// </summary>
        private void UpdatePortsDisplayStrings(IDocument document)
        {
            HashSet<INetItem> ports = new HashSet<INetItem>();

            foreach (INet net in document.DM_NetCount().GetObjects(document.DM_Nets))
            {
                foreach (INetItem port in net.DM_PortCount().GetObjects(net.DM_Ports))
                {
                    ports.Add(port);
                }
            }

            foreach (INet net in document.DM_HarnessNetCount().GetObjects(document.DM_HarnessNets))
            {
                foreach (INetItem port in net.DM_PortCount().GetObjects(net.DM_Ports))
                {
                    ports.Add(port);
                }
            }

            // Map the port handles and ports.
            var schPortMap = new Dictionary<string, ISchPort>(StringComparer.OrdinalIgnoreCase);
            foreach (var schPort in DataObject.GetObjects<ISchPort>(TLookupDepth.eAnyChild, TObjectId.ePort))
            {
                // Ports carrying a bus name are skipped
                if (schPort.GetState_Name().IsBusString()) continue;
                string portHandle = schPort.GetState_Handle();
                if (!string.IsNullOrEmpty(portHandle) && !schPortMap.ContainsKey(portHandle))
                {
                    schPortMap.Add(portHandle, schPort);
                }
            }

            bool expandPortsName = SchDataPreferences.Instance.GetExpandPortsName();

            foreach (var port in ports)
            {
                if (schPortMap.TryGetValue(port.DM_SchHandle() ?? String.Empty, out ISchPort schPort))
                {
                    string text = port.DM_Id();
                    if (!string.Equals(text, schPort.GetState_OverrideDisplayString(), StringComparison.OrdinalIgnoreCase))
                    {
                        if (expandPortsName)
                        {
                            if (!port.DM_IsInferredFromHarness())
                            {
                                schPort.SetState_OverrideDisplayString(text);
                            }
                        }
                        else
                        {
                            schPort.SetState_OverrideDisplayString(String.Empty);
                        }
                        schPort.GraphicallyInvalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a dotted sheet index path by recursing up through physical parents. When the
        /// channel index is 0, the position among siblings with the same file path is used instead.
        /// For example, with parent path "2" and this document as the second of two same-path
        /// children, the result is "2.2". A lone same-path child directly under the root yields "",
        /// and so does an index of 0 with no parent.
        /// </summary>
        public string GetPhysicalSheetIndexPath(IDocument document)
        {
            var parentDocument = document.DM_PhysicalDocumentParent();
            string parentPath = (parentDocument != null) ? GetPhysicalSheetIndexPath(parentDocument) : string.Empty;
            int sheetIndex = document.DM_ChannelIndex();
            if (sheetIndex == 0 && parentDocument != null)
            {
                string path = document.DM_FullPath();
                int numberOfOccurances = 0;
                foreach (var childDocument in parentDocument.DM_ChildDocumentCount().GetObjects(parentDocument.DM_ChildDocuments))
                {
                    if (string.Equals(childDocument.DM_FullPath(), path, StringComparison.OrdinalIgnoreCase))
                    {
                        numberOfOccurances++;
                        if (ReferenceEquals(childDocument, document))
                        {
                            sheetIndex = numberOfOccurances;
                        }
                    }
                }

                if (string.IsNullOrEmpty(parentPath) && (numberOfOccurances <= 1))
                {
                    // Work around DM_ChannelIndex is zero (indexed 1-based)
                    sheetIndex = 0;
                }
            }

            if (sheetIndex > 0)
            {
                if (string.IsNullOrEmpty(parentPath))
                {
                    return sheetIndex.ToString();
                }
                else
                {
                    return string.Format("{0}.{1}", parentPath, sheetIndex);
                }
            }
            else
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Recomputes each parameter's variant display from the component variation. With no
        /// matching parameter variation, the description stays, the override is empty and the
        /// parameter is not marked overridden. With one, the varied value becomes the description
        /// and the calculated value the override. For example, text "10k" varied to "22k" and
        /// calculated as "22k" is marked overridden because the text differs from the varied value.
        /// </summary>
        private void UpdateParametersOverrideStrings(ISchComponent schComponent, IComponent component, IComponentVariation componentVariation, IVariantOption variantOption)
        {
            //Get all the parameters from the component.
            foreach (var schParameter in schComponent.GetSchDataContainer().GetObjects<ISchParameter>(TLookupDepth.eAnyChild, TObjectId.eParameter))
            {
                string text = schParameter.GetState_Description();
                string displayString = string.Empty;
                bool overrided = false;
                schParameter.SetState_VariantOption(null);

                IParameterVariation parameterVariation = componentVariation?.DM_FindParameterVariation(schParameter.GetState_Name());
                if (parameterVariation != null)
                {
                    using (new ComWrapperExt<IParameterVariation>(parameterVariation, componentVariation))
                    {
                        text = parameterVariation.DM_VariedValue();
                        displayString = parameterVariation.DM_CalculatedValue(component, componentVariation);
                    }

                    overrided = !string.Equals(displayString, text, StringComparison.OrdinalIgnoreCase) || !string.Equals(schParameter.GetState_Text(), text, StringComparison.OrdinalIgnoreCase);
                    // Variant options go on overridden parameters only for non-alternate variation
                    // kinds; alternate components carry the option on the component instead.
                    if (overrided && componentVariation.DM_VariationKind() != TVariationKind.eVariationKind_Alternate)
                    {
                        schParameter.SetState_VariantOption(variantOption);
                    }

                }

                // The description is written on every pass, so a parameter with a variation has
                // its description replaced by the varied value.
                schParameter.SetState_Description(text);
                schParameter.SetState_OverrideDisplayString(displayString);
                schParameter.SetState_IsDisplayStringOverridden(overrided);
            }
        }

        /// <summary>
        /// Make sure, call UpdateDisplayForCurrentSheet before calling this!
        /// </summary>
        public void UpdateDisplayForLogicalSheet()
        {
            // Children at any depth are visited here, as in most other lookups in this class.
            HashSet<TObjectId> objectToUpdate = new HashSet<TObjectId>
            {
                TObjectId.eComponent, TObjectId.eBitmap,
                TObjectId.ePowerObject, TObjectId.eLabel, TObjectId.eNetLabel,
                TObjectId.eSheetEntry, TObjectId.ePort, TObjectId.eParameter,
                TObjectId.eEmbeddedTable
            };

            // Patterns are tested in order and the first match wins, so an object matching several
            // interfaces is reset only by the earliest case.
            foreach (var graphicalObject in DataObject.GetObjects<IGraphicalObject>(TLookupDepth.eAnyChild, objectToUpdate))
            {
                // Clear override display string
                switch (graphicalObject)
                {
                    case ISchPowerObject powerObject:
                        powerObject.SetState_OverrideDisplayString(String.Empty);
                        break;
                    case ILabel label:
                        label.SetState_OverrideDisplayString(String.Empty);
                        label.SetState_SuperscriptString(String.Empty);
                        label.SetState_IsDisplayStringOverridden(false);
                        break;
                    case ISchComponent scomponent:
                        scomponent.SetState_VariantOption(null);
                        scomponent.SetVariantComponentFromLibLink(null);
                        break;
                    // Ideally this should be done in SchParameter.Logical_GetTextString().
                    // Currently, the Netlabel and PowerObject both have SchParameter and SchNetlabel/SchPowerObject.
                    case ISchSheetEntry sheetEntry:
                        sheetEntry.SetState_OverrideDisplayString(String.Empty);
                        break;
                    case ISchPort port:
                        port.SetState_OverrideDisplayString(String.Empty);
                        break;
                }

                // Clear variant options
                if (graphicalObject is ISchParameter schParameter)
                {
                    schParameter.SetState_VariantOption(null);
                }
            }

            // Rebuilds the logical view's designator superscripts from all physical instances,
            // then recomputes size and redraws.
            UpdateSuperScriptString_LogicalDesignators();

            // Update x,y size of Sch Component, else a gap will be left by "Physical design Variation/Resizing".
            SetState_xSizeySize();
            GraphicallyInvalidate();
        }

        /// <summary>
        /// Adds every physical instance designator to the matching schematic component's
        /// superscript. Each builder is seeded with the current superscript and entries are
        /// comma-separated, so an empty seed with parts "U1A" and "U2A" gives "U1A, U2A".
        /// Components with no non-empty entries are left alone. Returns early with no server
        /// document, no physical documents or no flattened document.
        /// </summary>
        private void UpdateSuperScriptString_LogicalDesignators()
        {
            if (ServerDocument() == null)
            {
                return;
            }

            IProject project = this.GetProject();
            IDocument document = project?.DM_GetDocumentFromPath(ServerDocument().GetDocumentName());
            int documentCount = document?.DM_PhysicalDocumentCount() ?? 0;

            using (var documentPtr = new ComWrapperExt<IDocument>(document, project, true))
            {
                if (documentCount == 0 || new ComWrapperExt<IDocument>(project.DM_DocumentFlattened(), project, true).Value == null)
                {
                    return;
                }
                var schComponentsDictionary = new Dictionary<string, Tuple<ISchComponent, StringBuilder>>(StringComparer.OrdinalIgnoreCase);
                foreach (var schComponent in DataObject.GetObjects<ISchComponent>(TLookupDepth.eAnyChild, TObjectId.eComponent))
                {
                    string handle = schComponent.GetState_Handle();
                    if (!string.IsNullOrEmpty(handle) && !schComponentsDictionary.ContainsKey(handle))
                    {
                        schComponentsDictionary.Add(
                            handle, Tuple.Create(schComponent, new StringBuilder(schComponent.GetState_Designator().GetState_SuperscriptString())));
                    }
                }

                // Populate the HashSets at document and project level (for now they are the same since we only allow one instance per document.
                foreach (var childDocument in documentCount.GetObjects(document.DM_PhysicalDocument))
                {
                    foreach (IComponent component in childDocument.DM_ComponentCount().GetObjects(childDocument.DM_Components))
                    {
                        foreach (IPart part in component.DM_SubPartCount().GetObjects(component.DM_SubParts))
                        {
                            string instanceDesignator = part.DM_FullPhysicalDesignatorForDisplay();
                            if (!string.IsNullOrEmpty(instanceDesignator) && schComponentsDictionary.TryGetValue(part.DM_SchHandle(), out Tuple<ISchComponent, StringBuilder> stringBuilderTuple))
                            {
                                StringBuilder stringBuilder = stringBuilderTuple.Item2;
                                if (stringBuilder.Length > 0)
                                {
                                    stringBuilder.Append(", ");
                                }
                                stringBuilder.Append(instanceDesignator);
                            }
                        }
                    }
                }

                foreach (Tuple<ISchComponent, StringBuilder> stringBuilderTuple in schComponentsDictionary.Values)
                {
                    StringBuilder stringBuilder = stringBuilderTuple.Item2;
                    if (stringBuilder.Length > 0)
                    {
                        ISchComponent schComponent = stringBuilderTuple.Item1;
                        schComponent.GetState_Designator().SetState_SuperscriptString(stringBuilder.ToString());
                        schComponent.GraphicallyInvalidate();
                    }
                }
            }
        }

        private void UpdateSuperScriptString_LogicalNetLabels()
        {
            IWorkspace workspace = GetWorkspace();
            IProject project = workspace?.DM_FocusedProject();
            IDocument document = project?.DM_DocumentFlattened();

            using (new ComWrapperExt<IProject>(project, workspace))
            using (new ComWrapperExt<IDocument>(document, project))
            {
                if (document == null)
                {
                    return;
                }
                // Map the netlabel handles and netlabels.
                var schNetlabelsDictionary = new Dictionary<string, Tuple<ISchNetLabel, StringBuilder>>(StringComparer.OrdinalIgnoreCase);
                foreach (var netlabel in DataObject.GetObjects<ISchNetLabel>(TLookupDepth.eAnyChild, TObjectId.eNetLabel))
                {
                    string handle = netlabel.GetState_Handle();
                    if (!string.IsNullOrEmpty(handle) && !schNetlabelsDictionary.ContainsKey(handle))
                    {
                        schNetlabelsDictionary.Add(handle, Tuple.Create(netlabel, new StringBuilder(netlabel.GetState_SuperscriptString())));
                    }
                }

                // Collect all the netlabels of net instances
                var netItems = new HashSet<INetItem>();
                foreach (INet net in document.DM_NetCount().GetObjects(document.DM_Nets))
                {
                    netItems.Clear();
                    foreach (INetItem netItem in net.DM_NetLabelCount().GetObjects(net.DM_NetLabels))
                    {
                        // Do not update powerobjects with netlabels
                        if (!netItem.DM_IsInferredObject() && !netItem.DM_IsInferredFromHarness())
                        {
                            netItems.Add(netItem);
                        }
                    }

                    foreach (INetItem netItem in netItems)
                    {
                        if (schNetlabelsDictionary.TryGetValue(netItem.DM_SchHandle(), out Tuple<ISchNetLabel, StringBuilder> stringBuilderTuple))
                        {
                            StringBuilder stringBuilder = stringBuilderTuple.Item2;
                            if (stringBuilder.Length > 0)
                            {
                                stringBuilder.Append(", ");
                            }
                            stringBuilder.Append(netItem.DM_Id());
                        }
                    }
                }

                foreach (Tuple<ISchNetLabel, StringBuilder> stringBuilderTuple in schNetlabelsDictionary.Values)
                {
                    StringBuilder stringBuilder = stringBuilderTuple.Item2;
                    if (stringBuilder.Length > 0)
                    {
                        ISchNetLabel schNetLabel = stringBuilderTuple.Item1;
                        schNetLabel.GraphicallyInvalidate();
                        schNetLabel.SetState_SuperscriptString(stringBuilder.ToString());
                        schNetLabel.GraphicallyInvalidate();
                    }
                }
            }
        }

        /// <summary>
        /// Takes size, zones and margin from the custom fields when a custom sheet is used, else
        /// from the global style for the current sheet style. A 90-degree orientation then swaps
        /// width with height and X zones with Y zones, while the margin stays; for example 1000 by
        /// 800 becomes 800 by 1000.
        /// </summary>
        public void Update_SheetStyle()
        {
            if (DataObject.GetUseCustomSheet())
            {
                this.sheetSizeX = DataObject.GetCustomX();
                this.sheetSizeY = DataObject.GetCustomY();
                this.sheetZonesX = DataObject.GetCustomXZones();
                this.sheetZonesY = DataObject.GetCustomYZones();
                this.sheetMarginWidth = DataObject.GetCustomMarginWidth();
            }
            else
            {
                IGlobalSettings global = IoCProvider.Resolve<IGlobalSettings>();
                TSheetStyle sheetStyle = DataObject.GetSheetStyle();
                SheetStyle style = global.GetSheetStyle(sheetStyle);
                this.sheetSizeX = style.XSize;
                this.sheetSizeY = style.YSize;
                this.sheetZonesX = style.XZones;
                this.sheetZonesY = style.YZones;
                this.sheetMarginWidth = style.MarginWidth;
            }

            if (DataObject.GetWorkspaceOrientation() == TSheetOrientation.Orientation_90Degrees)
            {
                int temp = this.sheetSizeX;
                this.sheetSizeX = this.sheetSizeY;
                this.sheetSizeY = temp;
                temp = this.sheetZonesX;
                this.sheetZonesX = this.sheetZonesY;
                this.sheetZonesY = temp;
            }
        }

        /// <summary>
        /// Tells the view its virtual world is the sheet rectangle, whose calculation refreshes the
        /// sheet-style cache as well.
        /// </summary>
        public void SetVirtualWorldToWorkspaceSize()
        {
            TCoordRect workarea = GetState_OwnBoundingRectangle();
            GetState_ViewNotifier().Notify_SetStateVirtualWorld(workarea);
        }

        public void MoveNotesAndProbesToTop()
        {
            DataObject.MoveSpecialObjectsToTop();
        }

        /// <summary>
        /// Copies matches at any depth into a new list, so the result stays stable while the
        /// document is being changed.
        /// </summary>
        public ISafeInterfaceList GetAllObjectsOfKind(TObjectId objectId)
        {
            var itemsAsObjects = new List<object>();
            foreach (var item in DataObject.GetObjects<IGraphicalObject>(TLookupDepth.eAnyChild, objectId))
            {
                itemsAsObjects.Add(item);
            }

            return new SafeInterfaceList(itemsAsObjects);
        }

        /// <summary>
        /// Only a sheet backed by a logical document can be in a physical view, which is the case
        /// when an active physical document name is set; every other case counts as the editor
        /// view.
        /// </summary>
        public bool IsInEditorView()
        {
            if(GetState_ObjectId() == TObjectId.eSheet)
            {
                if(serverDocument is ILogicalDocument logicalDocument)
                {
                    //Active view is if the active physical is ""
                    return string.IsNullOrEmpty(logicalDocument.GetActivePhysicalDocument());
                }
            }
            return true;
        }
        /// <summary>
        /// Anything is editable in the editor view; in a physical view, only objects that report
        /// they can be edited there.
        /// </summary>
        public bool IsEditableInCurrentView(IGraphicalObject g)
        {
            return IsInEditorView() || g.IsEditableInPhysicalDocument();
        }

        /// <summary>
        /// Mask takes precedence over dim when both are asked for. Select, zoom, zoom-on-cursor and
        /// thicken are independent and run in that order, so zooming sees the new selection and
        /// thickening flashes last.
        /// </summary>
        public void Navigate_HighlightObjectList(ISafeInterfaceList objectList, THighlightMethodSet highlightMethods, bool clearExisting)
        {
            if (highlightMethods.ContainsValue(THighlightMethod.eHighlightMethod_Mask))
            {
                Navigate_MaskList(objectList, clearExisting);
            }
            else if (highlightMethods.ContainsValue(THighlightMethod.eHighlightMethod_Dim))
            {
                Navigate_DimList(objectList, clearExisting);
            }

            if (highlightMethods.ContainsValue(THighlightMethod.eHighlightMethod_Select))
            {
                Navigate_SelectList(objectList, clearExisting);
            }

            if (highlightMethods.ContainsValue(THighlightMethod.eHighlightMethod_Zoom))
            {
                Navigate_ZoomOnList(objectList, clearExisting);
            }

            if (highlightMethods.ContainsValue(THighlightMethod.eHighlightMethod_ZoomCursorOn))
            {
                Navigate_ZoomCursorOnList(objectList, clearExisting);
            }

            if (highlightMethods.ContainsValue(THighlightMethod.eHighlightMethod_Thicken))
            {
                Navigate_ThickenList(objectList);
            }
        }

        /// <summary>
        /// Joins the bounding rectangles of the listed objects that are inside a container,
        /// excluding template graphics and hidden parameters. Starting from the max/min sentinel
        /// means an empty or uncontained list leaves the sentinel unchanged, and then no zoom is
        /// requested; otherwise the rectangle is padded to at least 500 by 300 before zooming.
        /// </summary>
        public void Navigate_ZoomOnList(ISafeInterfaceList objectList, bool clearExisting)
        {
            //We need to create a type to exclude distant parameters
            TCoordRect newRect = RtSchematicExt.DefaultMaxMinRect;
            BrNoTemplateNoHiddenParameter boundingRectangle = new BrNoTemplateNoHiddenParameter(null);
            foreach (IGraphicalObject graphicalObject in objectList.GetItems<IGraphicalObject>())
            {
                if (graphicalObject.GetState_IsInContainer())
                {
                    boundingRectangle.SetState_Object(graphicalObject);
                    TCoordRect nestedRect = boundingRectangle.Calculate();
                    newRect = nestedRect.EnclosingRectangle(newRect);
                }
            }

            HighlightUtils.CorrectWithNavigationZoomPrecision(serverDocument?.GetIData(), ref newRect);

            if (!newRect.RectangleEqualRectangle(RtSchematicExt.DefaultMaxMinRect))
            {
                const int minHorSpace = 500;
                const int minVertSpace = 300;

                // make sure there's enough room to see something
                GeometryUtils.ClipZoomRect(ref newRect, minHorSpace, minVertSpace);

                GetState_ViewNotifier().Notify_ZoomOnRectangle(newRect);
            }
        }

        /// <summary>
        /// Only objects whose rectangle fits entirely inside the current virtual view are counted.
        /// The view reference is released right after its rectangle is read, since only that
        /// rectangle is needed below.
        /// </summary>
        public void Navigate_ZoomCursorOnList(ISafeInterfaceList objectList, bool clearExisting)
        {
            var graphicalView = serverDocument?.GetFirstGraphicalView();
            if (graphicalView == null)
            {
                return;
            }

            TCoordRect docRect = graphicalView.GetState_VirtualRect().MyRectToCoordRect();
            ComObjectReleaser.ReleaseComObject(graphicalView);

            TCoordRect newRect = RtSchematicExt.DefaultMaxMinRect;
            BrNoTemplateNoHiddenParameter boundingRectangle = new BrNoTemplateNoHiddenParameter(null);

            foreach (IGraphicalObject graphicalObject in objectList.GetItems<IGraphicalObject>())
            {
                boundingRectangle.SetState_Object(graphicalObject);
                TCoordRect nestedRect = boundingRectangle.Calculate();
                //  only look at things that were inside the screen
                if (nestedRect.RectEnclosedInRect(docRect))
                {
                    // A single object gets a wider margin (150 by 50 DXP units converted to
                    // coordinates) than each object in a group (20 by 20), so one small item is
                    // not zoomed in too tightly.
                    if (objectList.GetCount_ISafeInterfaceList() == 1)
                    {
                        //  when there's only one thing, we want a borderzone.
                        nestedRect = nestedRect.InflateRect(RtSchematicExt.DxpsToCoord(150), RtSchematicExt.DxpsToCoord(50));
                    }
                    else
                    {
                        //  when we have multiple items, we don't need any borderzone.
                        nestedRect = nestedRect.InflateRect(RtSchematicExt.DxpsToCoord(20), RtSchematicExt.DxpsToCoord(20));
                    }
                    newRect = nestedRect.EnclosingRectangle(newRect);
                }
            }

            HighlightUtils.CorrectWithNavigationZoomPrecision(serverDocument?.GetIData(), ref newRect);
            if (!newRect.RectangleEqualRectangle(RtSchematicExt.DefaultMaxMinRect))
            {
                GetState_ViewNotifier().Notify_ZoomOnCursor(newRect);
            }
        }

        /// <summary>
        /// Object filter states are saved and all objects filtered so selection can be set freely,
        /// then restored. Selection changes are batched between `BeginUpdate` and `EndUpdate`; the
        /// end call is in finally, while the filter restore runs only when no exception occurs.
        /// </summary>
        public void Navigate_SelectList(ISafeInterfaceList objectList, bool clearExisting)
        {
            DocumentUtils.SaveAllObjectsCurrentFilterStatus(this);
            DocumentUtils.FilterAllObjects(this);

            GetState_SelectedObjects().BeginUpdate();

            try
            {
                if (clearExisting)
                {
                    DocumentUtils.DeSelectAll(this);
                }

                foreach (IGraphicalObject graphicalObject in objectList.GetItems<IGraphicalObject>())
                {
                    graphicalObject.SetState_Selection(true);
                }

                DocumentUtils.RestoreAllObjectsCurrentFilterStatus(this);
            }
            finally
            {
                GetState_SelectedObjects().EndUpdate();
            }
        }

        /// <summary>
        /// Briefly highlights the listed objects: the dimmed state is saved by list index, objects
        /// are thickened and drawn, the thread sleeps for the configured delay, then each object is
        /// restored and redrawn. The same index must refer to the same object in both loops, and
        /// the calling thread is blocked during the delay.
        /// </summary>
        public void Navigate_ThickenList(ISafeInterfaceList objectList)
        {
            int count = objectList.GetCount_ISafeInterfaceList();
            if (count == 0)
            {
                return;
            }

            ISCH_GraphicalViewInterface graphicalView = serverDocument?.GetFirstGraphicalView();
            if (graphicalView == null)
            {
                return;
            }

            using (new ComWrapperExt<ISCH_GraphicalViewInterface>(graphicalView, serverDocument))
            {
                bool[] oldMask = new bool[count];

                for (int i = 0; i < count; ++i)
                {
                    if (objectList.Get_ISafeInterfaceList(i) is IGraphicalObject graphicalObject)
                    {
                        oldMask[i] = graphicalObject.GetState_Dimmed();
                        graphicalObject.SetState_Dimmed(false);
                        graphicalObject.SetState_Thickened(true);
                        graphicalView.Draw(graphicalObject);
                    }
                }

                var globalSettings = IoCProvider.Resolve<IGlobalSettings>();
                System.Threading.Thread.Sleep(globalSettings.GetAFThickenDelay());

                for (int i = 0; i < count; ++i)
                {
                    if (objectList.Get_ISafeInterfaceList(i) is IGraphicalObject graphicalObject)
                    {
                        graphicalObject.SetState_Dimmed(oldMask[i]);
                        graphicalObject.SetState_Thickened(false);
                        graphicalView.Draw(graphicalObject);
                    }
                }
            }
        }

        /// <summary>
        /// With `clearExisting`, the document and every spatial object are dimmed first; listed
        /// objects are then undimmed, so the result highlights the list against a dimmed
        /// background. Without it, only the listed objects are undimmed.
        /// </summary>
        public void Navigate_DimList(ISafeInterfaceList objectList, bool clearExisting)
        {

            GetState_ViewNotifier().Notify_FilterChanging();
            if (clearExisting)
            {
                // Dim all the document objects
                SetState_Dimmed(true);

                foreach (IGraphicalObject obj in DataObject.GetObjects<IGraphicalObject>(TLookupDepth.eAnyChild, RtSchematicExt.SpatialObjectsSet))
                {
                    obj.SetState_Dimmed(true);
                }
            }

            // select items in objectList
            foreach (IGraphicalObject graphicalObject in objectList.GetItems<IGraphicalObject>())
            {
                graphicalObject.SetState_Dimmed(false);
            }

            GetState_ViewNotifier().Notify_ZoomRedraw();
        }

        /// <summary>
        /// Masking uses the disabled state rather than dimming; `isMasked` records a full-document
        /// mask only when `clearExisting` is set.
        /// </summary>
        public void Navigate_MaskList(ISafeInterfaceList objectList, bool clearExisting)
        {

            GetState_ViewNotifier().Notify_FilterChanging();
            if (clearExisting)
            {
                // Mask all the document objects
                isMasked = true;

                foreach (IGraphicalObject obj in DataObject.GetObjects<IGraphicalObject>(TLookupDepth.eAnyChild, RtSchematicExt.SpatialObjectsSet))
                {
                    obj.SetState_Disabled(true);
                }
            }

            // enable items in objectList
            foreach (IGraphicalObject graphicalObject in objectList.GetItems<IGraphicalObject>())
            {
                graphicalObject.SetState_Disabled(false);
            }

            GetState_ViewNotifier().Notify_ZoomRedraw();
            GetState_ViewNotifier().Notify_FullUpdate();
        }

        public void Navigate_Clear()
        {
            SchDataModel.Instance.Helper.Document_Navigate_Clear(this);
        }

        /// <summary>
        /// Returns without zooming when nothing is selected. The rectangle is adjusted for
        /// navigation precision, and if it still equals the sentinel no zoom is issued; otherwise
        /// it is padded to at least 500 by 300.
        /// </summary>
        public void Zoom_Selected()
        {
            if (this.GetState_SelectedObjects().Count() == 0)
            {
                return;
            }

            BrAllSelectedChildren boundingRectangle = new BrAllSelectedChildren(this);
            TCoordRect zoomRect = boundingRectangle.Calculate();

            HighlightUtils.CorrectWithNavigationZoomPrecision(serverDocument.GetIData(), ref zoomRect);
            if (!zoomRect.RectangleEqualRectangle(RtSchematicExt.DefaultMaxMinRect))
            {
                const int minHorSpace = 500;
                const int minVertSpace = 300;

                // make sure there's enough room to see something
                GeometryUtils.ClipZoomRect(ref zoomRect, minHorSpace, minVertSpace);

                GetState_ViewNotifier().Notify_ZoomOnRectangle(zoomRect);
            }
        }

        public void Zoom_Underlined(uint underlineColor)
        {
            // The first matching wire, or null, is handed to the helper together with the colour;
            // the helper decides what to do when none is found.
            var wire = this.DataObject.GetObjects<ISch_Wire>(TLookupDepth.eAnyChild, RtSchematicExt.WireObjectsSet)
                .FirstOrDefault(w => w.GetState_UnderlineColor() == underlineColor);

            SchDataModel.Instance.Helper.Document_Zoom_Underlined(this, wire, underlineColor);
        }

        /// <summary>
        /// Like `Zoom_Selected`, but the rectangle covers all enabled (unmasked) children and there
        /// is no early exit for an empty set; the sentinel check handles that case.
        /// </summary>
        public void Zoom_Filter()
        {
            BrAllEnabledChildren boundingRectangle = new BrAllEnabledChildren(this);
            TCoordRect zoomRect = boundingRectangle.Calculate();

            HighlightUtils.CorrectWithNavigationZoomPrecision(serverDocument.GetIData(), ref zoomRect);
            if (!zoomRect.RectangleEqualRectangle(RtSchematicExt.DefaultMaxMinRect))
            {
                const int minHorSpace = 500;
                const int minVertSpace = 300;

                // make sure there's enough room to see something
                GeometryUtils.ClipZoomRect(ref zoomRect, minHorSpace, minVertSpace);

                GetState_ViewNotifier().Notify_ZoomOnRectangle(zoomRect);
            }
        }

        /// <summary>
        /// Fits everything painted; when nothing is painted the calculator returns the sentinel and
        /// the sheet rectangle is used instead.
        /// </summary>
        public void Zoom_All()
        {
            TCoordRect zoomRect = new BrPainting(this).Calculate();

            if (zoomRect.RectangleEqualRectangle(RtSchematicExt.DefaultMaxMinRect))
            {
                zoomRect = GetState_OwnBoundingRectangle();
            }
            GetState_ViewNotifier().Notify_ZoomOnRectangle(zoomRect);
        }

        public void Zoom_Document()
        {
            TCoordRect zoomRect = GetState_OwnBoundingRectangle();
            GetState_ViewNotifier().Notify_ZoomOnRectangle(zoomRect);
        }

        /// <summary>
        /// First finds whether anything is selected, checking pins inside components too, and stops
        /// at the first hit. Then each spatial object is dimmed only when something is selected and
        /// the object is not; a component's pins are dimmed only when neither the pin nor its
        /// component is selected. With no selection everything ends up undimmed.
        /// </summary>
        public void Mask_Selected()
        {
            GetState_ViewNotifier().Notify_FilterChanging();
            bool docDimmed = false;

            var objects = DataObject.GetObjects<IGraphicalObject>(TLookupDepth.eAnyChild, RtSchematicExt.SpatialObjectsSet).ToList();

            foreach (IGraphicalObject g in objects)
            {
                if (g.GetState_Selection())
                {
                    docDimmed = true;
                    break;
                }
                if (g.GetState_ObjectId() == TObjectId.eComponent)
                {
                    if (g is SchBasicContainer container)
                    {
                        foreach (IGraphicalObject g2 in ((SchContainedObject)container).DataObject.GetObjects<IGraphicalObject>(TLookupDepth.eAnyChild, TObjectId.ePin))
                        {
                            if (g2.GetState_Selection())
                            {
                                docDimmed = true;
                                break;
                            }
                        }
                    }
                }
                if (docDimmed)
                {
                    break;
                }
            }

            SetState_Dimmed(docDimmed);

            foreach (IGraphicalObject g in objects)
            {
                bool selectState = g.GetState_Selection();
                g.SetState_Dimmed(!selectState & docDimmed);
                if (g.GetState_ObjectId() == TObjectId.eComponent)
                {
                    if (g is SchBasicContainer container)
                    {
                        foreach (IGraphicalObject pin in ((SchContainedObject)container).DataObject.GetObjects<IGraphicalObject>(TLookupDepth.eAnyChild, TObjectId.ePin))
                        {
                            pin.SetState_Dimmed((!pin.GetState_Selection() && !selectState) & docDimmed);
                        }
                    }
                }
            }

            GetState_ViewNotifier().Notify_ZoomRedraw();
        }

        private THighlightMethodSet GetCrossSelectHightlightMethods(IWorkspacePreferences prefs)
        {
            // Selection is always included; dimming is added only when the workspace preferences
            // exist and enable cross-select masking.
            THighlightMethodSet result = new THighlightMethodSet(THighlightMethod.eHighlightMethod_Select);
            if (prefs != null && prefs.GetCrossSelectMasking())
            {
                result.Set(THighlightMethod.eHighlightMethod_Dim);
            }

            return result;
        }

        /// <summary>
        /// Applies a cross-probe list from the physical design to this sheet, and the result
        /// reports whether anything changed. Parts, pins and nets are matched to schematic
        /// components, pins and wires by handle, in every project holding this document. Items
        /// marked unselected are deselected if currently selected; items marked selected are
        /// collected and highlighted in one call.
        /// </summary>
        public bool FastCrossSelectPhysical(ISCHCrossSelectList list, ref bool itemsSelected, bool clearExisting)
        {
            itemsSelected = false;
            bool designatorNotFound = false;

            if (clearExisting)
            {
                DocumentUtils.DeSelectAll(this);
            }

            // The optional deselect-all above has already run, so an empty list with
            // `clearExisting` still clears the selection before returning false.
            if (list.GetTotalCount() < 1)
            {
                return false;
            }

            string docPath = GetState_DocumentName();

            var itemsToSelect = new List<object>();

            IWorkspace workspace = GetWorkspace();

            if (list.GetPartCount() > 0 || list.GetPinCount() > 0)
            {
                // Create Dictionary to match sch components.
                var schComponentHashtable = new Dictionary<string, SchComponent>(StringComparer.OrdinalIgnoreCase);
                foreach (SchComponent schComponent in DataObject.GetObjects<SchComponent>(TLookupDepth.eAnyChild, TObjectId.eComponent))
                {
                    string schHandle = schComponent.GetState_Handle();
                    if (!schComponentHashtable.ContainsKey(schHandle))
                    {
                        schComponentHashtable.Add(schHandle, schComponent);
                    }
                }

                // Select the components which have no physical designator match found any more.
                foreach (IProject project in workspace.DM_ProjectCount().GetObjectsRelease(workspace.DM_Projects, workspace))
                {
                    // A project is searched only if it contains this document; the looked-up
                    // document is released at once because only its existence is checked.
                    IDocument doc = project.DM_GetDocumentFromPath(docPath);
                    if (doc != null)
                    {
                        ComObjectReleaser.ReleaseComObject(doc);
                        foreach (IDocument physicalDocument in project.DM_PhysicalDocumentCount().GetObjectsRelease(project.DM_PhysicalDocuments, project))
                        {
                            if (string.Equals(docPath, physicalDocument.DM_FullPath(), StringComparison.OrdinalIgnoreCase))
                            {
                                foreach (IPart logicalPart in physicalDocument.DM_PartCount().GetObjectsRelease(physicalDocument.DM_Parts, physicalDocument))
                                {
                                    string physicalDesignator = logicalPart.DM_PhysicalDesignator();
                                    string schHandle = logicalPart.DM_SchHandle();

                                    if (list.DesignatorExists("Part", physicalDesignator))
                                    {
                                        bool select = list.ItemSelected("Part", physicalDesignator);
                                        if (!schComponentHashtable.TryGetValue(schHandle, out SchComponent schComponent))
                                        {
                                            continue;
                                        }

                                        if (!select)
                                        {
                                            if (schComponent.GetState_Selection())
                                            {
                                                schComponent.SetState_Selection(false);
                                                designatorNotFound = true;
                                            }
                                        }
                                        else
                                        {
                                            itemsToSelect.Add(schComponent);
                                        }
                                    }

                                    if (list.GetPinCount() >= 1)
                                    {
                                        int partID = logicalPart.DM_PartID();
                                        foreach (INetItem nodeItem in logicalPart.DM_PinCount().GetObjectsRelease(logicalPart.DM_Pins, logicalPart))
                                        {
                                            int nodeItemPartID = nodeItem.DM_PartID();
                                            // Pin part ID 0 counts for every part of a multi-part
                                            // component; other pins must belong to this part. Pin
                                            // keys join designator and number with a hyphen, for
                                            // example "U1" and "5" give "U1-5".
                                            if (nodeItemPartID == 0 || nodeItemPartID == partID)
                                            {
                                                string pinNumber = nodeItem.DM_PinNumber();
                                                string fullPinNumber = String.Format("{0}{1}{2}", physicalDesignator, '-', pinNumber);
                                                if (list.DesignatorExists("Pin", fullPinNumber))
                                                {
                                                    bool select = list.ItemSelected("Pin", fullPinNumber);
                                                    //query the comp for designator
                                                    if (schComponentHashtable.TryGetValue(schHandle, out SchComponent pinOwnerComponent))
                                                    {
                                                        // iterate through the pin objects to find a matching designator
                                                        foreach (ISchPin pin in pinOwnerComponent.DataObject.GetObjects<ISchPin>(TLookupDepth.eAnyChild, TObjectId.ePin))
                                                        {
                                                            string pinDesignator = pin.GetState_Designator();
                                                            if (string.Equals(pinDesignator, pinNumber, StringComparison.OrdinalIgnoreCase))
                                                            {
                                                                if (!select)
                                                                {
                                                                    if (pin.GetState_Selection())
                                                                    {
                                                                        pin.SetState_Selection(false);
                                                                        designatorNotFound = true;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    itemsToSelect.Add(pin);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (list.GetNetCount() > 0)
            {
                // Create Dictionary to match sch wires.
                var schWireHashtable = new Dictionary<string, IWire>(StringComparer.OrdinalIgnoreCase);
                // Wires are keyed by handle, first entry wins; nets are then matched through the
                // data-model lines that carry those handles.
                foreach (IWire wire in DataObject.GetObjects<IWire>(TLookupDepth.eAnyChild, TObjectId.eWire))
                {
                    string schHandle = wire.GetState_Handle();
                    if (!schWireHashtable.ContainsKey(schHandle))
                    {
                        schWireHashtable.Add(schHandle, wire);
                    }
                }

                foreach (IProject project in workspace.DM_ProjectCount().GetObjectsRelease(workspace.DM_Projects, workspace))
                {
                    foreach (IDocument physicalDocument in project.DM_PhysicalDocumentCount().GetObjectsRelease(project.DM_PhysicalDocuments, project))
                    {
                        if (string.Equals(docPath, physicalDocument.DM_FullPath(), StringComparison.OrdinalIgnoreCase))
                        {
                            foreach (INet logicalNet in physicalDocument.DM_NetCount().GetObjectsRelease(physicalDocument.DM_Nets, physicalDocument))
                            {
                                string netName = logicalNet.DM_NetName();
                                if (list.DesignatorExists("Net", netName))
                                {
                                    bool select = list.ItemSelected("Net", netName);
                                    foreach (ILine line in logicalNet.DM_LineCount().GetObjectsRelease(logicalNet.DM_Lines, logicalNet))
                                    {
                                        string schHandle = line.DM_SchHandle();
                                        if (schWireHashtable.TryGetValue(schHandle, out IWire wire))
                                        {
                                            if (!select)
                                            {
                                                if (wire.GetState_Selection())
                                                {
                                                    wire.SetState_Selection(false);
                                                    designatorNotFound = true;
                                                }
                                            }
                                            else
                                            {
                                                itemsToSelect.Add(wire);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            using (ComWrapperExt<IWorkspacePreferences> prefsWrapper = new ComWrapperExt<IWorkspacePreferences>(workspace?.DM_Preferences(), workspace))
            {
                // Any item to select makes the result true as well, so the zoom and mask
                // preferences below apply whenever anything was selected or deselected.
                if (itemsToSelect.Count != 0)
                {
                    // Navigate_SelectList is too slow with thousands of items.
                    Navigate_HighlightObjectList(new SafeInterfaceList(itemsToSelect), GetCrossSelectHightlightMethods(prefsWrapper.Value), false);
                    itemsSelected = true;
                    designatorNotFound = true;
                }

                if (designatorNotFound && prefsWrapper.Value != null)
                {
                    if (prefsWrapper.Value.GetCrossSelectZooming())
                    {
                        Zoom_Selected();
                    }

                    if (prefsWrapper.Value.GetCrossSelectMasking())
                    {
                        Mask_Selected();
                    }
                }
                else if (clearExisting)
                {
                    Mask_Selected();
                }
            }
            
            return designatorNotFound;
        }
        
        /// <summary>
        /// Like the electrical grid prompt, but the accepted size is also pushed to the view
        /// through `UpdateEnvironmentVariables`.
        /// </summary>
        public bool Import_FromUser_VisibleGrid()
        {
            int temp = DataObject.GetVisibleGridSize();

            bool result = SchDataModel.Instance.Helper.GetCoord(ref temp, GetState_Unit(), "Choose a visible grid size");
            if (result)
            {
                DataObject.SetVisibleGridSize(temp);
                UpdateEnvironmentVariables();
                return true;
            }
            return false;
        }

        /// <summary>
        /// A confirmed dialog returns true even if the entered size is zero or negative, but only a
        /// positive size is stored and pushed to the view.
        /// </summary>
        public bool Import_FromUser_SnapGrid()
        {
            int temp = DataObject.GetSnapGridSize();

            bool result = SchDataModel.Instance.Helper.GetCoord(ref temp, GetState_Unit(), "Choose a snap grid size");
            if (result)
            {
                if (temp > 0)
                {
                    DataObject.SetSnapGridSize(temp);
                    UpdateEnvironmentVariables();
                }
                return true;
            }
            return false;
        }

        #region ISchDocument methods
        /// <summary>
        /// Each template identifier is written into the data object; values are stored as given,
        /// with no validation.
        /// </summary>
        public void SetTemplateInfo(string vaultGUID, string itemGUID, string revisionGUID, string vaultHRID,
                                    string revisionHRID)
        {
            DataObject.SetTemplateRevisionGUID(revisionGUID);
            DataObject.SetTemplateVaultGUID(vaultGUID);
            DataObject.SetTemplateRevisionHRID(revisionHRID);
            DataObject.SetTemplateVaultHRID(vaultHRID);
            DataObject.SetTemplateItemGUID(itemGUID);
        }

        public void SetPreferencesInfo(string vaultGUID, string revisionGUID)
        {
            DataObject.SetPropsVaultGUID(vaultGUID);
            DataObject.SetPropsRevisionGUID(revisionGUID);
        }

        /// <summary>
        /// This method is called only once, when document is loaded.
        /// </summary>
        public void SetOwner(IServerDocument serverDocumentOwner)
        {
            ComObjectReleaser.ReleaseComObject(serverDocument);
            ComObjectReleaser.ReleaseComObject(serverDocumentBasic);

            serverDocument = null;
            serverDocumentBasic = serverDocumentOwner;

            if (serverDocumentOwner is ISCH_DocumentInterface schDocumentInterfaceOwner)
            {
                serverDocument = schDocumentInterfaceOwner;
                SetDefaultDataFormat();
            }

            this.viewNotifier?.SetOwner(serverDocumentOwner);
        }

        /// <summary>
        /// The container's data object is passed as a filter, or null when the container is not a
        /// `SchBasicContainer`; the uniqueness rule itself lives in the data object.
        /// </summary>
        public bool IsIDUnique(string uniqueId, IBasicContainer intf)
        {
            SchBasicContainer container = intf as SchBasicContainer;
            SchDataObject filter = container != null ? ((SchContainedObject)container).DataObject : null;

            return DataObject.IsIdUnique(uniqueId, filter);
        }

        public string GetTemplateVaultGUID()
        {
            return DataObject.GetTemplateVaultGUID();
        }

        public string GetTemplateItemGUID()
        {
            return DataObject.GetTemplateItemGUID();
        }

        public string GetTemplateRevisionGUID()
        {
            return DataObject.GetTemplateRevisionGUID();
        }

        public string GetTemplateVaultHRID()
        {
            return DataObject.GetTemplateVaultHRID();
        }

        public string GetTemplateRevisionHRID()
        {
            return DataObject.GetTemplateRevisionHRID();
        }

        public string GetPropsVaultGUID()
        {
            return DataObject.GetPropsVaultGUID();
        }

        public string GetPropsRevisionGUID()
        {
            return DataObject.GetPropsRevisionGUID();
        }

        /// <summary>
        /// Returns null off the main thread as well as when no server document is attached; the
        /// caller receives the view reference directly, without a wrapper.
        /// </summary>
        public ISCH_GraphicalViewInterface GetGraphicalView()
        {
            if (!SynchronizationContext.Instance.IsMainThread())
            {
                return null;
            }

            return serverDocument?.GetFirstGraphicalView();
        }

        #endregion

        #region Dispatches from schdocument to wrapper calls

        public virtual bool CanDeleteObject(IBasicContainer container)
        {
            // virtual to support storage document which cannot delete any object
            return true;
        }
        /// <summary>
        /// Returns the menu id from the schematic preferences when the server interface and its
        /// preferences are available, otherwise an empty string.
        /// </summary>
        public virtual string GetPopupMenuID()
        {
            ISch_ServerInterface serverInterface = IoCProvider.ResolveOptional<ISch_ServerInterface>();
            using (var prefsWrapper = new ComWrapperExt<ISch_Preferences>(serverInterface?.GetState_SchPreferences(), serverInterface))
            {
                if (prefsWrapper.Value != null)
                {
                    return prefsWrapper.Value.Get_DocMenuID();
                }
            }

            return String.Empty;
        }

        public uint Get_UnderlineColorForDrawing(IBasicContainer container)
        {
            return this.netColorsCache.GetUnderlineColorForDrawing(container);
        }

        public void ResetNetColorsCache()
        {
            this.netColorsCache.Reset();
        }

        /// <summary>
        /// Created once through the overridable `CreateSelectionFilter` and kept for the document's
        /// lifetime; `DestroyObject` releases it.
        /// </summary>
        public ISch_SelectionFilter GetState_SelectionFilter()
        {
            // Don't use ComObjectReleaser here, since the returned filter is stored as a field.
            if (selectionFilter == null)
            {
                selectionFilter = CreateSelectionFilter();
            }
            return selectionFilter;
        }

        /// <summary>
        /// Creates the selection filter of this document. Overridable by derived documents.
        /// </summary>
        /// <returns>The Selection filter on this document.</returns>
        protected virtual ISch_SelectionFilter CreateSelectionFilter()
        {
            return SchDataModel.Instance.Helper.Document_CreateSelectionFilter() as ISch_SelectionFilter;
        }

        /// <summary>
        /// Lazily obtained from the helper and kept; `DestroyObject` frees it together with its
        /// wrapper.
        /// </summary>
        public ISchExpressionManager GetExpressionManager()
        {
            if (expressionManager == null)
            {
                expressionManager = SchDataModel.Instance.Helper.Document_GetExpressionManager(this) as ISchExpressionManager;
            }
            return expressionManager;
        }

        public string GenerateUniqueID()
        {
            return DataObject.GenerateUniqueId();
        }

        /// <summary>
        /// Return [true] if iID is equal to IUnknown
        /// Return [true] if the object's type is the same declared at iID
        /// Return [false] otherwise
        /// </summary>
        public bool SupportsObject(string uniqueId, Guid iID, out ISch_BasicContainer intf)
        {
            SchDataObject dataObject = DataObject.GetObjectByUniqueId(uniqueId) as SchDataObject;

            intf = dataObject?.GetOwner();

            if (intf == null)
            {
                return false;
            }

            if (iID.ToString().Equals(IUnknownGuidString))
            {
                return true;
            }

            var intfInterfaces = intf.GetType().GetInterfaces();
            return intfInterfaces.Any(i => i.GUID == iID);
        }
        #endregion

        public int GetState_MinorVersion()
        {
            return this.minorVersion;
        }
        #region Register/notify methods
        /// <summary>
        /// Broadcasts the same registration event for both registering and unregistering, with the
        /// container as event data; skipped when no robot manager is registered.
        /// </summary>
        private void NotifyOnRegistration(IBasicContainer container)
        {
            IRobotManager robotManager = IoCProvider.ResolveOptional<IRobotManager>();
            robotManager?.SendMessage(this, Consts.c_BroadCast, (ushort)ESCH_ServerEvent.eSERVER_OBJECTHASBEENREGISTERED, container);
        }

        /// <summary>
        /// The object is added before the broadcast, so listeners already see it in the document.
        /// </summary>
        public virtual void I_RegisterInDocument(IBasicContainer container)
        {
            AddContainedObject(container);

            NotifyOnRegistration(container);
        }

        public virtual void I_UnRegisterFromDocument(IBasicContainer container)
        {
            RemoveContainedObject(container);

            NotifyOnRegistration(container);
        }
        #endregion
        /// <summary>
        /// Sets the mask flag and the disabled state of every spatial object at any depth to the
        /// same value, so `false` unmasks the whole document.
        /// </summary>
        public void SetState_ObjectsDisableState(bool disable)
        {
            isMasked = disable;
            foreach (IGraphicalObject obj in DataObject.GetObjects<IGraphicalObject>(TLookupDepth.eAnyChild, RtSchematicExt.SpatialObjectsSet))
            {
                obj.SetState_Disabled(disable);
            }
        }

        /// <summary>
        /// Returns the id of a font that copies the document system font's attributes, with the
        /// size replaced by 90; the font manager returns the matching id.
        /// </summary>
        private int GetVerticalSysFontId()
        {
            int result = DataObject.GetSystemFont();
            int fontID = -1;
            int defaultSize = -1;
            bool isBold = false;
            bool isItalics = false;
            bool underline = false;
            bool strikeout = false;
            string fontName = null;

            SchDataFontManager.Instance.GetFontSpec(result, ref fontID, ref defaultSize, ref isBold, ref isItalics, ref underline, ref strikeout, ref fontName);
            defaultSize = 90;
            result = SchDataFontManager.Instance.GetFontID(fontID, defaultSize, isBold, isItalics, underline, strikeout, fontName);
            return result;
        }

        /// <summary>
        /// Pushes the horizontal and vertical system fonts plus snap and hot-spot grid settings
        /// from the data object to the first graphical view. Does nothing when there is no view;
        /// the visible grid is not part of this push.
        /// </summary>
        public void UpdateEnvironmentVariables()
        {
            ISCH_GraphicalViewInterface graphicalView = serverDocument?.GetFirstGraphicalView();
            if (graphicalView == null)
            {
                return;
            }

            using (new ComWrapperExt<ISCH_GraphicalViewInterface>(graphicalView, serverDocument))
            {
                graphicalView.SetState_HorizontalSysFontId(DataObject.GetSystemFont());
                graphicalView.SetState_VerticalSysFontId(GetVerticalSysFontId());

                graphicalView.SetState_SnapGridSize(DataObject.GetSnapGridSize());
                graphicalView.SetState_SnapGridOn(DataObject.GetSnapGridOn());

                graphicalView.SetState_HotSpotGridSize(DataObject.GetHotSpotGridSize());
                graphicalView.SetState_HotSpotGridOn(DataObject.GetHotSpotGridOn());
            }
        }

        public ISCH_DocumentInterface ServerDocument()
        {
            return serverDocument;
        }

        public IServerDocument ServerDocumentBasic()
        {
            return serverDocumentBasic;
        }

        /// <summary>
        /// Returns the first template found at any depth, or null.
        /// </summary>
        public ITemplate GetTemplate()
        {
            return DataObject.GetObjects<ITemplate>(TLookupDepth.eAnyChild, TObjectId.eTemplate).FirstOrDefault();
        }

        /// <summary>
        /// Moves the template to the start of the contained-object order when one exists.
        /// </summary>
        public void MoveTemplateToBeginning()
        {
            var template = GetTemplate();
            if (template != null)
            {
                MoveObjectToBeginning(template);
            }
        }

        /// <summary>
        /// Recomputes highlight arrays for a single object. The whole-document array is not reset
        /// here, so the result depends on whatever document spots it currently holds.
        /// </summary>
        public void SetState_HighlightedSpotsArrays(IGraphicalObject g)
        {
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedGridSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_MainHotSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_Object().Reset();

            HotSpotArrayFactory.Instance.HotSpotArray_Object().AddObjectHotSpots(g);

            UpdateHighlightedSpotsArrays();
        }

        /// <summary>
        /// Uses 1-based indexing into the shared hot-spot arrays. For each spot of the moved
        /// object, with the hot-spot grid on, an exact match with a document spot is tried first,
        /// then a document line passing within tolerance. If neither hits and the spot lies on the
        /// snap grid, it becomes a grid spot. Afterwards, each document spot lying on one of the
        /// object's lines is added as a line spot.
        /// </summary>
        private void UpdateHighlightedSpotsArrays()
        {
            int internalTolerance = GetState_InternalTolerance();

            bool spotWasFound = false;
            int hotsObjCount = HotSpotArrayFactory.Instance.HotSpotArray_Object().GetState_Count();

            for (int i = 1; i <= hotsObjCount; ++i)
            {
                TLocation objHotSp = HotSpotArrayFactory.Instance.HotSpotArray_Object().GetState_HotSpot(i);

                if (DataObject.GetHotSpotGridOn())
                {
                    spotWasFound = false;

                    var documentHotSpotsCount = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_Count();
                    for (int j = 1; (!spotWasFound) && (j <= documentHotSpotsCount); ++j)
                    {
                        TLocation docHotSp = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpot(j);
                        if (objHotSp.LocationsEqual(docHotSp))
                        {
                            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots().AddSingleLocation(objHotSp);
                            // The matched location goes in first, so the current count is its
                            // index, and the document objects at that spot are attached to the
                            // same entry.
                            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots().AddObjectsAtHotSpot(HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots().GetState_Count(), HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpotObjects(j));
                            spotWasFound = true;
                        }
                    }

                    if (!spotWasFound)
                    {
                        var documentHotsLinesCount = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_LineCount();
                        for (int j = 1; (!spotWasFound) && (j <= documentHotsLinesCount); ++j)
                        {
                            THotSpotLine docHotLine = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpotLine(j);
                            if (docHotLine.Location1.LocationOnLine(docHotLine.Location2, objHotSp, internalTolerance))
                            {
                                HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().AddSingleLocation(objHotSp);
                                HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().AddObjectsAtHotSpot(HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().GetState_Count(), HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpotLineObjects(j));
                                spotWasFound = true;
                            }
                        }
                    }
                }

                // `spotWasFound` is only set inside the hot-spot-grid branch; with that grid off
                // it stays false, so any spot on the snap grid qualifies.
                if (DataObject.GetSnapGridOn() && (!spotWasFound) && objHotSp.IsPointOnGrid( DataObject.GetSnapGridSize(), GetState_InternalTolerance()))
                {
                    HotSpotArrayFactory.Instance.HotSpotArray_HighlightedGridSpots().AddSingleLocation(objHotSp);
                }
            }

            if (DataObject.GetHotSpotGridOn())
            {
                var objectHotsLinesCount = HotSpotArrayFactory.Instance.HotSpotArray_Object().GetState_LineCount();
                for (int i = 1; i <= objectHotsLinesCount; ++i)
                {
                    THotSpotLine objHotSL = HotSpotArrayFactory.Instance.HotSpotArray_Object().GetState_HotSpotLine(i);
                    var documentHotsPointsCount = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_Count();
                    for (int j = 1; j <= documentHotsPointsCount; ++j)
                    {
                        TLocation docHotSp = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpot(j);
                        // Unlike the spot-on-line test above, this call passes no tolerance
                        // argument.
                        if (objHotSL.Location1.LocationOnLine(objHotSL.Location2, docHotSp))
                        {
                            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().AddSingleLocation(docHotSp);
                            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().AddObjectsAtHotSpot(HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().GetState_Count(), HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument().GetState_HotSpotObjects(j));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The electrical grid is considered only when the document's hot-spot grid is on and the
        /// caller asks for it; snap grid settings are passed as stored.
        /// </summary>
        public TLocation GetOffset_ForBestGrid(IHotSpotArray hotSpotsObject, bool electricalGrid)
        {
            return HotSpotUtils.GetOffset_ForBestGrid(
                hotSpotsObject,
                DataObject.GetHotSpotGridOn() && electricalGrid,
                DataObject.GetHotSpotGridSize(),
                DataObject.GetSnapGridOn(),
                DataObject.GetSnapGridSize());
        }

        /// <summary>
        /// Gathers non-inferred flattened components owning a sub-part with the given handle,
        /// ignoring case; a null flattened document gives an empty list.
        /// </summary>
        private List<IComponent> GetAllComponentsBySubPartHandle(IDocument documentFlattened, string schHandle)
        {
            var result = new List<IComponent>();
            if (documentFlattened == null)
            {
                return result;
            }

            foreach (IComponent component in documentFlattened.DM_ComponentCount().GetObjectsRelease(documentFlattened.DM_Components, documentFlattened))
            {
                if (!component.DM_IsInferredObject())
                {
                    foreach (IPart part in component.DM_SubPartCount().GetObjectsRelease(component.DM_SubParts, component))
                    {
                        if (string.Equals(part.DM_SchHandle(), schHandle, StringComparison.OrdinalIgnoreCase))
                        {
                            result.Add(component);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Toggles whether a component is fitted in the current variant by flipping its variation
        /// kind. Design or configured becomes alternate with the variant option shown; any other
        /// kind goes back to design with the option cleared. A missing variation is created as
        /// alternate. Parameter overrides are then recomputed. Returns false only when variant,
        /// physical document or component cannot be resolved.
        /// </summary>
        public bool ToggleComponentFittedInPhysicalSheet(ISchComponent schComponent, string physicalSheetName)
        {
            IWorkspace workspace = GetWorkspace();

            IProject project = workspace?.DM_FocusedProject();
            IProjectVariant projectVariant = project?.DM_CurrentProjectVariant();

            using (new ComWrapperExt<IProject>(project, workspace))
            using (new ComWrapperExt<IProjectVariant>(projectVariant, project))
            {
                if (projectVariant == null)
                {
                    return false;
                }

                IDocument document = DocumentUtils.FindDMDocument(serverDocument.GetDocumentName(), physicalSheetName);
                if (document == null)
                {
                    return false;
                }

                string instancePath = document.DM_PhysicalInstancePath();

                var components = GetAllComponentsBySubPartHandle(project.DM_DocumentFlattened(), schComponent.GetState_Handle());

                // At compile time if GUs are the same and the physical directory and filename match a list of
                // components, the last component in the list of dissimilar components gets the synchronisation,
                // thereby erasing any properties the user may have assigned to those other dissimilar
                // components.
                //
                // User Goal: remove the properties on all components in the group, resynchronise the group
                // and all components will have matching properties, including the defined one they set prior.
                IComponent component = components.Count == 1 ?
                    components[0] : components.FirstOrDefault(c => string.Equals(c.DM_PhysicalPath(), instancePath, StringComparison.OrdinalIgnoreCase));
                if (component == null)
                {
                    return false;
                }

                using (ComWrapperExt<IWorkspacePreferences> prefsWrapper = new ComWrapperExt<IWorkspacePreferences>(workspace.DM_Preferences(), workspace))
                {
                    IVariantOption variantOption = prefsWrapper.Value?.GetVariantOption();

                    project.DM_BeginUpdate();
                    try
                    {
                        IComponentVariation componentVariation = projectVariant.DM_FindComponentVariationByUniqueId(component.DM_UniqueId());
                        if (componentVariation != null)
                        {
                            var variationKind = componentVariation.DM_VariationKind();
                            if (variationKind == TVariationKind.eVariationKind_Design || variationKind == TVariationKind.eVariationKind_Configured)
                            {
                                componentVariation.DM_SetVariationKind(TVariationKind.eVariationKind_Alternate /*1*/);

                                schComponent.SetState_VariantOption(variantOption);
                            }
                            else
                            {
                                componentVariation.DM_SetVariationKind(TVariationKind.eVariationKind_Design /*0*/);
                                schComponent.SetState_VariantOption(null);
                            }
                        }
                        else
                        {
                            componentVariation = projectVariant.DM_AddComponentVariation();
                            componentVariation.DM_SetPhysicalDesignator(component.DM_PhysicalDesignator());
                            componentVariation.DM_SetUniqueId(component.DM_UniqueId());
                            componentVariation.DM_SetVariationKind(TVariationKind.eVariationKind_Alternate /*1*/);

                            schComponent.SetState_VariantOption(variantOption);
                        }

                        UpdateParametersOverrideStrings(schComponent as SchComponent, component, componentVariation, variantOption);

                        schComponent.GraphicallyInvalidate();
                    }
                    finally
                    {
                        project.DM_EndUpdate();
                    }
                }
            }

            return true;
        }

        #region Miscellaneous methods
        public void RecreateHandles()
        {
            DataObject.RecreateHandles();
        }

        /// <summary>
        /// Checks the basic owner reference, so it can be true even when the typed schematic
        /// reference is null.
        /// </summary>
        public bool HasServerDocument()
        {
            return serverDocumentBasic != null;
        }

        public int GetState_SchDocID()
        {
            return schDocId;
        }

        public bool UpdatePartsToLatestRevision(TUpdatePartTarget target, object contextObject, bool needConfirm, bool clearMessages, out int updatedCount, out int currentCount, out int errorCount)
        {
            return SchDataModel.Instance.Helper.Document_UpdatePartsToLatestRevision(this, target, contextObject, needConfirm, clearMessages, out updatedCount, out currentCount, out errorCount);
        }

        public bool HasPausedProcess()
        {
            // The wrapper releases the view reference after the check; no view, or no command
            // runner, counts as not paused.
            using (ComWrapperExt<ISCH_GraphicalViewInterface> graphicalView = new ComWrapperExt<ISCH_GraphicalViewInterface>(serverDocument?.GetFirstGraphicalView(), serverDocument))
            {
                ICmdRunner cmdRunner = graphicalView.Value?.CmdRunner();
                return cmdRunner != null && cmdRunner.IsPaused();
            }
        }

        #endregion

        public TSheetReferenceZoneStyle GetState_ReferenceZoneStyle()
        {
            return DataObject.GetReferenceZoneStyle();
        }

        public void SetState_ReferenceZoneStyle(TSheetReferenceZoneStyle value)
        {
            DataObject.SetReferenceZoneStyle(value);
        }

        public int GetState_SheetNumberSpaceSize()
        {
            return DataObject.GetSheetNumberSpaceSize();
        }

        public void SetState_SheetNumberSpaceSize(int value)
        {
            DataObject.SetSheetNumberSpaceSize(value);
        }

        public void Notify_FullUpdate()
        {
            GetState_ViewNotifier().Notify_FullUpdate();
        }

        /// <summary>
        /// Beyond the base fields, only the cached vault name is copied to another `SchDocument`;
        /// the other local caches are not copied.
        /// </summary>
        protected override void CopyFieldsTo(SchBasicContainer container)
        {
            base.CopyFieldsTo(container);
            SchDocument doc;
            if ((doc = container as SchDocument) != null)
            {
                doc.releaseVaultName = this.releaseVaultName;
            }
        }

        /// <summary>
        /// Refreshes the sheet-style cache on every call, then returns a rectangle with its origin
        /// at the bottom-left corner; for example a 1000 by 800 sheet gives (0, 0) to (1000, 800).
        /// </summary>
        public override TCoordRect GetState_OwnBoundingRectangle()
        {
            Update_SheetStyle();
            return new TCoordRect
            {
                Left = 0,
                Bottom = 0,
                Right = sheetSizeX,
                Top = sheetSizeY
            };
        }

        public override string GetState_IdentifierString()
        {
            return GetState_DocumentName();
        }

        /// <summary>
        /// Always returns false: the document offers no properties dialog of its own, and
        /// `PostProcess_Import_FromUser` handles the follow-up.
        /// </summary>
        public override bool Import_FromUser()
        {
            return false;
        }

        public override void PostProcess_Import_FromUser()
        {
            // Reapplies sheet, view and grid settings, then marks the owner modified and
            // broadcasts the modified-changed notification so listeners refresh; without an owner
            // only the local update runs.
            UpdateDocumentProperties();

            if (serverDocumentBasic != null)
            {
                serverDocumentBasic.SetModified(true);

                GlobalVars.Client.BroadcastNotification(new DocumentNotification(
                        (ushort)TDocumentNotification.eDocumentNotificationModifiedChanged,
                        serverDocumentBasic,
                        null));
            }
        }

        /// <summary>
        /// The notifier receives a factory rather than an instance, so the helper-side notifier is
        /// created by the `ViewNotifier` itself; derived documents can supply another notifier.
        /// </summary>
        protected virtual ViewNotifier GetViewNotifier()
        {
            return new ViewNotifier(() =>
                SchDataModel.Instance.Helper.Document_CreateViewNotifier(this) as IViewNotifier);
        }

        /// <summary>
        /// Editability depends only on the read-only flag set through `SetReadOnly`.
        /// </summary>
        public override bool GetState_IsEditable()
        {
            return !this.forcedReadonly;
        }

        public bool GetReadOnly()
        {
            return !this.GetState_IsEditable();
        }

        public void SetReadOnly(bool value)
        {
            this.forcedReadonly = value;
        }

        /// <summary>
        /// Intentionally empty hook; derived documents override it to react to modified-state
        /// changes.
        /// </summary>
        public virtual void DocumentModifiedChanged(bool changed)
        {
        }

        public void RedrawTo(object graphicCanvas, int printKind, int printWhat) 
        {
            SchDataModel.Instance.Helper.Document_RedrawTo(this, graphicCanvas, printKind, printWhat);
        }
        #region Dc sources and Probes

        /// <summary>
        /// Gets the source signal implementation from a signal harness with the given name.
        /// </summary>
        public IImplementation GetSourceSignal(string name)
        {
            // Returns null both when the document has no source-signal list and when the name is
            // not found.
            SchSourceSignalList list = SchSourceSignalList.GetSourceSignalList(this);
            return list?.GetSourceSignal(name);
        }

        /// <summary>
        /// Adds a source signal implementation to a signal harness with the given name.
        /// </summary>
        public IImplementation AddSourceSignal(string name, string type)
        {
            // The list is created the first time a signal is added, so documents without sources
            // carry no list.
            SchSourceSignalList list = SchSourceSignalList.GetSourceSignalList(this) ?? SchSourceSignalList.CreateSourceSignalList(this);
            var result = list.AddSourceSignal(name, type);
            return result;
        }

        /// <summary>
        /// Removes a source signal implementation from a signal harness with the given name.
        /// </summary>
        public void RemoveSourceSignal(string name)
        {
            SchSourceSignalList list = SchSourceSignalList.GetSourceSignalList(this);
            if (list == null)
            {
                return;
            }

            list.RemoveSourceSignal(name);

            // Once its last signal is removed, the whole list is removed from the document,
            // keeping the same state as a document that never had sources.
            if (list.Count < 1)
            {
                SchSourceSignalList.RemoveSourceSignalList(this, list);
            }
        }

        /// <summary>
        /// Gets a string containing model names of all available signal source implementations within a signal harness.
        /// </summary>
        public string GetAvailableSourceSignalNames()
        {
            SchSourceSignalList list = SchSourceSignalList.GetSourceSignalList(this);
            if (list == null)
            {
                return string.Empty;
            }

            string result = string.Empty;

            // Every model name is followed by a CRLF, including the last, so two sources named A
            // and B give "A\r\nB\r\n"; no list gives an empty string.
            var count = list.Count;
            for (int i = 0; i < count; ++i)
            {
                result += list.GetSourceSignal(i).GetState_ModelName();
                result += "\r\n";
            }

            return result;
        }

        /// <summary>
        /// Places a simulation probe with specified measurement type.
        /// </summary>
        /// <param name="argMeasurementType">
        /// The type of measurement. For example:  VoltageNet,VoltageDiff,CurrentNet,Voltage,Current.
        /// </param>
        public IProbe PlaceSingleProbe(string argMeasurementType)
        {
            // Differential voltage probes are placed in drag mode and every other measurement type
            // in single mode; the options string carries the probe type and the given measurement
            // type.
            TPlacementMode mode =
               string.Equals(argMeasurementType, "VoltageDiff", StringComparison.OrdinalIgnoreCase) ? TPlacementMode.PlacementMode_Drag : TPlacementMode.PlacementMode_Single;
            StringBuilder options = new StringBuilder("ProbeType=SimulationProbe|MeasurementType=" + argMeasurementType);
            IGraphicalObject probe = null;

            // `GetGraphicalView` returns null off the main thread, so placement then does nothing
            // and null is returned.
            var graphicalView = GetGraphicalView();
            if (graphicalView == null)
            {
                return null;
            }
            graphicalView.ObjectEditor().PlaceObject(TObjectId.eProbe, options, mode, this, graphicalView, ref probe, null, 0);
            return probe as IProbe;
        }

        /// <summary>
        /// Places a simulations source with specified LibReference.
        /// </summary>
        /// <param name="argLibReference">
        /// The source, for example: "VPULSE".
        /// </param>
        public ISchComponent PlaceSingleSource(string argLibReference)
        {

            // Need to make sure that Source gets placed at the correct coordinates
            // Source's orientation not passed from SigInt but is derived inside the editor.
            StringBuilder options = new StringBuilder(
                "Library=Simulation Generic Components:\\SchLib\\0.schlib" +
                "|SourceLibraryName=Simulation Generic Components.IntLib" +
                "|LibReference=" + argLibReference + "|PartId=1" +
                "|ModelType=SIM" + "|PlacementMode=Single"
                );
            IGraphicalObject placedObject = null;

            // Placement works only when the basic owner supports integrated-component commands;
            // otherwise, or when the placed object is not a component, null is returned.
            if (ServerDocumentBasic() is ISCHDocumentCommands documentCommands)
            {
                placedObject = documentCommands.PlaceIntegratedComponent(GlobalVars.Client.GetCurrentView(), options);
            }

            return placedObject as ISchComponent;
        }
        #endregion
    }
}
