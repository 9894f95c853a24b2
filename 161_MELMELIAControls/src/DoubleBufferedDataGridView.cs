/*
 * Grid view with double buffering turned on to reduce flicker while redrawing.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    public class DoubleBufferedDataGridView : DataGridView
    {
        public DoubleBufferedDataGridView() : base()
        {
            DoubleBuffered = true;
        }
    }
}
