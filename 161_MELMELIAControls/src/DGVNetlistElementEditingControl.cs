/*
 * Provides the combo box that the grid hosts while a DGVNetlistElementComboBoxCell is being
 * edited. It implements IDataGridViewEditingControl by exposing Text as the formatted value and by
 * storing the grid, the row and a changed flag. The controller comes from column 1 of the grid on
 * the first SetController call, which the cell makes in InitializeEditingControl. Choosing an item
 * sets the changed flag and marks the grid's current cell dirty.
 */
using System.Windows.Forms;
using MELMELIA.Controls.NetlistElement;

namespace MELMELIA.Controls
{
    public class DGVNetlistElementEditingControl : NetlistElementComboBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// False, so the grid does not reposition the control when its value changes.
        /// </summary>
        public bool RepositionEditingControlOnValueChange => false;

        private DataGridView m_dataGridView;
        public DataGridView EditingControlDataGridView
        {
            get { return m_dataGridView; }
            set { m_dataGridView = value; }
        }

        private bool m_valueChanged;
        public bool EditingControlValueChanged
        {
            get { return m_valueChanged; }
            set { m_valueChanged = value; }
        }

        public Cursor EditingPanelCursor => Cursor;

        private int m_rowIndex;
        public int EditingControlRowIndex
        {
            get { return m_rowIndex; }
            set { m_rowIndex = value; }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                // The text shown in the box is the value the grid reads back.
                return Text;                
            }
            set
            {
                // Values that are not strings are ignored and leave Text unchanged.
                var text = value as string;
                if (text != null)
                    Text = text;
            }
        }

        public DGVNetlistElementEditingControl()
        {
        }

        /// <summary>
        /// Set by the first successful SetController call; later calls do nothing.
        /// </summary>
        bool m_autowired = false;
        public void SetController()
        {
            if (!m_autowired)
            {
                // EditingControlDataGridView must already be set, and column 1 must be a
                // DGVNetlistElementColumn.
                var c = EditingControlDataGridView.Columns[1] as DGVNetlistElementColumn;
                SetController(c.Controller);
                m_autowired = true;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Only the font is taken from the cell style; colours and alignment are left as they
            // are.
            Font = dataGridViewCellStyle.Font;
        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Claims every key except Tab, Enter and Escape so that arrow keys act within the combo box
            // rather than moving to another cell. Escape first closes an open drop-down.
            switch (key & Keys.KeyCode)
            {
                case Keys.Tab:
                case Keys.Enter:
                    return false;
                case Keys.Escape:
                    return DroppedDown;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Nothing is prepared, and selectAll is ignored.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        protected override void OnSelectedIndexChanged(System.EventArgs e)
        {
            // The flag is set and the grid notified before the base handler runs, so the cell is
            // already dirty when the base reacts to the new selection.
            m_valueChanged = true;
            EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnSelectedIndexChanged(e);
        }
    }
}
