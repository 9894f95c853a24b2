/*
 * Drives drag-and-drop placement onto a schematic view. It keeps one shared global component as
 * the preview, moves it to a grid-snapped cursor position and draws it in invert mode, so drawing
 * it again at the same place erases it. HandleDragEnter checks the editor state, installs key
 * handlers that rotate or mirror the preview, and calls the subclass's HandleEnter. It then
 * records placement timing in analytics. BeginDragIntegratedComponent loads a library component
 * from parsed drag parameters and copies it into the global component, first saving a replica.
 * HandleDragDrop, HandleDragLeave and Dispose tear this state down, and FinishCommand restores the
 * global component from the replica.
 */
namespace Melnotro.Sch.Core.Interactive
{
    using Melnotro.Edp.Classes.Utils;
    using Melnotro.Sch.Base.Settings;
    using Melnotro.Sch.Base.Utils;
    using Melnotro.Sch.Core.Utils;
    using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
    using Melnotro.Sch.DataModel.EngineObjects.Utils;
    using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
    using Basic;
    using DXP;
    using RT_ClientServerInterface;
    using RT_DragDrop;
    using RT_PerformanceAnalytics;
    using RT_ProductFeatureInterfaces;
    using RT_SafeInterfaceList;
    using Rt_Schematic;
    using rt_basic;
    using TShiftState = rt_basic.TShiftState;
    using TPlacementMode = RT_PerformanceAnalytics.TPlacementMode;
    using GlobalVars = DXP.GlobalVars;
    using SCH;
    using SCHInterfaces;
    using static SysOps;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Subclasses supply the per-drag-object flags and the enter, leave and drop behaviour. The
    /// public IDragDropTarget handlers here fix the order of drawing, key handling and cleanup
    /// around them.
    /// </summary>
    public abstract class DragDropTargetBase : IDragDropTarget, IDisposable
    {
        /// <summary>
        /// Only IntegratedComponent is assigned in this class, by BeginDragIntegratedComponent.
        /// ChangeDragDropComponent ignores key actions in every other mode.
        /// </summary>
        public enum DragVaultComponentMode
        {
            Unspecified,
            IntegratedComponent,
            DeviceSheet,
            NonIntegratedComponent,
            None
        }

        /// <summary>
        /// Cached by GetGlobalSchComponent. The same object is moved, drawn, rotated and
        /// overwritten throughout a drag.
        /// </summary>
        private ISchComponent globalSchComponent;
        /// <summary>
        /// Built fresh in InitDragDropHandlers on each drag enter and set to null on drop or leave.
        /// While it is null, HandleKeyPress returns false.
        /// </summary>
        private EventHandlerList eventHandlerList;
        /// <summary>
        /// Replica of the global component taken before a library component is copied over it.
        /// While it is non-null, FinishCommand has work to do.
        /// </summary>
        private ISchComponent saveSchComponent;
        /// <summary>
        /// DateTime.MinValue means no start time is known, and HandleDragEnter then skips the
        /// analytics report.
        /// </summary>
        private DateTime startTime;

        /// <summary>
        /// Bounds of the dragged symbol, which NeedsPaint compares against the repaint region.
        /// Returning false means paint messages leave the preview alone.
        /// </summary>
        protected abstract bool GetBoundingRectangle(IDragDropObject dragDropObject, out TCoordRect br);

        /// <summary>
        /// HandleDragOver does nothing until this is true. BeginDragIntegratedComponent sets it
        /// once the component has been copied into the global component.
        /// </summary>
        protected abstract bool GetSymbolLoaded(IDragDropObject dragDropObject);

        protected abstract void SetSymbolLoaded(IDragDropObject dragDropObject, bool loaded);

        /// <summary>
        /// Tracks whether the inverted preview is on screen now, so the next redraw knows it must
        /// first erase the old image.
        /// </summary>
        protected abstract bool GetSymbolDrawn(IDragDropObject dragDropObject);

        protected abstract void SetSymbolDrawn(IDragDropObject dragDropObject, bool drawn);

        /// <summary>
        /// Returning false cancels the drag through SetCancelDragDrop. The subclass may set
        /// startTime and PlacementSource here, before HandleDragEnter reads them.
        /// </summary>
        protected abstract bool HandleEnter(IDragDropObject dragDropObject, IServerDocumentView serverDocumentView);

        protected abstract void HandleLeave(IDragDropObject dragDropObject);

        protected abstract void HandleDrop(IDragDropObject dragDropObject);

        public ISchDocument SchDocument { get; }

        public ISCHPainter Painter { get; }

        public ISCH_GraphicalViewInterface SchView { get; private set; }

        public IObjectGraphicalEditor ObjectEditor { get; private set; }

        public ICmdRunner CmdRunner { get; private set; }

        public DragVaultComponentMode DragMode { get; protected set; }

        /// <summary>
        /// Combined with the "SCH" prefix and the drag-drop mode to build the analytics feature
        /// name reported in HandleDragEnter.
        /// </summary>
        public TPlacementSource PlacementSource { get; protected set; }

        /// <summary>
        /// The view, object editor and command runner all come from the document's first graphical
        /// view. Dispose releases them and sets them to null.
        /// </summary>
        protected DragDropTargetBase(ISchDocument schDocument, ISCHPainter painter)
        {
            SchDocument = schDocument;
            Painter = painter;
            DragMode = DragVaultComponentMode.Unspecified;
            PlacementSource = TPlacementSource.Unknown;

            SchView = schDocument.ServerDocument().GetFirstGraphicalView();
            ObjectEditor = SchView.ObjectEditor();
            CmdRunner = SchView.CmdRunner();
        }

        /// <summary>
        /// Each public drag handler except HandleKeyPress returns early when this is true. That
        /// happens when any handle is missing, the document is not in an editor view, or a command
        /// process is running.
        /// </summary>
        protected bool InvalidState()
        {
            return SchView == null ||
                   SchDocument == null ||
                   ObjectEditor == null ||
                   CmdRunner == null ||
                   !SchDocument.IsInEditorView() ||
                   CmdRunner.HasRunningProcess();
        }

        /// <summary>
        /// Hands the component to the view inside an ExportToScreenNotification. Per the invert
        /// drawing, two calls at one position leave the screen unchanged.
        /// </summary>
        protected void ExportToScreenInvert(IGraphicalObject component)
        {
            var notification = new ExportToScreenNotification(component);
            SchView.ReceiveNotification(notification);            
        }

        /// <summary>
        /// Fetched from the factory once, for the document's unit system, and then reused. If the
        /// factory result is not an ISchComponent, the field stays null and the fetch is repeated
        /// on the next call.
        /// </summary>
        protected virtual IGraphicalObject GetGlobalSchComponent()
        {
            return globalSchComponent ??
                (globalSchComponent = ObjectsFactory.Instance.GetGlobalObject(TObjectId.eSchComponent, SchDocument.GetState_UnitSystem(), TExtendedObjectId.eNone) as ISchComponent);
        }

        /// <summary>
        /// Drag objects that do not carry parameters clear the start time. Otherwise their
        /// parameter string is parsed and searched for "StartTime".
        /// </summary>
        protected void LookupStartTimeFromDragDrop(IDragDropObject dragDropInfo)
        {
            var dragDropInfoParams = dragDropInfo as IDragDropObjectParameters;

            if (dragDropInfoParams == null)
            {
                startTime = DateTime.MinValue;
                return;
            }
     
            var parameters = ParameterUtils.ParseParametersStateString(dragDropInfoParams.GetAsString());
            LookupStartTimeFromParams(parameters);
        }

        /// <summary>
        /// DateTime.TryParse uses the current culture. A missing or unparsable "StartTime" leaves
        /// startTime at MinValue, which turns analytics off for this drag.
        /// </summary>
        protected void LookupStartTimeFromParams(Dictionary<string, string> parameters)
        {
            if (parameters.TryGetValue("StartTime", out string startTimeText) &&
                DateTime.TryParse(startTimeText, out DateTime parsedStartTime))
            {
                startTime = parsedStartTime;
                return;
            }

            startTime = DateTime.MinValue;
        }

        /// <summary>
        /// The comparison ignores case, so a path whose kind is "SchLib" maps to SchematicLibrary.
        /// Both the plain and the SVN database kinds map to DatabaseLibrary, and any other kind
        /// gives Unknown.
        /// </summary>
        protected TPlacementSource LookupPlacementSource(string sourceLibraryName)
        {
            var documentKindName = ClientUtils.Instance.GetDocumentKindFromDocumentPath(sourceLibraryName);
            var sc = StringComparer.OrdinalIgnoreCase;

            if (sc.Equals(documentKindName, "DATABASELIB") || 
                sc.Equals(documentKindName, "SVNDATABASELIB"))
            {
                return TPlacementSource.DatabaseLibrary;
            }

            if (sc.Equals(documentKindName, "INTLIBRARY"))
            {
                return TPlacementSource.IntegratedLibrary;
            }

            if (sc.Equals(documentKindName, "SCHLIB"))
            {
                return TPlacementSource.SchematicLibrary;
            }

            return TPlacementSource.Unknown;
        }

        public virtual void HandleDragOver(IDragDropObject argDragDropInfo)
        {
            if (InvalidState())
            {
                return;
            }

            if (!GetSymbolLoaded(argDragDropInfo))
            {
                return;
            }

            // Resets the cursor to an arrow on every drag-over event.
            SetCursor(argDragDropInfo, Cursors.Arrow);

            // The logical cursor must be current before GetStateDragLocation reads it to compute
            // the snapped position.
            SchView.UpdateLogicalCursorPosition();

            var component = GetGlobalSchComponent();
            var dragLocation = GetStateDragLocation(component);
            // Screen updates are batched around the erase and redraw, and the finally block ends
            // the batch even if drawing throws.
            SchView.BeginScreenUpdate(true);

            try
            {
                // The preview is drawn in invert mode, so drawing it again at the old place erases it.
                if (GetSymbolDrawn(argDragDropInfo))
                {
                    ExportToScreenInvert(component);
                }

                // The component is moved only after the old image is erased, because erasing has
                // to happen at the old position.
                component.MoveToXY(dragLocation.X, dragLocation.Y);
                SchDocument.SetState_HighlightedSpotsArrays(component);
                ExportToScreenInvert(component);
            }
            finally
            {
                SchView.EndScreenUpdate();
            }

            // Marks the preview as on screen, so the next drag-over erases it before moving.
            SetSymbolDrawn(argDragDropInfo, true);
        }

        public void HandleDragDrop(IDragDropObject argDragDropInfo)
        {
            if (InvalidState())
            {
                return;
            }

            // The subclass handles the drop first, while the key handlers, hotspots and replica
            // are still in place. They are cleared afterwards in this order.
            HandleDrop(argDragDropInfo);

            FinishDragDropHandlers();
            ResetHotSpots();
            FinishCommand();
        }

        public void HandleDragEnter(IDragDropObject argDragDropInfo)
        {
            if (InvalidState())
            {
                return;
            }

            // Cleared before HandleEnter so that a value the subclass sets is detectable and stale
            // values from an earlier drag are not reused.
            startTime = DateTime.MinValue;
            PlacementSource = TPlacementSource.Unknown;

            var document = SchDocument.ServerDocument();
            var schView = document.GetFirstGraphicalView();
            // The wrapper is disposed at the end of the using block, so serverDoc must not be used
            // after it.
            using (new ComWrapperExt<ISCH_GraphicalViewInterface>(schView, document))
            {
                IServerDocumentView serverDoc = schView;

                if (schView != null)
                {
                    InitDragDropHandlers();

                    if (!HandleEnter(argDragDropInfo, serverDoc))
                    {
                        argDragDropInfo.SetCancelDragDrop(true);
                    }
                }
            }

            // Falls back to the drag object's own parameters only when HandleEnter set no start
            // time. If neither source has one, nothing is reported.
            if (startTime == DateTime.MinValue)
            {
                LookupStartTimeFromDragDrop(argDragDropInfo);

                if (startTime == DateTime.MinValue)
                {
                    return;
                }
            }

            var featureName = PerformanceAnalytics.BuildPlacementFeatureName("SCH", PlacementSource, TPlacementMode.DragDrop);
            // A start time 1.5 s before now gives 1500. The int cast drops any fractional
            // milliseconds.
            var milliseconds = (DateTime.Now - startTime).TotalMilliseconds;

            PerformanceAnalytics.TrackFeatureValuePerformance(featureName, (int)milliseconds);
        }

        /// <summary>
        /// Unlike HandleDragDrop, this does not call FinishCommand. DragLeavePostProcess bundles
        /// FinishCommand with PostProcess for subclasses.
        /// </summary>
        public void HandleDragLeave(IDragDropObject argDragDropInfo)
        {
            if (InvalidState())
            {
                return;
            }

            HandleLeave(argDragDropInfo);
            Painter.ClearTempGroups(true, true, true);
            // Invalidating repaints the view without the preview, whose temporary groups were just
            // cleared.
            SchView.Invalidate();
            FinishDragDropHandlers();
            ResetHotSpots();
        }

        public bool HandleKeyPress(IDragDropObject argDragDropInfo, int argKey, TShiftState argShift)
        {
            // Without a handler list, as outside a drag, the result is false.
            return eventHandlerList?.CallHandlerByKey(argKey, argShift, argDragDropInfo) ?? false;
        }

        public void HandleDragPaint(IDragDropObject argDragDropInfo, TMsg argMsg)
        {
            var handle = SchView.GetHandle();
            // Only paint messages addressed to this view's window are handled.
            if (argMsg.Hwnd != handle || InvalidState()) return;

            var clientRect = SchView.GetState_ClientRect();
            var rect = new RECT
            {
                Right = clientRect.Right,
                Left = clientRect.Left,
                Top = clientRect.Top,
                Bottom = clientRect.Bottom
            };

            // Starts from the client rectangle and narrows it to the pending update region without
            // erasing the background.
            GetUpdateRect(handle, ref rect, false);

            // The preview is inverted off before the view repaints and inverted back on
            // afterwards, so the repainted area still shows exactly one copy of it.
            if (NeedsPaint(rect, argDragDropInfo))
            {
                var component = GetGlobalSchComponent();
                ExportToScreenInvert(component);
                SchView.PaintNow(argMsg);
                ExportToScreenInvert(component);
            }
        }

        /// <summary>
        /// Converts the symbol bounds to screen coordinates with the painter's zoom correction and
        /// tests them for overlap with the update rectangle, edges included. An update rectangle
        /// with Right 100 and a symbol whose Left is 100 counts as overlapping.
        /// </summary>
        private bool NeedsPaint(RECT rect, IDragDropObject dragDropInfo)
        {
            if (!GetBoundingRectangle(dragDropInfo, out TCoordRect br))
            {
                return false;
            }

            var dragLeft = Painter.ZoomCorrectCoordX(br.Left);
            var dragRight = Painter.ZoomCorrectCoordX(br.Right);
            var dragTop = Painter.ZoomCorrectCoordY(br.Top);
            var dragBottom = Painter.ZoomCorrectCoordY(br.Bottom);

            return rect.Right >= dragLeft &&
                   rect.Left <= dragRight &&
                   rect.Bottom >= dragTop &&
                   rect.Top <= dragBottom;
        }

        /// <summary>
        /// Moves the component to the raw cursor for a moment, collects its hotspots and asks for
        /// the offset that puts them on the best grid, then puts it back. Cursor (1000, 2000) with
        /// offset (-30, 10) gives (970, 2010). The component's location is the same on return, and
        /// callers move it themselves.
        /// </summary>
        private TLocation GetStateDragLocation(IGraphicalObject component)
        {
            var dragPositionOld = component.GetState_Location();
            var dragCursorX = SchView.GetState_CursorX();
            var dragCursorY = SchView.GetState_CursorY();
            component.MoveToXY(dragCursorX, dragCursorY);

            var hotspotArray = HotSpotArrayFactory.Instance.HotSpotArray_Object();
            hotspotArray.Reset();
            hotspotArray.AddObjectHotSpots(component);

            var hotSpotOffset = SchDocument.GetOffset_ForBestGrid(hotspotArray, true);
            component.MoveToXY(dragPositionOld.X, dragPositionOld.Y);

            return new TLocation
            {
                X = dragCursorX + hotSpotOffset.X,
                Y = dragCursorY + hotSpotOffset.Y
            };
        }

        /// <summary>
        /// Each process id is mapped to an action that ChangeDragDropComponent wraps in erase,
        /// placement and redraw steps. Every rotation and mirror pivots on the snapped drag
        /// location.
        /// </summary>
        protected virtual void InitDragDropHandlers()
        {
            eventHandlerList = new EventHandlerList(SchView);

            AddComponentActionHandler(
                "@PLSCH:InteractiveXFlip",
                (component) => component.Mirror(GetStateDragLocation(component)));

            AddComponentActionHandler(
                "@PLSCH:InteractiveYFlip",
                (component) =>
                {
                    // Implemented as a 180-degree rotation followed by the same mirror the X flip
                    // uses, both about one pivot.
                    var location = GetStateDragLocation(component);
                    component.RotateBy90(location, TRotationBy90.eRotateBy90_CurrentPlus180);
                    component.Mirror(location);
                });

            AddComponentActionHandler(
                "@PLSCH:InteractiveRotate", 
                (component) => component.RotateBy90(GetStateDragLocation(component), TRotationBy90.eRotateBy90_CurrentPlus90));

            AddComponentActionHandler(
                "@PLSCH:InteractiveRotateCW",
                (component) => component.RotateBy90(GetStateDragLocation(component), TRotationBy90.eRotateBy90_CurrentPlus270));

            // The dialog-based edit handler is registered only when the schematic features allow
            // dialogs during interactive processes.
            if (IoCProvider.Resolve<ISchematicFeatures>().DialogsInInteractiveProcesses())
            {
                AddComponentActionHandler(
                    "@PLSCH:InteractiveEditWithDialog", 
                    (component) => component.Import_FromUser());
            }
        }

        /// <summary>
        /// Clears the shared hotspot arrays that the preview fills, so highlights from this drag do
        /// not carry over into the next one.
        /// </summary>
        private void ResetHotSpots()
        {
            HotSpotArrayFactory.Instance.HotSpotArray_Object().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedHotSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedLineSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_HighlightedGridSpots().Reset();
            HotSpotArrayFactory.Instance.HotSpotArray_MainHotSpots().Reset();
        }

        private void FinishDragDropHandlers()
        {
            eventHandlerList = null;
        }

        private void SetCursor(IDragDropObject dragDropObject, Cursor cursor)
        {
            // Passes the Windows Forms cursor's native handle to the drag object as an unsigned
            // pointer.
            dragDropObject.SetCursor((UIntPtr)cursor.Handle.ToInt64());
        }

        /// <summary>
        /// Runs the process control's pre-processing on the client's current view. It is skipped
        /// when there is no current view or no process control, and the StringBuilder passed in is
        /// never read back.
        /// </summary>
        protected void PreProcess()
        {
            var client = GlobalVars.Client;
            var server = IoCProvider.Resolve<IServerModule>();

            using (var view = new ComWrapperExt<IServerDocumentView>(client.GetCurrentView(), client))
            {
                if (view.Value != null)
                {
                    using (var process = new ComWrapperExt<IProcessControl>(server?.GetProcessControl(), server))
                    {
                        process.Value?.PreProcess(view.Value, new System.Text.StringBuilder());
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of PreProcess. It is skipped in the same cases.
        /// </summary>
        protected void PostProcess()
        {
            var client = GlobalVars.Client;
            var server = IoCProvider.Resolve<IServerModule>();

            using (var view = new ComWrapperExt<IServerDocumentView>(client.GetCurrentView(), client))
            {
                if (view.Value != null)
                {
                    using (var process = new ComWrapperExt<IProcessControl>(server?.GetProcessControl(), server))
                    {
                        process.Value?.PostProcess(view.Value, new System.Text.StringBuilder());
                    }
                }
            }
        }

        protected bool BeginDragIntegratedComponent(string parametersString, Dictionary<string, string> parameters, IDragDropObject dragDropObject)
        {
            // getting library
            parameters.TryGetValue("Library", out string libraryPath);

            // The prefix is 12 characters long, so "LibraryPath:Libs\A.IntLib" becomes
            // "Libs\A.IntLib". That is combined with the application base directory, whose
            // trailing separator GetDirectoryName removes.
            if (libraryPath?.StartsWith("LibraryPath:", StringComparison.OrdinalIgnoreCase) == true)
            {
                libraryPath = libraryPath.Substring(12);
                var dirname = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
                libraryPath = Path.Combine(dirname, libraryPath);
            }

            // getting component
            parameters.TryGetValue("LibReference", out string libRef);

            // getting source
            if (!parameters.TryGetValue("SourceLibraryPath", out string sourceLibraryPath))
            {
                // "SourceLibraryName" is used only when "SourceLibraryPath" is absent.
                parameters.TryGetValue("SourceLibraryName", out sourceLibraryPath);
            }

            var partId = 1;
            if (parameters.TryGetValue("PartID", out string partIdText))
            {
                // When PartID is present but not an integer, TryParse sets partId to 0 rather than
                // leaving the default of 1.
                int.TryParse(partIdText, out partId);
            }

            // Returns false before anything is loaded, so DragMode, PlacementSource and the global
            // component stay unchanged.
            if (string.IsNullOrEmpty(libraryPath) || string.IsNullOrEmpty(libRef))
            {
                return false;
            }

            var server = IoCProvider.Resolve<ISch_ServerInterface>();
            var component = server.LoadComponentFromLibrary(libRef, libraryPath) as ISchComponent;

            if (component == null)
            {
                return false;
            }

            // Taken from the source library's document kind, though the database flag below can
            // override it.
            PlacementSource = LookupPlacementSource(sourceLibraryPath);
            DragMode = DragVaultComponentMode.IntegratedComponent;
            component.SetState_SourceLibraryName(sourceLibraryPath);

            // The database, design-library and indexed-pair branches are mutually exclusive. Only
            // the design-library branch later skips ConvertLibraryData_OldToNew.
            var converLibraryPopulate = false;
            if (parameters.TryGetValue("PlacingFromDatabase", out string placingFromDatabaseText) &&
                placingFromDatabaseText.Equals("TRUE", StringComparison.OrdinalIgnoreCase) )
            {
                PlacementSource = TPlacementSource.DatabaseLibrary;
                component.SetState_FromDatabaseParameters(parametersString);
            }
            else if (parameters.TryGetValue("PlacingFromDesignLibrary", out string placingFromDesignLibraryText) &&
                     placingFromDesignLibraryText.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
            {
                component.PrepareForPlacingFromDesignLibrary(parametersString);
                converLibraryPopulate = true;
            }
            else
            {
                // Reads ParameterName0/ParameterValue0, then ParameterName1 and so on, stopping at
                // the first missing name. A name with no value, or one the component does not
                // have, is skipped without ending the loop.
                var index = 0;
                string paramIndex = index.ToString();

                while (parameters.TryGetValue("ParameterName" + paramIndex, out string paramName))
                {
                    if (parameters.TryGetValue("ParameterValue" + paramIndex, out string paramValue))
                    {
                        var parameter = component.GetState_ParameterByName(paramName);
                        parameter?.SetState_Text(paramValue);
                    }

                    index++;
                    paramIndex = index.ToString();
                }
            }

            // Resolve footprint
            component.TrySetCurrentFootprintFromParameters(parametersString);

            // Resolve model for type
            if (parameters.TryGetValue("ModelType", out string modelType))
            {
                var list = new SafeInterfaceList(null);
                component.GetState_ImplementationsByModelType(list, modelType);

                // The current implementation of the requested model type is preferred, with the
                // first one as a fallback. With no implementations, the model parameters are
                // ignored.
                var implementations = list.GetItems<IImplementation>().ToList();
                var implementation = implementations.FirstOrDefault(impl => impl.GetState_IsCurrent()) ??
                                     implementations.FirstOrDefault();

                if (implementation != null)
                {
                    var index = 0;
                    var paramIndex = index.ToString();

                    while (parameters.TryGetValue("ModelParameterName" + paramIndex, out string paramName))
                    {
                        if (parameters.TryGetValue("ModelParameterValue" + paramIndex, out string paramValue))
                        {
                            // A parameter on the implementation takes priority over a component
                            // parameter with the same name.
                            var schParameter =
                                implementation.GetState_ParameterByName(paramName) ??
                                component.GetState_ParameterByName(paramName);

                            if (schParameter != null)
                            {
                                if (parameters.TryGetValue("ModelParameterAppend" + paramIndex, out string paramAppend) &&
                                    paramAppend.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
                                {
                                    // With append set, an existing "10k" and a value "_1%" give
                                    // "10k_1%".
                                    paramValue = schParameter.GetState_Text() + paramValue;
                                }

                                schParameter.SetState_Text(paramValue);
                            }
                        }

                        index++;
                        paramIndex = index.ToString();
                    }
                }
            }

            var globalComponent = GetGlobalSchComponent() as ISchComponent;

            // The replica is taken only when none is pending, so repeated loads before
            // FinishCommand keep the very first state of the global component.
            if (saveSchComponent == null)
            {
                saveSchComponent = globalComponent.I_Replicate_ForgetOriginal() as ISchComponent;
            }

            component.LockImplementationsIfIntegrated();

            if (!converLibraryPopulate)
            {
                component.ConvertLibraryData_OldToNew();
            }

            component.SetState_CurrentPartID(partId);

            SchView.UpdateLogicalCursorPosition();

            // Puts the component at the gridded cursor before sizing it and copying it into the
            // global component.
            component.MoveToXY(SchView.GetState_GriddedCursorX(), SchView.GetState_GriddedCursorY());
            component.SetState_xSizeySize();

            var settings = IoCProvider.Resolve<IGlobalSettings>();

            // When the default primitive overrides library values, the global component's comment
            // display and preference attributes are copied into the loaded component first, so the
            // copy below keeps them.
            if (settings.GetDefaultPrimOverridesLibraryComment())
            {
                var comment = component.GetState_Comment();
                var globalComment = globalComponent.GetState_Comment();
                globalComment.CopyTo_DisplayAttributes(comment);
                globalComment.CopyTo_PreferenceAttributes(comment);
            }

            if (settings.GetDefaultPrimOverridesLibraryDesignator())
            {
                var designator = component.GetState_Designator();
                var globalDesignator = globalComponent.GetState_Designator();
                globalDesignator.CopyTo_DisplayAttributes(designator);
                globalDesignator.CopyTo_PreferenceAttributes(designator);
            }

            // The loaded component now overwrites the global component, which is the object every
            // later draw, move and key action works on.
            component.I_CopyTo_ForgetOriginal(globalComponent);
            globalComponent.OffsetParameters_Default();
            // From here on, HandleDragOver starts drawing the preview.
            SetSymbolLoaded(dragDropObject, true);

            // Rebuilds the whole-document hotspot array from the current document content and
            // drops duplicate locations.
            var hotspots = HotSpotArrayFactory.Instance.HotSpotArray_WholeDocument();
            hotspots.Reset();
            hotspots.AddObjectHotSpots(SchDocument);
            hotspots.RemoveRedundantLocations();

            return true;
        }

        /// <summary>
        /// Acts only for integrated components. It erases the preview, applies the change between
        /// the sheet's placement initiate and finalize calls, redraws, and moves the physical
        /// cursor to the component.
        /// </summary>
        protected void ChangeDragDropComponent(IDragDropObject dragDropObject, Action<IGraphicalObject> changeProc)
        {
            if (DragMode != DragVaultComponentMode.IntegratedComponent)
            {
                return;
            }

            var component = GetGlobalSchComponent();

            if (GetSymbolDrawn(dragDropObject))
            {
                ExportToScreenInvert(component);
                SetSymbolDrawn(dragDropObject, false);
            }

            var sheet = SchDocument.ServerDocument().GetISchSheet();
            sheet.InitiatePlacementProcess(component);

            try
            {
                changeProc(component);
            }
            finally
            {
                // Finalize runs even if the change throws, so the sheet is not left mid-placement.
                sheet.FinalizePlacementProcess(component);
            }

            SchView.UpdateNow();

            SchDocument.SetState_HighlightedSpotsArrays(component);
            ExportToScreenInvert(component);
            SetSymbolDrawn(dragDropObject, true);

            var position = component.GetState_Location();
            // Keeps the physical cursor on the component after a rotation or mirror has moved its
            // location.
            SchView.SetState_PhysicalCursorXY(position.X, position.Y);
        }

        protected void DragLeavePostProcess()
        {
            // FinishCommand runs before PostProcess.
            FinishCommand();
            PostProcess();
        }

        /// <summary>
        /// Restores the global component from the replica saved in BeginDragIntegratedComponent. If
        /// primitives are permanent, the whole replica is copied back. Otherwise only comment and
        /// designator display attributes are restored.
        /// </summary>
        public void FinishCommand()
        {
            if (saveSchComponent == null)
            {
                return;
            }

            var component = GetGlobalSchComponent() as ISchComponent;

            if (IoCProvider.Resolve<IGlobalSettings>().GetDefaultPrimsPermanent())
            {
                saveSchComponent.I_CopyTo_ForgetOriginal(component);
            }
            else
            {
                saveSchComponent.GetState_Comment().CopyTo_DisplayAttributes(component.GetState_Comment());
                saveSchComponent.GetState_Designator().CopyTo_DisplayAttributes(component.GetState_Designator());
            }

            saveSchComponent.DestroyObject();
            // Cleared so that a later call, such as the one in Dispose, does nothing.
            saveSchComponent = null;
        }

        /// <summary>
        /// Finishes any pending command, then releases the COM references taken in the constructor.
        /// Once SchView is null, InvalidState reports true.
        /// </summary>
        public void Dispose()
        {
            FinishCommand();

            ComObjectReleaser.ReleaseComObject(ObjectEditor);
            ObjectEditor = null;

            ComObjectReleaser.ReleaseComObject(CmdRunner);
            CmdRunner = null;

            ComObjectReleaser.ReleaseComObject(SchView);
            SchView = null;
        }

        private void AddComponentActionHandler(string processId, Action<IGraphicalObject> componentAction)
        {
            // eventHandlerList must already exist, so this is called only from
            // InitDragDropHandlers.
            eventHandlerList.AddHandler(processId, (info) => ChangeDragDropComponent(info as IDragDropObject, componentAction));
        }
    }

    /// <summary>
    /// Notification built by ExportToScreenInvert and sent to SchView.ReceiveNotification. It
    /// carries one graphical object and a fixed code.
    /// </summary>
    internal class ExportToScreenNotification : IViewNotification_GrafObject
    {
        private readonly IGraphicalObject graphicalObject;
            
        public ExportToScreenNotification(IGraphicalObject graphicalObject)
        {
            this.graphicalObject = graphicalObject;
        }

        public int GetCode()
        {
            return 8;
        }

        public object GetState_GrafObject()
        {
            return graphicalObject;
        }
    }
}
