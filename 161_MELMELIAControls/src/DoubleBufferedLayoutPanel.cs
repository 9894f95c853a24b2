/*
 * Table layout panel with double buffering turned on to reduce flicker while redrawing.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class DoubleBufferedLayoutPanel : TableLayoutPanel
    {
        public DoubleBufferedLayoutPanel() : base()
        {
            DoubleBuffered = true;
        }
    }
}
