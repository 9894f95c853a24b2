/*
 * A controller that passes on SourceGrid's per-cell value change as a ValueChanged event carrying
 * the cell context, after the base handling runs.
 */
using SourceGrid.Cells.Controllers;
using System;

namespace MELMELIA.Controls.SGrid.Controllers
{
    public class ValueChangedController : ControllerBase
    {
        public delegate void CellValueChangedHandler(SourceGrid.CellContext cellContext);

        public event CellValueChangedHandler ValueChanged;

        public override void OnValueChanged(SourceGrid.CellContext sender, EventArgs e)
        {
            base.OnValueChanged(sender, e);
            ValueChanged?.Invoke(sender);
        }
    }
}
