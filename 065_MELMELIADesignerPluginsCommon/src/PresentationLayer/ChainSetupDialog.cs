namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using MELMELIA.AppsCommon.QueryProject;
    using MELMELIA.Common;

    /// <summary>
    /// Defines one JTAG chain: its name and the TDI and TDO pins where it enters and leaves the board.
    /// </summary>
    public class ChainSetupDialog : Form
    {
        private readonly IQueryDeviceController m_queryDevice;
        private readonly TextBox m_textName = new TextBox { Left = 90, Top = 12, Width = 222, Text = "Chain" };
        private readonly ComboBox m_comboTdiDevice = new ComboBox { Left = 90, Top = 42, Width = 110, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox m_comboTdiPin = new ComboBox { Left = 206, Top = 42, Width = 106, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox m_comboTdoDevice = new ComboBox { Left = 90, Top = 72, Width = 110, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox m_comboTdoPin = new ComboBox { Left = 206, Top = 72, Width = 106, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly Button m_buttonSuggest = new Button { Left = 12, Top = 108, Width = 75, Text = "Suggest" };
        private readonly Button m_buttonOk = new Button { Left = 156, Top = 108, Width = 75, Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button m_buttonCancel = new Button { Left = 237, Top = 108, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };

        public string ChainName => m_textName.Text.Trim();

        public PinDescriptor TDI => m_comboTdiPin.SelectedItem as PinDescriptor;

        public PinDescriptor TDO => m_comboTdoPin.SelectedItem as PinDescriptor;

        public ChainSetupDialog(IQueryDeviceController queryDevice)
        {
            m_queryDevice = queryDevice;
            Text = "Chain Setup";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(324, 142);
            Controls.Add(new Label { Left = 12, Top = 15, AutoSize = true, Text = "Name:" });
            Controls.Add(new Label { Left = 12, Top = 45, AutoSize = true, Text = "TDI pin:" });
            Controls.Add(new Label { Left = 12, Top = 75, AutoSize = true, Text = "TDO pin:" });
            Controls.AddRange(new Control[] { m_textName, m_comboTdiDevice, m_comboTdiPin, m_comboTdoDevice, m_comboTdoPin, m_buttonSuggest, m_buttonOk, m_buttonCancel });
            AcceptButton = m_buttonOk;
            CancelButton = m_buttonCancel;

            // The chain runs through the design's connectors and JTAG devices, so every device is offered.
            var devices = m_queryDevice.GetDevicesInCircuit().OrderBy(d => d, DeviceDescriptorComparer.Instance).Cast<object>().ToArray();
            m_comboTdiDevice.Items.AddRange(devices);
            m_comboTdoDevice.Items.AddRange(devices);
            m_comboTdiDevice.SelectedIndexChanged += (s, e) => FillPins(m_comboTdiDevice, m_comboTdiPin);
            m_comboTdoDevice.SelectedIndexChanged += (s, e) => FillPins(m_comboTdoDevice, m_comboTdoPin);
            m_buttonSuggest.Click += (s, e) => Suggest();
        }

        public void HideSuggestButton()
        {
            m_buttonSuggest.Visible = false;
        }

        private void FillPins(ComboBox deviceCombo, ComboBox pinCombo)
        {
            pinCombo.Items.Clear();
            if (deviceCombo.SelectedItem is DeviceDescriptor device)
            {
                pinCombo.Items.AddRange(m_queryDevice.GetPinsOnDevice(device).Cast<object>().ToArray());
            }
        }

        /// <summary>
        /// Picks the first pins named TDI and TDO on the selected devices.
        /// </summary>
        private void Suggest()
        {
            SelectPinNamed(m_comboTdiPin, "TDI");
            SelectPinNamed(m_comboTdoPin, "TDO");
        }

        private static void SelectPinNamed(ComboBox pinCombo, string name)
        {
            var pin = pinCombo.Items.Cast<PinDescriptor>().FirstOrDefault(p => p.PinKey.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0);
            if (pin != null)
            {
                pinCombo.SelectedItem = pin;
            }
        }
    }
}
