/*
 * A RichTextBox whose window is created with an extra extended style bit, and which skips
 * background painting and double buffering.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class TransparentTextBox : RichTextBox
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x20;
                return createParams;
            }
        }

        public TransparentTextBox()
        {
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
        }
    }
}
