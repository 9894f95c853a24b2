namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using MELMELIA.AppsCommon.QueryProject;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

    /// <summary>
    /// Asks for a device of the design and the BSDL file that makes it a JTAG device.
    /// </summary>
    public class AddJtagDeviceDialog : Form
    {
        private readonly ComboBox m_comboDevice = new ComboBox { Left = 12, Top = 28, Width = 300 };
        private readonly TextBox m_textBsdl = new TextBox { Left = 12, Top = 76, Width = 220 };
        private readonly Button m_buttonBrowse = new Button { Left = 238, Top = 74, Width = 74, Text = "Browse..." };
        private readonly Button m_buttonOk = new Button { Left = 156, Top = 112, Width = 75, Text = "OK" };
        private readonly Button m_buttonCancel = new Button { Left = 237, Top = 112, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };

        public string DeviceReference => m_comboDevice.Text.Trim();

        public string BsdlFilePath => m_textBsdl.Text.Trim();

        public AddJtagDeviceDialog(IQueryDeviceController queryDevice, ICategorisationController categorisation)
        {
            Text = "Add JTAG Device";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(324, 146);
            Controls.Add(new Label { Left = 12, Top = 10, AutoSize = true, Text = "Device:" });
            Controls.Add(new Label { Left = 12, Top = 58, AutoSize = true, Text = "BSDL file:" });
            Controls.AddRange(new Control[] { m_comboDevice, m_textBsdl, m_buttonBrowse, m_buttonOk, m_buttonCancel });
            AcceptButton = m_buttonOk;
            CancelButton = m_buttonCancel;

            // Devices already categorised as JTAG are not offered again.
            m_comboDevice.Items.AddRange(queryDevice.GetDevicesInCircuit()
                .Select(d => d.Reference)
                .Where(r => !categorisation.JtagDevices.ContainsKey(r))
                .OrderBy(r => r)
                .Cast<object>()
                .ToArray());

            m_buttonBrowse.Click += (s, e) =>
            {
                using (var dialog = new OpenFileDialog { Title = "Select BSDL File", Filter = "BSDL files (*.bsd;*.bsdl)|*.bsd;*.bsdl|All files (*.*)|*.*" })
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        m_textBsdl.Text = dialog.FileName;
                    }
                }
            };
            m_buttonOk.Click += (s, e) =>
            {
                if (DeviceReference.Length == 0)
                {
                    MessageBox.Show(this, "Select a device.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (!File.Exists(BsdlFilePath))
                {
                    MessageBox.Show(this, "The BSDL file does not exist.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                DialogResult = DialogResult.OK;
            };
        }
    }
}
