namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System.Linq;
    using System.Windows.Forms;
    using MELMELIA.AppsCommon.QueryProject;
    using MELMELIA.Common;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

    /// <summary>
    /// Lists the devices of the design with no categorisation and assigns the selected ones a
    /// passive device description file.
    /// </summary>
    public class UncategorisedDevicesDialog : Form
    {
        private readonly IQueryDeviceController m_queryDevice;
        private readonly ICategorisationController m_categorisation;
        private readonly ListBox m_listDevices = new ListBox { Left = 12, Top = 12, Width = 300, Height = 260, SelectionMode = SelectionMode.MultiExtended };
        private readonly Button m_buttonAssign = new Button { Left = 12, Top = 282, Width = 140, Text = "Assign PDD File..." };
        private readonly Button m_buttonClose = new Button { Left = 237, Top = 282, Width = 75, Text = "Close", DialogResult = DialogResult.OK };

        /// <summary>
        /// True once at least one device was assigned a file.
        /// </summary>
        public bool DeviceAdded { get; private set; }

        public UncategorisedDevicesDialog(IQueryDeviceController queryDevice, ICategorisationController categorisation)
        {
            m_queryDevice = queryDevice;
            m_categorisation = categorisation;
            Text = "Uncategorised Devices";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(324, 316);
            Controls.AddRange(new Control[] { m_listDevices, m_buttonAssign, m_buttonClose });
            CancelButton = m_buttonClose;
            m_buttonAssign.Click += (s, e) => AssignSelected();
            FillList();
        }

        private void FillList()
        {
            m_listDevices.Items.Clear();
            m_listDevices.Items.AddRange(m_queryDevice.GetDevicesInCircuit()
                .Where(d => m_queryDevice.IsDeviceUncategorised(d, false))
                .OrderBy(d => d, DeviceDescriptorComparer.Instance)
                .Select(d => d.Reference)
                .Cast<object>()
                .ToArray());
        }

        private void AssignSelected()
        {
            var references = m_listDevices.SelectedItems.Cast<string>().ToList();
            if (references.Count == 0)
            {
                return;
            }

            using (var dialog = new OpenFileDialog { Title = "Select Passive Device File", Filter = "PDD files (*.pdd)|*.pdd|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                m_categorisation.AddPassiveDevices(references, dialog.FileName);
                DeviceAdded = true;
            }

            FillList();
        }
    }
}
