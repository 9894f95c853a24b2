/*
 * A controller that opens a combo box editor's drop-down whenever that editor's control gains
 * focus, and marks the edited cell as the grid's mouse-down cell.
 */
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using System;

namespace MELMELIA.Controls.SGrid.Controllers
{
    public class ComboBoxOpenOnFocusController : ControllerBase
    {
        public ComboBoxOpenOnFocusController(ComboBox editor)
        {
            m_editor = editor;
            // This class never detaches the handler.
            m_editor.Control.GotFocus += Control_GotFocus;
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            m_editor.Control.DroppedDown = true;
            m_editor.Grid.ChangeMouseDownCell(SourceGrid.Position.Empty, m_editor.EditPosition);
        }

        private readonly ComboBox m_editor;
    }
}
