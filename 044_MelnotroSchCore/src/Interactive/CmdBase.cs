using System;
using System.Windows.Forms;
using Melnotro.Sch.Base.Localizaton;
using Melnotro.Sch.Base.Settings;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Basic;
using DXP.KeyboardInterface;
using rt_basic;
using RT_CommonInterfaces;
using RT_ProductFeatureInterfaces;
using RT_SchDataModel;
using SCHInterfaces;

using Newtonsoft.Json.Linq;
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.Core.Interactive
{
    /// <summary>
    /// Base interactive process
    /// </summary>
    public class CmdBase : ICmd
    {
        private bool rmbDown;
        private bool mmbDown;
        private int rmbDownTime;
        private bool isAborted;
        private bool goalAchieved;
        private bool redrawNeeded;
        private bool inZoomOrPan;

        private bool isGridOverriden;
        private int gridSizeSaved;

        private readonly EventHandlerList handlers;

        /// <summary>
        /// The schematic graphical interface object.
        /// </summary>
        public ISCH_GraphicalViewInterface SchView { get; }

        /// <summary>
        /// The schematic document interface object associated with the schView.
        /// </summary>
        public ISchDocument SchDocument { get; }

        /// <summary>
        /// The last cursor location.
        /// </summary>
        public TLocation LastCursorLocation { get; private set; }

        /// <summary>
        /// The flag indicating whether the Ctrl key is currently pressed.
        /// </summary>
        public bool CtrlDown { get; private set; }

        /// <summary>
        /// The flag indicating whether the Alt key is currently pressed.
        /// </summary>
        public bool AltDown { get; private set; }

        /// <summary>
        /// The flag indicating whether the Shift key is currently pressed.
        /// </summary>
        public bool ShiftDown { get; private set; }

        /// <summary>
        /// Returns half the double click time in milliseconds
        /// </summary>
        private int ClickTime { get { return SystemInformation.DoubleClickTime / 2; } }


        /// <summary>
        /// Gets the delphi type name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The converted name.</returns>
        public static string GetDelphiTypeName(string name)
        {
            // Strips a trailing "Cmd" suffix in any letter case, so "MoveCmd" becomes
            // "TProcessMove" and "Move" also becomes "TProcessMove".
            var unprefixedName = name.EndsWith("Cmd", StringComparison.OrdinalIgnoreCase) ? name.Remove(name.Length - 3) : name;
            return $"TProcess{unprefixedName}";
        }

        /// <summary>
        /// Gets the schematic document interface from the graphical interface.
        /// </summary>
        /// <param name="schView">The schematic graphical interface.</param>
        /// <returns>The schematic document interface.</returns>
        public static ISchDocument SchDocumentFromGraphicalInterface(ISCH_GraphicalViewInterface schView)
        {
            // A null view passes a null document to the wrapper, and that case yields null below
            // rather than throwing here.
            using (var docWrapper = new ComWrapperExt<RT_ClientServerInterface.IServerDocument>(schView?.GetOwnerDocument(), schView, false))
            {
                if (docWrapper.Value is ISCH_DocumentInterface schDocument)
                {
                    return schDocument.GetIData();
                }
            }

            // Null when the owner document is not a schematic document; SchDocument can therefore
            // be null, which the snap grid override code checks for.
            return null;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public CmdBase(ISCH_GraphicalViewInterface schView)
        {
            SchView = schView;
            // Resolved once here, so the instance keeps the document that owned the view at
            // construction time.
            this.SchDocument = SchDocumentFromGraphicalInterface(schView);
            // Starts true so the first Draw call paints before any input has arrived.
            this.redrawNeeded = true;

            this.handlers = new EventHandlerList(schView);
            // Seeds the location so GetCreationParams and the arrow handlers have a point before
            // any mouse event.
            this.LastCursorLocation = schView.GetState_Cursor();
        }

        /// <summary>
        /// Creates a JSON string with parameters required to recreate this instance.
        /// </summary>
        /// <returns></returns>
        public string GetCreationParams()
        {
            var dataObject = new JObject();
            AddCreationParams(dataObject);
            // Compact one-line JSON, for example {"Class":"MoveCmd","X":100,"Y":200}.
            return dataObject.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// Add the properties required to recreate this instance to the provided object.
        /// </summary>
        /// <param name="dataObject"></param>
        protected virtual void AddCreationParams(JObject dataObject)
        {
            // Derived classes that override this should call the base method so that Class, X and
            // Y stay present, because SetStateFromObject reads them.
            var position = LastCursorLocation;
            // Stores the runtime type name, so each derived class only restores state that was
            // saved by the same class.
            dataObject.Add("Class", GetType().Name);
            dataObject.Add('X'.ToString(), position.X);
            dataObject.Add('Y'.ToString(), position.Y);
        }

        /// <summary>
        /// Sets the properties from the provided string.
        /// </summary>
        /// <param name="argState"></param>
        /// <returns></returns>
        public bool SetStateFromString(string argState)
        {
            // Malformed JSON, a missing X or Y, or a value that is not an integer all end here and
            // return false instead of throwing.
            try
            {
                var dataObject = JObject.Parse(argState);
                // This check runs again in SetStateFromObject; it stays here so a wrong class is
                // rejected before a derived override does any work.
                if (!CanSetStateFromString(dataObject)) return false;

                return SetStateFromObject(dataObject);
            }
            catch (Exception)
            {
                // Do not bother. An exception might be thrown if wrong dataObject
                // was provided. Just suppress it.
            }
            return false;
        }

        /// <summary>
        /// Sets the properties using the provided object.
        /// Returns false if the object could not be stored because it represents another class.
        /// Returns false if the object is not applicable anymore.
        /// </summary>
        /// <returns></returns>
        public virtual bool SetStateFromObject(JObject dataObject)
        {
            // Public callers may pass an object directly, so the class check cannot rely on
            // SetStateFromString having run first.
            if (!CanSetStateFromString(dataObject)) return false;

            // Indexing a missing key gives null, and calling ToObject on it throws;
            // SetStateFromString catches that, but direct callers do not.
            int x = dataObject['X'.ToString()].ToObject<int>();
            int y = dataObject['Y'.ToString()].ToObject<int>();
            TLocation locationNew = new TLocation { X = x, Y = y };

            // The physical cursor is set first and the logical one derived from it, before the
            // state cursor and LastCursorLocation are updated.
            SchView.SetState_PhysicalCursorXY(locationNew.X, locationNew.Y);
            SchView.UpdateLogicalCursorPosition();
            SetCursorPosition(locationNew);
            return true;
        }

        /// <summary>
        /// Returns true if the JObject contains data that belongs to this instance.
        /// </summary>
        /// <returns></returns>
        public bool CanSetStateFromString(JObject dataObject)
        {
            // A missing or null "Class" key gives null here, which the next line rejects.
            string classFromDataObject = dataObject["Class"]?.ToObject<string>();
            if (string.IsNullOrEmpty(classFromDataObject)) return false;

            // Get classname from type
            string thisClass = GetType().Name;
            // Accepts either the C# class name or the older TProcess-prefixed form, so saved state
            // in either format can be restored.
            if (thisClass.Equals(classFromDataObject, StringComparison.OrdinalIgnoreCase)) return true;

            // Check Delphi compatibility
            return GetDelphiTypeName(thisClass).Equals(classFromDataObject, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the last cursor location after optionally snapping it to the grid.
        /// </summary>
        /// <returns>The gridded location.</returns>
        protected TLocation GetGriddedCursor()
        {
            var location = LastCursorLocation;
            // With snap off, the raw cursor is returned unchanged.
            if (SchView.GetState_SnapGridOn())
            {
                // Only the local copy is snapped; LastCursorLocation itself keeps the raw
                // position.
                GeometryUtils.SnapToGrid(ref location, SchView.GetState_SnapGridSize());
            }

            return location;
        }

        /// <summary>
        /// Sets the cursor position.
        /// </summary>
        /// <param name="location">The new location.</param>
        protected void SetCursorPosition(TLocation location)
        {
            SchView.SetState_CursorX(location.X);
            SchView.SetState_CursorY(location.Y);
            // Kept in step with the view so later saves and redraws use the same point.
            this.LastCursorLocation = location;
        }

        /// <summary>
        /// Creates the assistant notification instance.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns>The notification instance</returns>
        protected virtual IAssistantNotification CreateAssistantNotification(int code)
        {
            return new AssistantNotification(code);
        }

        /// <summary>
        /// Notifies the interactive process begin.
        /// </summary>
        private void NotifyInteractiveProcessBegin()
        {
            var notification = CreateAssistantNotification(1);
            IoCProvider.Resolve<IAssistantManager>().Notify(notification);
        }

        /// <summary>
        /// Notifies the interactive process stop.
        /// </summary>
        private void NotifyInteractiveProcessStop()
        {
            var notification = CreateAssistantNotification(2);
            IoCProvider.Resolve<IAssistantManager>().Notify(notification);
        }

        /// <summary>
        /// Notifies the interactive process canceled.
        /// </summary>
        private void NotifyInteractiveProcessCanceled()
        {
            var notification = CreateAssistantNotification(4);
            IoCProvider.Resolve<IAssistantManager>().Notify(notification);
        }

        /// <summary>
        /// Notifies the interactive process goal achieved.
        /// </summary>
        private void NotifyInteractiveProcessGoalAchieved()
        {
            var notification = CreateAssistantNotification(3);
            IoCProvider.Resolve<IAssistantManager>().Notify(notification);
        }

        /// <summary>
        /// Notifies the interactive process update.
        /// </summary>
        private void NotifyInteractiveProcessUpdate()
        {
            var notification = CreateAssistantNotification(28);
            IoCProvider.Resolve<IAssistantManager>().Notify(notification);
        }

        /// <summary>
        /// Pause and resume need no state in the base process.
        /// </summary>
        public void OnPauseRunningProcess()
        {
        }

        public void OnResumeRunningProcess()
        {
        }

        #region Handlers

        /// <summary>
        /// Initializes the handlers.
        /// Called before OnInit.
        /// </summary>
        protected virtual void InitHandlers()
        {
            // Cleared first so that calling Init more than once does not register the same key
            // twice.
            handlers.Clear();
            AddHandler("@PLSCH:InteractiveZoomIn", Handle_ZoomIn);
            AddHandler("@PLSCH:InteractiveZoomOut", Handle_ZoomOut);
            AddHandler("@PLSCH:InteractiveRedraw", Handle_Redraw);
            AddHandler("@PLSCH:InteractiveZoomPan", Handle_ZoomPan);
            // The Fast variants pass true, which the view treats as if Shift were held when
            // autopanning.
            AddHandler("@PLSCH:InteractiveMoveLeft", () => Handle_Arrow(Rt_Schematic.TCursorMove.cmLeft, false));
            AddHandler("@PLSCH:InteractiveMoveRight", () => Handle_Arrow(Rt_Schematic.TCursorMove.cmRight, false));
            AddHandler("@PLSCH:InteractiveMoveUp", () => Handle_Arrow(Rt_Schematic.TCursorMove.cmUp, false));
            AddHandler("@PLSCH:InteractiveMoveDown", () => Handle_Arrow(Rt_Schematic.TCursorMove.cmDown, false));
            AddHandler("@PLSCH:InteractiveMoveLeftFast", () => Handle_Arrow(Rt_Schematic.TCursorMove.cmLeft, true));
            AddHandler("@PLSCH:InteractiveMoveRightFast", () => Handle_Arrow(Rt_Schematic.TCursorMove.cmRight, true));
            AddHandler("@PLSCH:InteractiveMoveUpFast", () => Handle_Arrow(Rt_Schematic.TCursorMove.cmUp, true));
            AddHandler("@PLSCH:InteractiveMoveDownFast", () => Handle_Arrow(Rt_Schematic.TCursorMove.cmDown, true));
            // Rotate keys are registered with empty actions, so these keys count as handled while
            // the base process does nothing with them.
            AddHandler("@PLSCH:InteractiveRotate", () => { });
            AddHandler("@PLSCH:InteractiveRotateCW", () => { });
        }

        /// <summary>
        /// Adds a handler for the interactive processes.
        /// </summary>
        /// <param name="processLauncherId">The process launcher identifier.</param>
        /// <param name="handler">The handler.</param>
        protected void AddHandler(string processLauncherId, Action handler)
        {
            handlers.AddHandler(processLauncherId, handler);
        }

        /// <summary>
        /// Handles the redraw shortcut key.
        /// </summary>
        private void Handle_Redraw()
        {
            SchView.Redraw();
        }

        /// <summary>
        /// Handles the zoom pan shortcut key.
        /// Good for dragging objects etc...
        /// </summary>
        protected virtual void Handle_ZoomPan()
        {
            SchView.ZoomPan();
        }

        /// <summary>
        /// Handles the arrow keys.
        /// </summary>
        /// <param name="direction">The cursor move direction</param>
        /// <param name="argShiftKeyPressed">If true shift key is pressed</param>
        private void Handle_Arrow(Rt_Schematic.TCursorMove direction, bool argShiftKeyPressed)
        {
            SchView.AutopanByArrowKeys(direction, argShiftKeyPressed);
            // Replays the last point so that pan and zoom state follows the view after it has
            // autopanned.
            OnMouseMove(LastCursorLocation);
        }

        /// <summary>
        /// Handles the zoom in shortcut.
        /// </summary>
        protected virtual void Handle_ZoomIn()
        {
            SchView.ZoomIn();
        }

        /// <summary>
        /// Handles the zoom out shortcut.
        /// </summary>
        protected virtual void Handle_ZoomOut()
        {
            SchView.ZoomOut();
        }

        #endregion Handlers

        #region Overrides

        /// <summary>
        /// Custom code for the initializing of the process.
        /// </summary>
        protected virtual void OnInit()
        {
        }

        /// <summary>
        /// Custom code for the finishing of the process.
        /// </summary>
        protected virtual void OnFinish()
        {
            // Derived overrides should call the base method, or the stop notification is never
            // sent.
            NotifyInteractiveProcessStop();
        }

        #endregion Overrides

        #region Initialization

        /// <summary>
        /// Initializes the this instance.
        /// </summary>
        public virtual void Init()
        {
            // Handlers are registered before OnInit, so a derived OnInit can add to them or
            // replace them.
            InitHandlers();
            OnInit();
            // Begin is only sent after OnInit, so the notification reflects a process that is
            // fully set up.
            NotifyInteractiveProcessBegin();
        }

        /// <summary>
        /// Finish the current process by aborting or applying changes.
        /// </summary>
        public virtual void Finish()
        {
            // Restores the saved grid size before ApplyToObject runs, so changes are applied with
            // the document's real grid.
            EndOverrideSnapGrid();

            // A process that reached its goal and was also aborted is treated as a success,
            // because only goalAchieved is checked here.
            if (FinishedSuccessfully())
            {
                ApplyToObject();
                NotifyInteractiveProcessGoalAchieved();
            }
            else
            {
                NotifyInteractiveProcessCanceled();
            }
            // Runs on both paths, so the stop notification always follows either goal achieved or
            // canceled.
            OnFinish();
        }

        /// <summary>
        /// Apply the current changes to the object.
        /// </summary>
        protected virtual void ApplyToObject()
        {
        }

        #endregion Initialization

        #region Interactive

        /// <summary>
        /// Cancel the process to abort later on.
        /// </summary>
        public virtual void Cancel()
        {
            this.isAborted = true;
        }

        /// <summary>
        /// Determines if the current process is cancelled.
        /// Virtual function should be overridden by parent class due
        /// to possible more internal state for cancelling.
        /// </summary>
        /// <returns>True if the current process is cancelled</returns>
        protected virtual bool IsCancelled()
        {
            return isAborted;
        }

        /// <summary>
        /// Draw the current process to screen.
        /// </summary>
        public void Draw()
        {
            // Skips all drawing once the process is cancelled, including the cursor toggle.
            if (IsCancelled() || !IsDrawRequired())
            {
                return;
            }

            // The paired EndScreenUpdate call in the finally block keeps the view from staying in
            // update mode if a drawing step throws.
            SchView.BeginScreenUpdate(true);
            try
            {
                // The cursor is drawn by toggling it, so each Draw call flips its on and off state
                // once.
                DrawCursor();
                DrawInverted();
                ProcessUpdateMessage();
            }
            finally
            {
                SchView.EndScreenUpdate();
            }
        }

        /// <summary>
        /// Draw the current process inverted.
        /// </summary>
        protected virtual void DrawInverted()
        {
            // Derived classes that override this should call the base method, or redrawNeeded
            // stays true and every Draw repaints.
            this.redrawNeeded = false;
        }

        /// <summary>
        /// Draw/update the cursor.
        /// </summary>
        protected virtual void DrawCursor()
        {
            if (SchView.GetState_CursorCurrentlyOn())
            {
                SchView.CursorOff(GetCursorShape());
            }
            else
            {
                SchView.CursorOn(GetCursorShape());
            }
        }

        /// <summary>
        /// Gets the cursor shape.
        /// </summary>
        /// <returns>The cursor shape.</returns>
        protected virtual Rt_Schematic.TCursorShape GetCursorShape()
        {
            return IoCProvider.Resolve<IGlobalSettings>().GetGraphicsCursorStyle();
        }

        /// <summary>
        /// Determine if the drawing is required.
        /// </summary>
        /// <returns></returns>
        protected virtual bool IsDrawRequired()
        {
            return this.redrawNeeded;
        }

        #endregion

        #region Goals

        /// <summary>
        /// Returns True if the process is done.
        /// </summary>
        public bool IsDone()
        {
            // True after either Escape, Return, a left click or a short right click.
            return isAborted || goalAchieved;
        }

        /// <summary>
        /// Called to indicate if the process finished successfully instead of being cancelled.
        /// </summary>
        /// <returns>True if the process has finished successfully</returns>
        public virtual bool FinishedSuccessfully()
        {
            // Cancel is not checked here; see IsCancelled for state that derived classes can add.
            return goalAchieved;
        }

        /// <summary>
        /// Sets the goal as achieved.
        /// </summary>
        /// <param name="value">The value.</param>
        protected void SetGoalAchieved(bool value)
        {
            goalAchieved = value;
        }

        #endregion

        #region Interactive Methods

        /// <summary>
        /// Gets the schematic graphical view interface belonging to this process.
        /// </summary>
        /// <returns>The schematic graphical view interface object.</returns>
        public ISCH_GraphicalViewInterface GetSchView()
        {
            return SchView;
        }

        public void OnTimer()
        {
            // Nothing to do
        }

        public void OnPaint(TMsg argMsg)
        {
            // Nothing to do
        }

        /// <summary>
        /// Processes the message.
        /// </summary>
        /// <param name="argMsg">The message</param>
        /// <returns>True if the message has been processed and doesn't require forwarding</returns>
        public bool ProcessMessage(TMsg argMsg)
        {
            // The base process never consumes messages, so every message is passed on.
            return false;
        }

        /// <summary>
        /// Must store the location before PanAndZoom runs, because the view reads the current
        /// cursor during a drag.
        /// </summary>
        public virtual void OnMouseMove(TLocation argPoint)
        {
            this.LastCursorLocation = argPoint;
            PanAndZoom();
        }

        public void OnLButtonDown(TLocation argPoint)
        {
            this.LastCursorLocation = argPoint;
            // A process launched by click and hold completes on button release instead of button
            // press.
            if (!InteractiveProcessFactory.Helper.GetProcessLaunchedByClickAndHold())
            {
                OnGoalAchieved();
            }
        }

        public void OnLButtonUp(TLocation argPoint)
        {
            this.LastCursorLocation = argPoint;
            if (InteractiveProcessFactory.Helper.GetProcessLaunchedByClickAndHold())
            {
                OnGoalAchieved();
            }
        }

        /// <summary>
        /// Call when the interactive process' goal is achieved.
        /// </summary>
        protected virtual void OnGoalAchieved()
        {
            this.goalAchieved = true;
        }

        public void OnLButtonDblClick(TLocation argPoint)
        {
            // A double click is treated as a single press; there is no separate goal for it.
            OnLButtonDown(argPoint);
        }

        public void OnRButtonDown(TLocation argPoint)
        {
            this.rmbDown = true;
            this.LastCursorLocation = argPoint;
            // Environment.TickCount wraps around, but the subtraction in RmbClickTimeElapsed still
            // gives the right elapsed time across the wrap.
            this.rmbDownTime = Environment.TickCount;
        }

        /// <summary>
        /// Returns true if ClickTime elapsed since right click down event.
        /// </summary>
        /// <returns></returns>
        private bool RmbClickTimeElapsed()
        {
            // With a double click time of 500 ms, ClickTime is 250, so a hold longer than 250 ms
            // counts as a pan rather than a click.
            return (rmbDown && (Environment.TickCount - rmbDownTime > ClickTime));
        }

        public void OnRButtonUp(TLocation argPoint)
        {
            // A short right click, or a release with no pan started, cancels the process; only a
            // long hold that panned keeps it running.
            if (!inZoomOrPan || !RmbClickTimeElapsed())
            {
                this.isAborted = true;
            }

            this.rmbDown = false;
            // Clearing rmbDown first means a later mouse move cannot continue the pan that ends
            // here.
            EndZoomOrPan();
            this.LastCursorLocation = argPoint;
        }

        public void OnRButtonDblClick(TLocation argPoint)
        {
            OnRButtonDown(argPoint);
        }

        public void OnMButtonDown(TLocation argPoint)
        {
            this.mmbDown = true;
            this.LastCursorLocation = argPoint;
        }

        public void OnMButtonUp(TLocation argPoint)
        {
            this.mmbDown = false;
            EndZoomOrPan();
            this.LastCursorLocation = argPoint;
        }

        private void EndZoomOrPan()
        {
            // Ends the zoom or the drag, whichever the view reports as running, exactly once.
            if (inZoomOrPan)
            {
                inZoomOrPan = false;
                if (SchView.InMouseZoom())
                {
                    SchView.EndClickAndHoldZoom();
                }
                else
                {
                    SchView.EndClickAndHoldDrag();
                }
            }
        }

        public void OnWheelDown(TLocation argPoint, int argWheelSteps)
        {
            SchView.ProcessMouseWheelDown();
            this.LastCursorLocation = argPoint;
        }

        public void OnWheelUp(TLocation argPoint, int argWheelSteps)
        {
            SchView.ProcessMouseWheelUp();
            this.LastCursorLocation = argPoint;
        }

        #endregion Interactive Methods

        #region Keyboard Handling

        public bool OnKeyDown(int argKey)
        {
            // Modifier keys are handled first and report the key as consumed, so they never reach
            // the shortcut handlers.
            if (OnSysKeyDown(argKey))
            {
                return true;
            }
            switch ((Keys)argKey)
            {
                // Return finishes the process and Escape cancels it, but the key still goes on to
                // the handler lookup below.
                case Keys.Return:
                    {
                        goalAchieved = true;
                        break;
                    }
                case Keys.Escape:
                    {
                        isAborted = true;
                        break;
                    }
            }
            // The modifier state comes from the tracked flags rather than the OS, so it only
            // reflects keys this process has seen.
            var shiftState = GetShiftState();
            return handlers.CallHandlerByKey(argKey, shiftState);
        }

        public bool OnKeyUp(int argKey)
        {
            return OnSysKeyUp(argKey);
        }

        public bool OnSysKeyDown(int argKey)
        {
            return OnSysKey(argKey, true);
        }

        public bool OnSysKeyUp(int argKey)
        {
            return OnSysKey(argKey, false);
        }

        #endregion Keyboard Handling

        #region Update Notifications

        /// <summary>
        /// If necessary updates the notification manager.
        /// </summary>
        private void ProcessUpdateMessage()
        {
            if (!IsCancelled() && NeedInteractiveUpdate())
            {
                NotifyInteractiveProcessUpdate();
            }
        }

        /// <summary>
        /// Determines whether the assistent notification manager needs update.
        /// Can be overrided to modify this behavior.
        /// </summary>
        /// <returns></returns>
        protected virtual bool NeedInteractiveUpdate()
        {
            return false;
        }

        #endregion Update Notifications

        /// <summary>
        /// Called on system keydown/up messages.
        /// </summary>
        /// <param name="argKey"></param>
        /// <param name="argDown"></param>
        /// <returns></returns>
        private bool OnSysKey(int argKey, bool argDown)
        {
            switch ((Keys)argKey)
            {
                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                    {
                        AltDown = argDown;
                        // Replays the last point so that anything reading AltDown can react
                        // without waiting for the mouse to move.
                        OnMouseMove(LastCursorLocation);
                        break;
                    }
                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.ControlKey:
                case Keys.Control:
                    {
                        CtrlDown = argDown;
                        // Pressing Ctrl begins the override and releasing it restores the grid.
                        if (argDown)
                        {
                            BeginOverrideSnapGrid();
                        }
                        else
                        {
                            EndOverrideSnapGrid();
                        }
                        break;
                    }
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.ShiftKey:
                case Keys.Shift:
                    {
                        ShiftDown = argDown;
                        break;
                    }
                // Any other key reports unhandled so that OnKeyDown continues with its own
                // handling.
                default: return false;
            }
            return true;
        }

        public ICmd GetSubCmd()
        {
            return null;
        }

        public IEventHandlersList GetHandlers()
        {
            return this.handlers;
        }

        /// <summary>
        /// Determines whether grid snap can be overridden
        /// </summary>
        /// <returns>True if can be overridden</returns>
        protected virtual bool CanOverrideSnapGrid()
        {
            return true;
        }

        /// <summary>
        /// Overrides the grid size
        /// </summary>
        private void BeginOverrideSnapGrid()
        {
            // Does nothing while an override is already active, so the saved size is kept.
            if (!isGridOverriden && SchDocument != null && CanOverrideSnapGrid())
            {
                // The current size is saved so EndOverrideSnapGrid can restore it, and the grid is
                // then set to 1 for fine placement.
                gridSizeSaved = SchDocument.GetState_SnapGridSize();
                SchDocument.SetState_SnapGridSize(1);
                SchDocument.UpdateEnvironmentVariables();
                isGridOverriden = true;
            }
        }

        /// <summary>
        /// Restores the grid size
        /// </summary>
        private void EndOverrideSnapGrid()
        {
            // Does nothing unless an override is active, so calling it from both Finish and the
            // Ctrl handler is harmless.
            if (isGridOverriden && SchDocument != null)
            {
                SchDocument.SetState_SnapGridSize(gridSizeSaved);
                SchDocument.UpdateEnvironmentVariables();
                isGridOverriden = false;
            }
        }

        private bool PanAndZoom()
        {
            // The right button takes priority over the middle one when both are held.
            if (rmbDown == true)
            {
                // The first move after the click time starts a pan, or a zoom if Ctrl is held;
                // later moves continue it.
                if (CanStartPan())
                {
                    this.inZoomOrPan = true;
                    if (CtrlDown == false)
                    {
                        SchView.BeginClickAndHoldDrag();
                    }
                    else
                    {
                        SchView.BeginClickAndHoldZoom();
                    }
                }
                else if (inZoomOrPan)
                {
                    if (CtrlDown == true)
                    {
                        if (SchView.InMouseZoom())
                        {
                            SchView.ContinueClickAndHoldZoom();
                        }
                        else
                        {
                            // Switches from drag to zoom in the middle of a gesture when Ctrl is
                            // pressed while the right button is held.
                            SchView.EndClickAndHoldDrag();
                            SchView.BeginClickAndHoldZoom();
                        }
                    }
                    else
                    {
                        if (SchView.InMouseZoom())
                        {
                            // Switches back from zoom to drag when Ctrl is released.
                            SchView.EndClickAndHoldZoom();
                            SchView.BeginClickAndHoldDrag();
                        }
                        else
                        {
                            SchView.ContinueClickAndHoldDrag();
                        }
                    }
                }
                return true;
            }
            else if (mmbDown == true)
            {
                // The middle button always zooms, with no click time delay, and marks a redraw on
                // each step.
                if (inZoomOrPan)
                {
                    SchView.ContinueClickAndHoldZoom();
                    this.redrawNeeded = true;
                }
                else
                {
                    this.inZoomOrPan = true;
                    SchView.BeginClickAndHoldZoom();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true if a drag ot pan can be started.
        /// </summary>
        /// <returns>True if a drag or pan can be started.</returns>
        private bool CanStartPan()
        {
            return !inZoomOrPan && RmbClickTimeElapsed();
        }

        /// <summary>
        /// Gets the shift state.
        /// </summary>
        /// <returns>The shift state.</returns>
        private TShiftState GetShiftState()
        {
            var shiftState = new TShiftState();
            if (AltDown)
            {
                shiftState.Set(TShiftStateEnum.SS_ALT);
            }
            if (ShiftDown)
            {
                shiftState.Set(TShiftStateEnum.SS_SHIFT);
            }
            if (CtrlDown)
            {
                shiftState.Set(TShiftStateEnum.SS_CTRL);
            }

            return shiftState;
        }

        /// <summary>
        /// Pause running interactive processes
        /// </summary>
        /// <returns>The previous pause state</returns>
        protected bool PauseInteractiveProcesses()
        {
            return IoCProvider.Resolve<ISchematicFeatures>().PauseInteractiveProcesses();
        }
    }
}
