/*
 * A controller bound to one cell's combo box editor that reports selection changes through the
 * OnComboBoxValueChanged delegate. Focus events track whether the combo box has focus, and a
 * stored last value filters out repeats. Changes made while it is unfocused only update the stored
 * value.
 */
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using System;

namespace MELMELIA.Controls.SGrid.Controllers
{
    public class ComboBoxValueChangedController : ControllerBase
    {
        public delegate void ComboBoxEventHandler(SourceGrid.CellContext cellContext);

        public ComboBoxValueChangedController.ComboBoxEventHandler OnComboBoxValueChanged;

        public ComboBoxValueChangedController(SourceGrid.CellContext cellContext)
        {
            m_cellContext = cellContext;

            ComboBox comboBox = cellContext.Cell.Editor as ComboBox;
            if (comboBox == null)
            {
                // The cell must already have a SourceGrid ComboBox editor; otherwise this throws
                // ArgumentException.
                throw new ArgumentException("This cell does not contain a combo box editor", nameof(cellContext));
            }
            comboBox.Control.SelectedValueChanged += Control_SelectedValueChanged;
            comboBox.Control.GotFocus += Control_GotFocus;
            comboBox.Control.LostFocus += Control_LostFocus;
            m_lastValue = comboBox.Control.Value;
        }

        private void Control_GotFocus(object sender, EventArgs e)
        {
            m_isFocused = true;
        }

        private void Control_LostFocus(object sender, EventArgs e)
        {
            m_isFocused = false;
        }

        private void Control_SelectedValueChanged(object sender, EventArgs e)
        {
            object newValue = ((DevAge.Windows.Forms.DevAgeComboBox)sender).Value;
            // The != operator on object compares references, so two separately boxed equal values
            // count as a change.
            if (m_isFocused
                && OnComboBoxValueChanged != null
                && m_lastValue != newValue)
            {
                OnComboBoxValueChanged(m_cellContext);
            }
            // The stored value is updated even when nothing is raised, so the next comparison uses
            // the latest value.
            m_lastValue = newValue;
        }

        private SourceGrid.CellContext m_cellContext;
        private object m_lastValue;
        private bool m_isFocused;
    }
}
