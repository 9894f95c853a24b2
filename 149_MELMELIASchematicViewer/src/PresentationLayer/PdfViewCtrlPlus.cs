using pdftron.PDF;
using System;
using System.Windows.Forms;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    public class PdfViewCtrlPlus : PDFViewCtrl
    {
        /// <summary>
        /// Scroll distance per arrow key press, in scroll position units.
        /// </summary>
        private const Int32 KeyboardScrollRate = 20;

        public PdfViewCtrlPlus()
        {
            SetImageSmoothing(true);
            SetAntiAliasing(true);
            SetProgressiveRendering(true);
            SetPageBorderVisibility(true);
        }

        public override bool PreProcessMessage(ref Message msg)
        {
            // Access to protected PDFViewCtrl function: http://pdftron-net-pdf-server-side.5243.p3.nabble.com/How-To-Intercept-Keyboard-Events-in-PDFViewCtrl-td1321.html
            if (msg.Msg == 256 /* WM_KEYDOWN */ && ModifierKeys == Keys.None)
            {
                // Standard pdftron keyboard function does not fire when viewer does not have
                // focus, only when we give it a keyboard event directly.
                switch ((Keys)(Int32)msg.WParam)
                {
                    case Keys.Right:
                        SetHScrollPos(GetHScrollPos() + KeyboardScrollRate);
                        break;
                    case Keys.Left:
                        SetHScrollPos(GetHScrollPos() - KeyboardScrollRate);
                        break;
                    case Keys.Up:
                        SetVScrollPos(GetVScrollPos() - KeyboardScrollRate);
                        break;
                    case Keys.Down:
                        SetVScrollPos(GetVScrollPos() + KeyboardScrollRate);
                        break;
                }
            }

            return base.PreProcessMessage(ref msg);
        }

        /// <summary>
        /// These events hide the base events, so handlers attached through this type are raised
        /// only by the overrides below.
        /// </summary>
        public new event KeyEventHandler KeyDown;

        public new event MouseEventHandler MouseMove;

        public new event MouseEventHandler MouseUp;

        public new event MouseEventHandler MouseWheel;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base is not called, so key-down reaches only handlers of this KeyDown.
            KeyDown?.Invoke(this, e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                // Opening the ContextMenuStrip on mouse down instead of mouse up as the context menu
                // steals the mouse up event which causes PdfViewCtrl to sometimes think that the user
                // is drawing a rectangle even though the right button is just up (drawing is done with
                // left mouse button).
                ContextMenuStrip?.Show(PointToScreen(e.Location));
            else
                base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Handlers run before the base handling of the move.
            MouseMove?.Invoke(this, e);
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Right-button releases are withheld from the base, matching OnMouseDown, which never
            // passes it right presses. Handlers still see every release.
            if (e.Button != MouseButtons.Right)
                base.OnMouseUp(e);

            MouseUp?.Invoke(this, e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Handlers run after the base has handled the wheel.
            base.OnMouseWheel(e);
            MouseWheel?.Invoke(this, e);
        }
    }
}
