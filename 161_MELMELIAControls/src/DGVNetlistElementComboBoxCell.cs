/*
 * Implements a combo box cell that keeps the chosen netlist element as an IDescriptor in Tag,
 * while Value holds only text. The displayed text comes from that descriptor. Editing goes through
 * DGVNetlistElementEditingControl: InitializeEditingControl gives it the controller, the current
 * descriptor and the text, and forwards its TagChanged to ComboBoxCell_TagChanged.
 * DetachEditingControl copies the control's descriptor back, unhooks that handler and clears the
 * control. Formatting and editing both assume that column 1 of the grid is a
 * DGVNetlistElementColumn.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.DI;
using MELMELIA.ExternalHardware;

namespace MELMELIA.Controls
{
    public class DGVNetlistElementComboBoxCell : DataGridViewComboBoxCell
    {
        public DGVNetlistElementComboBoxCell()
        {
            DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
        }

        /// <summary>
        /// Compares Tag by reference and acts only when it differs. The event fires before Tag is
        /// assigned, so subscribers get the new descriptor while the cell still holds the old one.
        /// </summary>
        public void SetTag(DGVNetlistElementEditingControl control)
        {
            if (Tag != control.Tag)
            {
                ComboBoxCell_TagChanged?.Invoke((IDescriptor)control.Tag);
                Tag = control.Tag;
            }
        }

        public event Action<IDescriptor> ComboBoxCell_TagChanged;

        public override Type EditType
        {
            get
            {
                return typeof(DGVNetlistElementEditingControl);
            }
        }

        public override Type ValueType
        {
            get
            {
                return typeof(string);
            }           
        }

        public override object DefaultNewRowValue
        {
            get
            {
                return "";
            }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // Column 1 is read as the netlist column no matter which column this cell is in.
            var dgvColumn = DataGridView.Columns[1] as DGVNetlistElementColumn;
            var descriptor = Tag as IDescriptor;
            // The board name is included when the controller displays boards, or when the
            // descriptor's board is in ExternalBoards.Boards. A cell without a descriptor shows an
            // empty string whatever its Value.
            if (descriptor != null)
                return descriptor.ToString(dgvColumn.Controller.AreBoardsDisplayed || ExternalBoards.Boards.Contains(descriptor.BoardName));
            else
                return "";
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            var editingControl = DataGridView.EditingControl as DGVNetlistElementEditingControl;

            // Hands the control the controller from column 1; this has effect only on the first
            // call for a given control instance.
            editingControl.SetController();
            editingControl.DropDownStyle = ComboBoxStyle.DropDown;
            editingControl.AutoCompleteMode = AutoCompleteMode.None;
            editingControl.IsDGVEditingControl = true;
            if (Tag != null)
                editingControl.Tag = Tag as IDescriptor;
            editingControl.Text = Value as string;
            // Attached for each edit session and removed again in DetachEditingControl, so the
            // handler is not added twice.
            editingControl.TagChanged += ComboBoxCell_TagChanged;
        }

        public override void DetachEditingControl()
        {
            var editingControl = DataGridView.EditingControl as DGVNetlistElementEditingControl;

            // Copies the control's descriptor into the cell, raising the event if it changed,
            // before the base detaches the control.
            SetTag(editingControl);
            base.DetachEditingControl();
            editingControl.TagChanged -= ComboBoxCell_TagChanged;
            editingControl.Text = "";
            // If no descriptor was chosen, the typed text is dropped and Value becomes empty.
            if(Tag == null)
                Value = "";
        }

        public override object Clone()
        {
            return base.Clone();
        }
    }
}
