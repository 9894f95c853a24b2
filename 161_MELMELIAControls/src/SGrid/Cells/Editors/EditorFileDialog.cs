/*
 * A SourceGrid editor for string cells. Its button opens a file dialog that starts at the cell's
 * current path.
 */
using System;
using System.Windows.Forms;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells;
using MELMELIA.Common;
using MELMELIA.Test.Ui;

namespace MELMELIA.Controls.SGrid.Cells.Editors
{
    public class EditorFileDialog : TextBoxButton
    {
        public EditorFileDialog()
            : base(typeof(String))
        {
            Control.DialogOpen += new EventHandler(Control_DialogOpen);
        }

        private void Control_DialogOpen(object sender, EventArgs e)
        {
            using OpenFileDialog dlg = new OpenFileDialog
            {
                FileName = (string)Control.Value,
                Title = "Select File"
            };

            // The path is written back only when the dialog returns OK, so cancelling leaves the
            // cell value unchanged.
            if (DialogBoxHelper.Show(EditCellContext.Grid, dlg) == DialogResult.OK)
            {
                Control.Value = dlg.FileName;
            }
        }
    }
}
