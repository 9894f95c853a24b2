using System;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MELMELIA.Win32;
using MELMELIA.WinForms;

namespace MELMELIA.Test.Ui
{
    /// <summary>
    /// Static helpers that drive the real system mouse; state is shared across all callers, so
    /// tests using them must not run in parallel.
    /// </summary>
    public static class MouseControl
    {
        /// <summary>
        /// Tick count and screen point of the previous single click, used to keep the next click
        /// from merging into a double-click.
        /// </summary>
        static int m_lastClickTime;
        static Point m_lastClickLocation;

        /// <summary>
        /// Pause in milliseconds between synthesised mouse steps and added beyond the system
        /// double-click time.
        /// </summary>
        const int WaitTime = 100;
        /// <summary>
        /// One wheel notch; the wheel amount sent is a multiple of this.
        /// </summary>
        const int WheelDelta = 120;

        /// <summary>
        /// When remembering a drag start point for use in <see cref="DropHere(System.Windows.Forms.Control,System.Drawing.Point)"/>,
        /// this records the starting control
        /// </summary>
        static Control m_startControl;
        /// <summary>
        /// When remembering a drag start point for use in <see cref="DropHere(System.Windows.Forms.Control,System.Drawing.Point)"/>,
        /// this records the starting position on that control
        /// </summary>
        static Point m_startPoint;

        /// <summary>
        /// Clicks once at a screen position, waiting first if needed so the click is not read as
        /// the second half of a double-click.
        /// </summary>
        public static void PerformClick(MouseButtons button, Point screenPosition)
        {
            // if this is the same as a previous click, and we need to delay because otherwise this could be recognised as a double-click
            int thisClickTime = Environment.TickCount;
            Size doubleClickSize = SystemInformation.DoubleClickSize;

            // The size check compares each axis separately, so a click within the double-click
            // rectangle of the last one counts as "the same place".
            if (Math.Abs(screenPosition.X - m_lastClickLocation.X) <= doubleClickSize.Width && Math.Abs(screenPosition.Y - m_lastClickLocation.Y) <= doubleClickSize.Height)
            {
                // Remaining wait, e.g. double-click time 500, last click at tick 1000, now 1300:
                // 500 + 100 - 1300 + 1000 = 300 ms to sleep. Tick count wrap is handled by the
                // subtraction staying in int range.
                int notClickedForMilliseconds = SystemInformation.DoubleClickTime + WaitTime - thisClickTime + m_lastClickTime;

                if (notClickedForMilliseconds > 0)
                {
                    Thread.Sleep(notClickedForMilliseconds);
                }
            }

            // The cursor is moved before the button events because mouse_event without coordinates
            // acts at the current cursor position.
            Cursor.Position = screenPosition;

            User.mouse_event(MouseEventFlags.Absolute, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
            if (button == MouseButtons.Left)
            {
                User.mouse_event(MouseEventFlags.LeftDown | MouseEventFlags.LeftUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
            }
            else if (button == MouseButtons.Right)
            {
                User.mouse_event(MouseEventFlags.RightDown | MouseEventFlags.RightUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
            }
            else if (button == MouseButtons.XButton1)
            {
                // For the X buttons the button number travels in the extra data argument, not in
                // the flags.
                User.mouse_event(MouseEventFlags.XUp | MouseEventFlags.XDown, 0, 0, MouseEventExtra.XButton1, UIntPtr.Zero);
            }
            else if (button == MouseButtons.XButton2)
            {
                User.mouse_event(MouseEventFlags.XUp | MouseEventFlags.XDown, 0, 0, MouseEventExtra.XButton2, UIntPtr.Zero);
            }
            else
            {
                // Middle and None are rejected; only Left, Right and the two X buttons are
                // supported.
                throw new ArgumentException("Mouse button not handled");
            }

            m_lastClickTime = Environment.TickCount;
            m_lastClickLocation = screenPosition;
        }

        /// <summary>
        /// Sends two clicks with no pause so they fall inside the double-click time. Buttons other
        /// than Left and Right are silently ignored, and the last-click record is not updated.
        /// </summary>
        public static void PerformDoubleClick(Point screenPosition, MouseButtons button)
        {
            switch (button)
            {
            case MouseButtons.Left:
                Cursor.Position = screenPosition;
                User.mouse_event(MouseEventFlags.Absolute, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                User.mouse_event(MouseEventFlags.LeftDown | MouseEventFlags.LeftUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                User.mouse_event(MouseEventFlags.LeftDown | MouseEventFlags.LeftUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                break;
            case MouseButtons.Right:
                Cursor.Position = screenPosition;
                User.mouse_event(MouseEventFlags.Absolute, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                User.mouse_event(MouseEventFlags.RightDown | MouseEventFlags.RightUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                User.mouse_event(MouseEventFlags.RightDown | MouseEventFlags.RightUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                break;
            }
        }

        /// <summary>
        /// Moves the cursor on a thread-pool task, optionally pressing a button first and releasing
        /// it after the move. With releaseButton false the button stays down until ReleaseMouse is
        /// called.
        /// </summary>
        public static Task PerformMouseMove(Point screenPosition, MouseButtons holdButton = MouseButtons.None, bool releaseButton = true)
        {
            // Only Left and Right can be held; the check runs before the task starts so the
            // exception is thrown to the caller directly.
            if (holdButton != MouseButtons.None && holdButton != MouseButtons.Left && holdButton != MouseButtons.Right)
            {
                throw new ArgumentException($"Invalid mouse button: {holdButton}");
            }

            // it's important this runs in the background. The hold callback will be supplied on any UI control which wraps this method and because it's a UI operation may call back to the UI thread to perform an operation, however it won't allow it to process until the current UI event has finished.
            return Task.Run(() =>
            {
                bool isDown = holdButton != MouseButtons.None;

                MouseEventFlags buttonDown = 0;
                MouseEventFlags buttonUp = 0;
                if (holdButton == MouseButtons.Left)
                {
                    buttonDown = MouseEventFlags.LeftDown;
                    buttonUp = MouseEventFlags.LeftUp;
                }
                else if (holdButton == MouseButtons.Right)
                {
                    buttonDown = MouseEventFlags.RightDown;
                    buttonUp = MouseEventFlags.RightUp;
                }

                if (isDown)
                {
                    Thread.Sleep(WaitTime);
                    User.mouse_event(buttonDown, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                }

                Thread.Sleep(WaitTime);
                Cursor.Position = screenPosition;

                if (isDown && releaseButton)
                {
                    Thread.Sleep(WaitTime);
                    User.mouse_event(buttonUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                }
            });
        }
        
        public static Task PerformMouseMove(this Control control, Point controlPosition, MouseButtons holdButton = MouseButtons.None, bool releaseButton = true)
        {
            FocusControlForm(control);
            // The point is converted to screen coordinates on the calling thread, before the
            // background task starts.
            return PerformMouseMove(control.PointToScreen(controlPosition), holdButton, releaseButton);
        }

        public static void PerformMouseWheel(this Control control, int clicks)
        {
            FocusControlForm(control);

            // Positive clicks scroll away from the user, negative towards; e.g. 3 clicks gives
            // 360.
            var scrollAmount = clicks * WheelDelta;
            User.mouse_event(MouseEventFlags.Wheel, 0, 0, (MouseEventExtra)scrollAmount, UIntPtr.Zero);
        }

        /// <summary>
        /// Releases a button left held by PerformMouseMove with releaseButton false. The control
        /// argument only allows extension-method call syntax.
        /// </summary>
        public static void ReleaseMouse(this Control _, MouseButtons button)
        {
            MouseEventFlags buttonUp;
            switch (button)
            {
            case MouseButtons.Left:
                buttonUp = MouseEventFlags.LeftUp;
                break;

            case MouseButtons.Right:
                buttonUp = MouseEventFlags.RightUp;
                break;
            default:
                throw new ArgumentException("Mouse button not handled");
            }

            User.mouse_event(buttonUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
        }

        /// <summary>
        /// Brings the control's form to the front of input so synthesised events reach it; forms
        /// already focused, or focused controls, are left alone.
        /// </summary>
        static void FocusControlForm(Control control)
        {
            var controlParentForm = control.GetParentForm();

            // Try to set the control's parent form to the focused form before continuing. Many tests
            // assume the form is focused, and won't work otherwise
            if (!control.Focused && controlParentForm != null && !controlParentForm.Focused)
            {
                controlParentForm.Focus();
            }
        }

        /// <summary>
        /// Clicks at a point given in the control's client coordinates.
        /// </summary>
        public static void PerformClick(this Control control, MouseButtons button, Point controlPosition)
        {
            FocusControlForm(control);

            PerformClick(button, control.PointToScreen(controlPosition));

            // Allow move event to propagate to control under test
            Application.DoEvents();
        }

        public static void PerformDoubleClick(this Control control, MouseButtons button, Point controlPosition)
        {
            FocusControlForm(control);

            PerformDoubleClick(control.PointToScreen(controlPosition), button);

            // Allow move event to propagate to control under test
            Application.DoEvents();
        }

        public static void PerformDoubleClick(
            this Control control, 
            Point controlPosition)
        {
            PerformDoubleClick(control, MouseButtons.Left, controlPosition);
        }

        /// <summary>
        /// Full left-button drag from start to end, run on a background task so the UI thread stays
        /// free to process the drag. Positions are screen coordinates.
        /// </summary>
        public static async Task DragAndDrop(this Control control, Point startPosition, Point endPosition)
        {
            FocusControlForm(control);

            await Task.Run(
                () =>
                {
                    // move mouse to the start
                    Cursor.Position = startPosition;
                    Thread.Sleep(WaitTime);

                    // press left mouse button down
                    User.mouse_event(MouseEventFlags.LeftDown, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                    Thread.Sleep(WaitTime);

                    // With equal start and end there would be no movement at all, so the cursor is
                    // sent away first and then brought back by the later moves.
                    if (startPosition == endPosition)
                    {
                        // nudge the position before coming back to cope with cases where the start and end positions are the same
                        Cursor.Position = startPosition + new Size(10, 10);
                        Thread.Sleep(WaitTime);
                    }

                    // move a little towards the target - this allows WinForms to recognise the drag has actually started
                    startPosition.Offset(5, 5);
                    Cursor.Position = startPosition;
                    User.mouse_event(MouseEventFlags.Move, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                    Thread.Sleep(WaitTime);

                    // move to final position
                    Cursor.Position = endPosition;
                    User.mouse_event(MouseEventFlags.Move, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                    Thread.Sleep(WaitTime);

                    User.mouse_event(MouseEventFlags.LeftUp, 0, 0, MouseEventExtra.None, UIntPtr.Zero);
                });
        }

        /// <summary>
        /// Record the start coordinates of a drag and drop operation. Intended to be paired with <see cref="DropHere(System.Windows.Forms.Control,System.Drawing.Point)"/>
        /// to complete the drag
        /// </summary>
        /// <param name="control">The control to start the drag from</param>
        /// <param name="dragStartPoint">The coordinates for the drag start, relative to the <paramref name="control"/></param>
        /// <exception cref="InvalidOperationException">If a previous call to <see cref="DragFromHere"/> wasn't completed by a call to <see cref="DropHere(System.Windows.Forms.Control,System.Drawing.Point)"/></exception>
        public static void DragFromHere(this Control control, Point dragStartPoint)
        {
            // Only one pending drag is kept at a time, in static state shared by all controls.
            if (m_startControl != null)
            {
                throw new InvalidOperationException($"A drag and drop operation has already been started with a call to {nameof(DragFromHere)} that hasn't been completed");
            }

            m_startControl = control;
            m_startPoint = dragStartPoint;
        }

        /// <summary>
        /// Complete a drag and drop operation, previously started with a call to <see cref="DragFromHere"/>
        /// </summary>
        /// <param name="_">Although not used, this must be the same control as used for the <see cref="DragFromHere"/> call</param>
        /// <param name="dropEndPoint">The coordinates to drop at, relative to the <paramref name="_"/> control</param>
        /// <exception cref="InvalidOperationException">If no call to <see cref="DragFromHere"/> has been made</exception>
        public static async Task DropHere(this Control _, Point dropEndPoint)
        {
            // The stored start control is used for the drag; the control this is called on is
            // ignored.
            if (m_startControl == null)
            {
                throw new InvalidOperationException($"A call to {nameof(DragFromHere)} to begin the drag and drop must occur before the call to {nameof(DropHere)}");
            }

            try
            {
                // perform the drag and drop
                await DragAndDrop(m_startControl, m_startControl.PointToScreen(m_startPoint), m_startControl.PointToScreen(dropEndPoint));
            }
            finally
            {
                // Clearing in finally lets a new DragFromHere succeed even if the drag threw.
                ClearOutstandingDragDrop();
            }
        }

        /// <summary>
        /// Clear any drag start point stored using <see cref="DragFromHere"/>. Can be called in a test tear-down method to ensure that
        /// the state is cleared if an exception caused a failure between calls to <see cref="DragFromHere"/> and <see cref="DropHere(System.Windows.Forms.Control,System.Drawing.Point)"/>
        /// </summary>
        public static void ClearOutstandingDragDrop()
        {
            m_startPoint = default;
            m_startControl = null;
        }
    }
}
