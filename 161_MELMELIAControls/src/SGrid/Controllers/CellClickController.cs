/*
 * A grid controller that raises CellClicked with the cell and the mouse button, after running the
 * base click handling.
 */
using SourceGrid.Cells.Controllers;
using System.Windows.Forms;

namespace MELMELIA.Controls.SGrid.Controllers
{
    public class CellClickController : ControllerBase
    {
        public delegate void CellClickHandler(SourceGrid.CellContext cell, MouseButtons button);
        public event CellClickHandler CellClicked;

        public override void OnMouseDown(SourceGrid.CellContext sender, MouseEventArgs e)
        {
            base.OnClick(sender, e);
            // It fires on mouse press, not release, and for any button, including right.
            CellClicked?.Invoke(sender,e.Button);
        }
    }
}
