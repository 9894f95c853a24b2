/*
 * A tool strip that, while ClickThrough is true, lets the click that activates its window also
 * reach the clicked item. It does this by changing the answer to WM_MOUSEACTIVATE after the base
 * handler has set it.
 */
using System;
using System.Windows.Forms;


namespace MELMELIA.Controls.ToolStrips
{
    public class ClickThruToolStrip : ToolStrip
    {
        private const int WM_MOUSEACTIVATE = 0x21;
        private const int MA_ACTIVATE = 1;
        private const int MA_ACTIVATEANDEAT = 2;

        [System.ComponentModel.DefaultValue(true)]
        public bool ClickThrough { get; set; } = true;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Only MA_ACTIVATEANDEAT, which would discard the click, becomes MA_ACTIVATE; other
            // answers pass through unchanged.
            if (ClickThrough && m.Msg == WM_MOUSEACTIVATE && m.Result == (IntPtr)MA_ACTIVATEANDEAT)
            {
                m.Result = (IntPtr)MA_ACTIVATE;
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                this.AllowItemReorder = false;
                this.OverflowButton?.DropDown?.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
