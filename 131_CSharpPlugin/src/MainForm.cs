/*
 * Hosts a 3D view and forwards its keyboard, mouse, resize, paint and focus events as Command
 * objects to a DocumentViewInstance listener. While no listener is set, nearly every handler
 * returns at once; only the focus handler still refreshes the status bar. The callbacks returned
 * for mouse presses and releases drive a small camera state machine: panning swaps in a hand
 * cursor, and zooming hides the system cursor and shows an overlay image in its place. Pointer
 * travel since the last press is summed so that a drag is not also treated as a click. Files
 * dropped on the window are read through shell32 and sent as import commands chosen by extension.
 */
using CSharpPlugin.FormsHelper;
using CSharpPlugin.FormsHelper.Components;
using CSharpPlugin.FormsHelper.UI;
using CSharpPlugin.Operations;
using CSharpPlugin.ViewerCallback;
using DXP;
using RT_ClientServerInterface;
using RT_MBA;
using RT_MBA.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Controls;
using System.Windows.Forms;
using CSharpPlugin;
using CSharpPlugin.Parts;
using CSharpPlugin.Parts.Matings;
using CSharpPlugin.Properties;
using CSharpPlugin.Utils;
using MultiBoardAssembly.Contracts.Interfaces;
using SharpDX.Mathematics.Interop;
using System.Windows;
using System.Windows.Forms.Integration;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace CSharpPlugin
{
    public class MainForm : ServerEditorForm
    {
        private enum Mode
        {
            Default,
            Pan,
            Zoom
        }

        /// <summary>
        /// Chosen by matching the modifier keys against preferences; its integer value goes out as
        /// the wheel command's second argument, so NoAction=0, Zoom=1, HorizontalScroll=2 and
        /// VerticalScroll=3 are what the listener receives.
        /// </summary>
        private enum MouseWheelAction
        {
            NoAction = 0,
            Zoom,
            HorizontalScroll,
            VerticalScroll
        }

        /// <summary>
        /// DragAcceptFiles registers the window handle so the shell posts WM_DROPFILES to it, which
        /// WndProc then handles.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern void DragAcceptFiles(IntPtr hwnd, bool faccept);

        /// <summary>
        /// Called with index 0xFFFFFFFF it returns the number of dropped files; called with a null
        /// buffer it returns the length of one name in characters, excluding the terminator.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern uint DragQueryFile(IntPtr hdrop, uint ifile, [Out] StringBuilder filename, uint cch);

        [DllImport("shell32.dll")]
        static extern void DragFinish(IntPtr hdrop);

        /// <summary>
        /// Pixels of total pointer travel below which a press and release still count as a click in
        /// MainForm_MouseClick.
        /// </summary>
        const double MouseClickThreshold = 5.0;

        /// <summary>
        /// Position from the previous MouseMove, kept so each move can add the straight-line
        /// distance since then.
        /// </summary>
        Point lastMousePoint;

        /// <summary>
        /// Reset to 0 on left or right press and grown by every move; set to 10 on middle press,
        /// release and wheel, and 10 already exceeds the click threshold of 5.
        /// </summary>
        double accumulatedMouseDelta;
        /// <summary>
        /// Created on a left press in a move mode and pushed onto its own ParentStack on the left
        /// release, then cleared so it is pushed only once.
        /// </summary>
        Operation currentOperation;

        /// <summary>
        /// Status bar slot index mapped to its text; the whole set is re-sent on every change and
        /// whenever the form gains focus.
        /// </summary>
        private Dictionary<int, string> statusStrings = new Dictionary<int, string>();

        /// <summary>
        /// Only StartPan, StartZoom and the two stop methods assign this, so it holds None, Panning
        /// or Zooming.
        /// </summary>
        ViewerCallback.State curCameraState;

        /// <summary>
        /// Screen position saved when zoom starts so the real cursor can reappear at the same spot
        /// when zoom stops.
        /// </summary>
        Point mousePointBeforeZoom;
        OverlayImageForm fakeZoomCursor;

        System.Windows.Forms.Cursor panCursor;

        public DocumentViewInstance OwnViewInstance { get; set; }

        private MBASpaceBallListener spaceBallListener;

        /// <summary>
        /// Receives every forwarded command; while it is null the input handlers do nothing.
        /// </summary>
        private DocumentViewInstance eventListenerPtr = null;

        /// <summary>
        /// InitializeComponent must run first, because the lambdas and the Child assignment below
        /// use the element host it creates.
        /// </summary>
        public MainForm(DocumentViewInstance viewInstance)
        {
            OwnViewInstance = viewInstance;

            this.lastMousePoint.X = 0;
            this.lastMousePoint.Y = 0;
            this.accumulatedMouseDelta = 0.0;
            InitializeComponent();
            InitStatusBar();

            // Pixels of colour (255, 0, 128) are made transparent before the bitmap becomes the
            // overlay image.
            Bitmap zoomCursor = new Bitmap(Path.Combine(GlobalVars.Client.GetClientAPI().SpecialFolder_MelnotroSystemButtons(), "MouseZoom-Solid.bmp"));
            zoomCursor.MakeTransparent(Color.FromArgb(255, 0, 128));
            fakeZoomCursor = new OverlayImageForm(zoomCursor);

            // The cursor is built while the stream is open; the using block closes the stream once
            // construction returns.
            using (MemoryStream ms = new MemoryStream(Resources.MBA_Cursors_Hand))
            {
                panCursor = new System.Windows.Forms.Cursor(ms);
            }

            // Mirrors the setter's visibility onto its host and clears ActiveControl so the hosted
            // control does not keep keyboard focus away from the form.
            viewInstance.MatingDistanceSetter.VisibilityChanged += (sender, visible) =>
            {
                matingDistanceSetterElementHost.Visible = visible; 

                ActiveControl = null;
            };

            viewInstance.MatingDistanceSetter.MouseLeaveEv += (o, e) =>
            {
                ActiveControl = null;
            };

            matingDistanceSetterElementHost.Child = viewInstance.MatingDistanceSetter;

            // Reading Handle creates the window handle if needed, so drop registration works even
            // before the form is shown.
            DragAcceptFiles(this.Handle, true);

            spaceBallListener = new MBASpaceBallListener(this);
            spaceBallListener.Activate();
        }

        /// <summary>
        /// The SpaceBall listener is disposed only on an explicit Dispose, not when called from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.spaceBallListener.Dispose();
            }
            
            base.Dispose(disposing);
        }

        /// <summary>
        /// Until this is called, the mouse, keyboard, resize and paint handlers return without
        /// doing anything.
        /// </summary>
        public void SetEventsListener(DocumentViewInstance listener)
        {
            this.eventListenerPtr = listener;
        }

        public void ResetEventsListener()
        {
            this.eventListenerPtr = null;
        }

        /// <summary>
        /// Win32 message number of WM_DROPFILES.
        /// </summary>
        private const int WMDROPFILES = 0x0233;

        /// <summary>
        /// Dropped files are handled first, and the message is still passed to the base window
        /// procedure afterwards.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            int msg = m.Msg;
            if (msg==WMDROPFILES)
            {
                this.HandleDropFiles(m.WParam);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Asks for the count, then for each index sizes a buffer from the reported length plus one
        /// for the terminator and reads the name with a fixed buffer size of 260; DragFinish
        /// releases the drop handle only after all names have been processed.
        /// </summary>
        private void HandleDropFiles(IntPtr hdrop)
        {
            uint count = DragQueryFile(hdrop, 0xFFFFFFFF, null, 0);
            List<string> list = new List<string>();
            for (uint element = 0u; element < count; element++)
            {
                StringBuilder builder = new StringBuilder((int)(DragQueryFile(hdrop, element, null, 0) + 1));
                DragQueryFile(hdrop, element, builder, 260u);
                list.Add(builder.ToString());
            }

            HandleDropFiles(list);
            DragFinish(hdrop);
        }

        /// <summary>
        /// Paths that no longer exist are skipped, and extensions matching none of the checks leave
        /// partType null, so those files are ignored. Each accepted file sends its own ImportPart
        /// command; for example board.step produces "Part=STEP|FileName=board.step". The current
        /// view is passed only when GlobalVars.Client is set; otherwise null is passed.
        /// </summary>
        private void HandleDropFiles(List<string> filenames)
        {
            foreach (string filename in filenames)
            {
                if (!File.Exists(filename))
                {
                    continue;
                }

                string ext = Path.GetExtension(filename);
                string partType = null;

                if (ext.SameText(".PcbDoc"))
                {
                    partType = "PCB";
                }
                else if (ext.SameText(".stp") || ext.SameText(".step"))
                {
                    partType = "STEP";
                }
                else if (ext.SameText(".MbaDoc"))
                {
                    partType = "MBA";
                }

                if (!string.IsNullOrEmpty(partType))
                {
                    DXP.Utils.MessageRouterSendCommandToModule("MultiBoardAssembly:ImportPart", "Part="+partType+"|FileName="+ filename,GlobalVars.Client?.GetCurrentView());
                }
                
            }
        }

        /// <summary>
        /// Every key first goes to the listener as a KeyDown command; the branches below then add
        /// shortcuts for the current mate and the camera.
        /// </summary>
        private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }

            eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_KeyDown, (int)e.KeyCode, 0));

            if (e.KeyCode == Keys.Escape)
            {
                eventListenerPtr.EscapeCurrentMode();
            }
            else if (e.KeyCode == Keys.X)
            {
                // With Ctrl held, X sends only the KeyDown command and no camera move; Y and Z
                // below behave the same way.
                if (!e.Control)
                {
                    eventListenerPtr.ProcessCommand(new Command(Command.CommandType.Command_MoveToFixedDirection, (int)ViewCamera.CameraDir.MovingPositiveX, 1));
                }
            }
            else if (e.KeyCode == Keys.Y)
            {
                if (!e.Control)
                {
                    eventListenerPtr.ProcessCommand(new Command(Command.CommandType.Command_MoveToFixedDirection, (int)ViewCamera.CameraDir.MovingPositiveY, 1));
                }
            }
            else if (e.KeyCode == Keys.Z)
            {
                if (!e.Control)
                {
                    eventListenerPtr.ProcessCommand(new Command(Command.CommandType.Command_MoveToFixedDirection, (int)ViewCamera.CameraDir.MovingPositiveZ, 1));
                }
            }
            else if (e.KeyCode == Keys.Space)
            {
                MatingPair currentMatingPair = eventListenerPtr.CurrentMate;
                if (currentMatingPair == null)
                {
                    return;
                }

                // A quarter turn per press; Shift turns it the other way, π/2 becoming −π/2.
                double angle = Math.PI / 2;
                if (e.Shift)
                {
                    angle *= -1;
                }

                currentMatingPair.AddRotation(angle);
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                MatingPair selectedMate = eventListenerPtr.CurrentMate;
                if (selectedMate == null)
                {
                    return;
                }

                // The listener supplies the step size; Down negates it, so a step of 0.5 becomes
                // −0.5.
                double step = eventListenerPtr.GetMateOffsetStep();
                if (e.KeyCode == Keys.Down)
                {
                    step *= -1.0;
                }

                // Ctrl moves Up/Down onto the Y offset; without Ctrl they change the Z offset.
                if (e.Control)
                {
                    selectedMate.AddYOffset(step);
                }
                else
                {
                    selectedMate.AddZOffset(step);
                }
            }
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // Without Ctrl, Left and Right send only the KeyDown command.
                if (e.Control)
                {
                    MatingPair selectedMate = eventListenerPtr.CurrentMate;
                    if (selectedMate == null)
                    {
                        return;
                    }

                    double step = eventListenerPtr.GetMateOffsetStep();
                    if (e.KeyCode == Keys.Left)
                    {
                        step *= -1.0;
                    }

                    selectedMate.AddXOffset(step);
                }
            }
            else if (e.KeyCode == Keys.T && e.Control)
            {
                MatingPair selectedMate = eventListenerPtr.CurrentMate;
                if (selectedMate == null)
                {
                    return;
                }

                // Toggle the orientation
                var isHorizontal = selectedMate.GetMateOrientation() == TMBAMateOrientation.MCMA_Orientation_Horizontal;

                // Any orientation other than Horizontal becomes Horizontal.
                var orientation = isHorizontal
                    ? TMBAMateOrientation.MCMA_Orientation_Vertical
                    : TMBAMateOrientation.MCMA_Orientation_Horizontal;
                selectedMate.SetMateOrientation(orientation);
            }
        }

        private void MainForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }
            eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_KeyUp, (int)e.KeyCode, 0));
        }

        /// <summary>
        /// Rotating is ended the same way as Panning, by restoring the default cursor.
        /// </summary>
        private void ResetCurrentCameraState()
        {
            switch (curCameraState)
            {
                case ViewerCallback.State.Rotating:
                case ViewerCallback.State.Panning:
                    StopPan();
                    break;
                case ViewerCallback.State.Zooming:
                    StopZoom();
                    break;
            }
        }

        /// <summary>
        /// A repeated state changes nothing. Leaving Zooming always ends in None: the zoom cursor
        /// is undone, all mouse buttons are reset in the listener, and the new state is not
        /// started, so Zooming to Panning leaves the hand cursor off. Callers have already checked
        /// that eventListenerPtr is not null.
        /// </summary>
        private void ApplyCameraState(ViewerCallback.State newState)
        {
            if (curCameraState == newState)
            {
                return;
            }
            ViewerCallback.State oldState = curCameraState;

            ResetCurrentCameraState();

            if (oldState == ViewerCallback.State.Zooming)
            {
                eventListenerPtr.ProcessCommand(Command.CommandType.UserInput_AllMouseButtonsReset);
                return;
            }

            switch (newState)
            {
                case ViewerCallback.State.Rotating:
                case ViewerCallback.State.Panning:
                    StartPan();
                    break;
                case ViewerCallback.State.Zooming:
                    StartZoom();
                    break;
            }
        }

        private void MainForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }
            ViewerCallback.ViewerCallback clbk = null;
            if (e.Button == MouseButtons.Left)
            {
                // The two mode checks are separate ifs; at most one matches, and in any other mode
                // no operation is created.
                if (OperationMode.MoveAssemblies == eventListenerPtr.OperationMode)
                {
                    currentOperation = new OperationMoveAssembly(
                        eventListenerPtr.OperationsStack,
                        eventListenerPtr.CurrentCameraState);
                }
                if (OperationMode.MoveComponents == eventListenerPtr.OperationMode)
                {
                    currentOperation = new OperationMoveComponents(
                        eventListenerPtr.OperationsStack,
                        eventListenerPtr.CurrentCameraState,
                        eventListenerPtr.EditingPartUID);
                }
                // Starts travel counting afresh so this press can still end in a click.
                this.accumulatedMouseDelta = 0.0;
                clbk = eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_MouseLeftDown, e.X, e.Y));
            }

            if (e.Button == MouseButtons.Middle)
            {
                // A middle press sets travel above the threshold, so no click is seen until a new
                // left or right press resets it.
                this.accumulatedMouseDelta = 10.0;
                clbk = eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_MouseMiddleDown, e.X, e.Y));
            }

            if (e.Button == MouseButtons.Right)
            {
                this.accumulatedMouseDelta = 0.0;
                clbk = eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_MouseRightDown, e.X, e.Y));
            }

            // clbk stays null for buttons other than left, middle and right, so the camera state
            // is left alone.
            if (clbk != null)
            {
                ApplyCameraState(clbk.CameraState.State);
            }
        }

        public void MainForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }
            // WinForms raises MouseClick before MouseUp, so the click test has already used the
            // press's travel; this only blocks later clicks until the next press.
            this.accumulatedMouseDelta = 10.0;
            ViewerCallback.ViewerCallback clbk = null;
            if (e.Button == MouseButtons.Left)
            {
                if (this.currentOperation != null)
                {
                    this.currentOperation.ParentStack.Push(currentOperation);
                    this.currentOperation = null;
                }
                clbk = eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_MouseLeftUp, e.X, e.Y));
            }

            if (e.Button == MouseButtons.Middle)
            {
                clbk = eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_MouseMiddleUp, e.X, e.Y));
            }

            if (e.Button == MouseButtons.Right)
            {
                clbk = eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_MouseRightUp, e.X, e.Y));
            }

            if (clbk != null)
            {
                ApplyCameraState(clbk.CameraState.State);
            }
        }

        private void MainForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }
            // Adds the Euclidean step; a move from (10,10) to (13,14) adds 5.0, which alone
            // reaches the click threshold.
            int xDiff = this.lastMousePoint.X - e.X;
            int yDiff = this.lastMousePoint.Y - e.Y;
            this.accumulatedMouseDelta += Math.Sqrt(xDiff * xDiff + yDiff * yDiff);
            this.lastMousePoint.X = e.X;
            this.lastMousePoint.Y = e.Y;

            ViewerCallback.ViewerCallback clbk = eventListenerPtr.ProcessCommand(new Command(Command.CommandType.UserInput_MouseMove, e.X, e.Y));
        }

        /// <summary>
        /// Sends the full window Width and Height, then centres the setter host horizontally 35 px
        /// from the top: with a client width of 800 and a host width of 200, Left becomes 300.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }
            eventListenerPtr.ProcessCommand(new Command(Command.CommandType.WindowEvent_Resize, this.Width, this.Height));
            matingDistanceSetterElementHost.Top = 35;
            matingDistanceSetterElementHost.Left = (ClientSize.Width - matingDistanceSetterElementHost.Width)/2;
            eventListenerPtr.ForceRender();
        }
        /// <summary>
        /// Modifiers must equal a preference exactly, so Ctrl+Shift does not match a Ctrl
        /// preference. The checks run in the order zoom, horizontal, vertical, and the first match
        /// wins if two preferences share a modifier. The wheel delta and the chosen action are sent
        /// together.
        /// </summary>
        private void MainForm_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }

            this.accumulatedMouseDelta = 10.0;
            var prefs = OwnViewInstance.ServerModule.PreferencesService;

            MouseWheelAction action = MouseWheelAction.NoAction;

            if (ModifierKeys == prefs.MouseWheelZoomModifier)
            {
                action = MouseWheelAction.Zoom;
            }
            else if (ModifierKeys == prefs.MouseWheelHorizontalScrollModifier)
            {
                action = MouseWheelAction.HorizontalScroll;
            }
            else if (ModifierKeys == prefs.MouseWheelVerticalScrollModifier)
            {
                action = MouseWheelAction.VerticalScroll;
            }

            if (action == MouseWheelAction.NoAction)
            {
                return;
            }

            ViewerCallback.ViewerCallback mesureDistCallback = eventListenerPtr.ProcessCommand(
                new Command(
                Command.CommandType.UserInput_MouseWheel,
                e.Delta, (int)action));
        }

        private void MainForm_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }

            // Only presses that moved less than 5 pixels in total count as clicks.
            if (accumulatedMouseDelta < MouseClickThreshold)
            {
                if (e.Button == MouseButtons.Left)
                {
                    ViewerCallback.ViewerCallback mesureDistCallback = eventListenerPtr.ProcessCommand(
                        new Command(Command.CommandType.UserInput_MouseClick, e.X, e.Y));
                    // In both measure modes, a click that leaves exactly two selections triggers a
                    // distance measurement between them.
                    if (eventListenerPtr.OperationMode == OperationMode.MeasureDistance ||
                        eventListenerPtr.OperationMode == OperationMode.MeasureDistanceMoveComponents)
                    {
                        // Null or any count other than two does nothing more; for example, the
                        // first of two picks returns one selection.
                        if (mesureDistCallback.Selections != null && mesureDistCallback.Selections.Count == 2)
                        {
	                        // Selected components are cleared before the measurement command
	                        // carries the two selections as a string.
	                        eventListenerPtr.ProcessCommand(
		                        new Command(Command.CommandType.Command_Update, (int)UpdateCommand.ClearSelectedComponents, 0));
	                        var selections = eventListenerPtr.SelectionsToStr(mesureDistCallback.Selections);
	                        eventListenerPtr.ProcessCommand(
		                        new Command(Command.CommandType.Command_MeasureDistance, 0, 0,
			                        selections));
                        }
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // Mouse buttons are reset in the listener before the mode's context menu pops
                    // up; in other modes no menu is shown.
                    eventListenerPtr.ProcessCommand(Command.CommandType.UserInput_AllMouseButtonsReset);

                    if (OperationMode.MoveAssemblies == eventListenerPtr.OperationMode)
                    {
	                    GlobalVars.Client.GetGUIManager().ShowTreeAsPopup("MNMBAPart");
                    }
                    else if (OperationMode.MoveComponents == eventListenerPtr.OperationMode)
                    {
	                    GlobalVars.Client.GetGUIManager().ShowTreeAsPopup("MNMBAEditedPart");
                    }
                }
            }
        }

        /// <summary>
        /// The status bar is refreshed even without a listener. Key state is reset because key
        /// releases that happen while another window has focus never reach this form.
        /// </summary>
        private void OnGotFocus(object sender, EventArgs e)
        {
            UpdateStatusBarInternal();
            if (eventListenerPtr == null)
            {
                return;
            }
            eventListenerPtr.ProcessCommand(Command.CommandType.UserInput_AllKeysReset);
            eventListenerPtr.ForceRender();
        }

        private void OnLostFocus(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// The system cursor is hidden, and an overlay image is placed at the same screen point to
        /// stand in for it during the zoom drag.
        /// </summary>
        private void StartZoom()
        {
            this.mousePointBeforeZoom = Cursor.Position;
            Cursor.Hide();

            fakeZoomCursor.Location = Cursor.Position;
            fakeZoomCursor.Show();
            curCameraState = ViewerCallback.State.Zooming;
        }

        /// <summary>
        /// Undoes StartZoom in reverse: the overlay is hidden, the cursor is moved back to where
        /// zoom began, and then it is shown again.
        /// </summary>
        private void StopZoom()
        {
            fakeZoomCursor.Hide();
            Cursor.Position = this.mousePointBeforeZoom;
            Cursor.Show();
            curCameraState = ViewerCallback.State.None;
        }

        /// <summary>
        /// Only the form's cursor changes here; the camera movement itself is done by the listener.
        /// </summary>
        private void StartPan()
        {
            this.Cursor = panCursor;
            curCameraState = ViewerCallback.State.Panning;
        }

        private void StopPan()
        {
            this.Cursor = System.Windows.Forms.Cursors.Default;
            curCameraState = ViewerCallback.State.None;
        }

        /// <summary>
        /// Drawing is left to the listener's render call rather than to GDI painting on the form.
        /// </summary>
        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
            if (eventListenerPtr == null)
            {
                return;
            }
            eventListenerPtr.ForceRender();
        }

        /// <summary>
        /// Creates slots 1 to 3 with empty text, so those three indices are always pushed to the
        /// status bar.
        /// </summary>
        private void InitStatusBar()
        {
            for (int i = 1; i <= 3; ++i)
            {
                SetStatusBarText(i, "");
            }
        }

        /// <summary>
        /// Inserts or overwrites the slot, then re-sends every slot, not only the one that changed.
        /// </summary>
        public void SetStatusBarText(int index, string text)
        {
            if (statusStrings.ContainsKey(index))
            {
                statusStrings[index] = text;
            }
            else
            {
                statusStrings.Add(index, text);
            }
            UpdateStatusBarInternal();
        }

        private void UpdateStatusBarInternal()
        {
            foreach (int key in statusStrings.Keys)
            {
                DXP.Utils.StatusBarSetState(key, statusStrings[key]);
            }
        }

        private System.Windows.Forms.Integration.ElementHost matingDistanceSetterElementHost;

        /// <summary>
        /// The setter host starts hidden at 1×1 with AutoSize on; KeyPreview lets the form's key
        /// handlers see keys before any focused child control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.matingDistanceSetterElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // matingDistanceSetter
            // 
            this.matingDistanceSetterElementHost.AutoSize = true;
            this.matingDistanceSetterElementHost.Location = new System.Drawing.Point(50, 88);
            
            this.matingDistanceSetterElementHost.Name = "matingDistanceSetterElementHost";
            this.matingDistanceSetterElementHost.Size = new System.Drawing.Size(1, 1);
            this.matingDistanceSetterElementHost.TabIndex = 0;
            this.matingDistanceSetterElementHost.Text = "elementHost1";
            this.matingDistanceSetterElementHost.Visible = false;

            this.matingDistanceSetterElementHost.Child = null; // null - default value of WPF Control.
            // 
            // MainForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(106)))), ((int)(((byte)(105)))));
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.Controls.Add(this.matingDistanceSetterElementHost);
            this.KeyPreview = true;
            this.Name = "MainForm";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.GotFocus += new System.EventHandler(this.OnGotFocus);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.LostFocus += new System.EventHandler(this.OnLostFocus);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseWheel);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// COM entry point with no generated class interface; each call returns a new server module
    /// registered under the name "MultiBoardAssembly".
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PluginFactory : RT_ClientServerInterface.IPluginFactory
    {
        public object InvokePluginFactory(RT_ClientServerInterface.IClient client)
        {
            return new PluginServerModule(client, "MultiBoardAssembly");
        }
    }
}
