/*
 * When ClickThrough is on, the base reply to WM_MOUSEACTIVATE is changed from activate-and-eat to
 * plain activate. The click that activates an inactive window then also reaches the strip's items.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class ClickThruToolStrip : ToolStrip
    {
        public bool ClickThrough { get; set; } = true;
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (ClickThrough && m.Msg == (int)Win32Native.MUAPI.WM_MOUSEACTIVATE && m.Result == new System.IntPtr((int)Win32Native.MuApiFlags.MA_ACTIVATEANDEAT))
            {
                m.Result = new System.IntPtr((int)Win32Native.MuApiFlags.MA_ACTIVATE);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The finally block runs base disposal even if turning off reordering or disposing the
            // overflow drop-down throws.
            try
            {
                this.AllowItemReorder = false;

                System.Windows.Forms.ToolStripDropDown dropDown = this.OverflowButton?.DropDown;
                dropDown?.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
