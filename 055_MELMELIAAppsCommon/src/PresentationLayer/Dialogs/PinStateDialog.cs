using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.Controllers;
using MELMELIA.Controls.NetlistElement;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs
{
    /// <summary>
    /// Asks for a constant pin: the pin, the state it is held at, whether it is enabled and a note.
    /// Editing several constant pins at once, the pin is not asked for, and a value the pins do not
    /// share shows as mixed and is kept per pin unless the user sets it.
    /// </summary>
    public class PinStateDialog : Form
    {
        private static readonly DriveValue[] States = { DriveValue.ZERO_1, DriveValue.ZERO, DriveValue.ONE };

        private readonly NetlistElementComboBox m_pin = new NetlistElementComboBox { Hint = "Type a pin name" };
        private readonly ComboBox m_state = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly CheckBox m_enabled = new CheckBox { Text = "&Enabled", Checked = true, AutoSize = true };
        private readonly TextBox m_note = new TextBox();
        private readonly Button m_ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button m_cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        private PinDescriptor m_selectedPin;
        private bool m_editingPins;

        public PinStateDialog(IQueryPinController queryPin)
        {
            Text = "Constant Pin";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 160);
            AcceptButton = m_ok;
            CancelButton = m_cancel;

            AddRow("&Pin:", m_pin, 12);
            AddRow("&State:", m_state, 42);
            AddRow("&Note:", m_note, 72);
            m_enabled.Location = new Point(90, 102);
            m_ok.SetBounds(192, 128, 75, 23);
            m_cancel.SetBounds(273, 128, 75, 23);
            Controls.AddRange(new Control[] { m_enabled, m_ok, m_cancel });

            m_state.Items.AddRange(States.Select(s => new TypedControlItem<DriveValue>(EnumStringAttribute.ToString(s), s)).ToArray<object>());
            m_state.SelectedIndex = 0;

            m_pin.SetController(new PinSearch(queryPin));
            m_pin.ItemSelected += d =>
            {
                m_selectedPin = d as PinDescriptor;
                UpdateOk();
            };
            m_note.TextChanged += (s, e) => NoteHasDifferingValues = false;
            m_enabled.CheckStateChanged += (s, e) => PinEnabledHasDifferingValues = m_enabled.CheckState == CheckState.Indeterminate;
            UpdateOk();
        }

        public PinDescriptor SelectedPin => m_selectedPin;

        /// <summary>The state chosen; <see cref="DriveValue.MultipleValues"/> while the pins' differing states are kept.</summary>
        public DriveValue SelectedState => ((TypedControlItem<DriveValue>)m_state.SelectedItem).Value;

        public string Note => m_note.Text;

        public bool PinEnabled => m_enabled.CheckState == CheckState.Checked;

        public bool NoteHasDifferingValues { get; private set; }

        public bool PinEnabledHasDifferingValues { get; private set; }

        /// <summary>
        /// Shows the constant pins being edited: the pin when there is one (null for several), and their
        /// shared enabled flag, state and note, each null where they differ.
        /// </summary>
        public void SetPin(PinDescriptor pin, bool? enabled, DriveValue? state, string note)
        {
            m_editingPins = true;
            m_selectedPin = pin;
            m_pin.Tag = pin;
            m_pin.Enabled = false;
            if (pin == null)
                m_pin.Text = "(several pins)";

            if (state.HasValue)
            {
                m_state.SelectedIndex = Array.IndexOf(States, state.Value);
            }
            else
            {
                m_state.Items.Add(new TypedControlItem<DriveValue>("(differing states)", DriveValue.MultipleValues));
                m_state.SelectedIndex = m_state.Items.Count - 1;
            }

            m_note.Text = note ?? "";
            NoteHasDifferingValues = note == null;

            if (enabled.HasValue)
            {
                m_enabled.Checked = enabled.Value;
            }
            else
            {
                m_enabled.ThreeState = true;
                m_enabled.CheckState = CheckState.Indeterminate;
            }

            UpdateOk();
        }

        private void AddRow(string label, Control control, int top)
        {
            Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(12, top + 3) });
            control.SetBounds(90, top, 258, 21);
            Controls.Add(control);
        }

        private void UpdateOk()
        {
            m_ok.Enabled = m_editingPins || m_selectedPin != null;
        }

        /// <summary>Searches the pins of the circuit.</summary>
        private sealed class PinSearch : MELMELIA.Controls.NetlistElement.NetlistElementController
        {
            private readonly IQueryPinController m_queryPin;

            public PinSearch(IQueryPinController queryPin)
            {
                m_queryPin = queryPin;
                Display = NetlistElementDisplay.Pins;
            }

            protected override IEnumerable<PinDescriptor> GetPins() => m_queryPin.GetPinsInCircuit();
        }
    }
}
