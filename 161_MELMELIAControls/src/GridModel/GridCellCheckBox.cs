/*
 * Models a grid check box cell with an optional caption, a three-state checked value and the box's
 * own alignment. It copies the grid's checked state back into Checked each time the cell value
 * changes.
 */
namespace MELMELIA.Controls.GridModel
{
    public class GridCellCheckBox : GridCellBase
    {
        public string Text { get; set; }

        public bool? Checked { get; set; }

        public DevAge.Drawing.ContentAlignment CheckBoxAlignment { get; set; }

        public GridCellCheckBox()
        {
            CheckBoxAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
            // Of the inherited triggers, only a typed key still starts editing.
            EditableMode &= ~(SourceGrid.EditableMode.F2Key | SourceGrid.EditableMode.SingleClick);
        }

        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);

        public override void OnValueChanged(SourceGrid.CellContext sender, System.EventArgs e)
        {
            base.OnValueChanged(sender, e);
            // Checked becomes null when the changed cell is not a SourceGrid check box.
            Checked = (sender.Cell as SourceGrid.Cells.CheckBox)?.Checked;
        }
    }
}
