namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System.Linq;
    using System.Windows.Forms;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;

    /// <summary>
    /// Lists the passive device categorisations of the design and removes the selected ones.
    /// </summary>
    public class CategorisedDevicesDialog : Form
    {
        private readonly ICategorisationController m_categorisation;
        private readonly ListView m_listDevices = new ListView { Left = 12, Top = 12, Width = 400, Height = 260, View = View.Details, FullRowSelect = true };
        private readonly Button m_buttonRemove = new Button { Left = 12, Top = 282, Width = 75, Text = "Remove" };
        private readonly Button m_buttonClose = new Button { Left = 337, Top = 282, Width = 75, Text = "Close", DialogResult = DialogResult.OK };

        /// <summary>
        /// True once at least one categorisation was removed.
        /// </summary>
        public bool DeviceRemoved { get; private set; }

        public CategorisedDevicesDialog(ICategorisationController categorisation)
        {
            m_categorisation = categorisation;
            Text = "Categorised Devices";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(424, 316);
            m_listDevices.Columns.Add("Device", 120);
            m_listDevices.Columns.Add("File", 260);
            Controls.AddRange(new Control[] { m_listDevices, m_buttonRemove, m_buttonClose });
            CancelButton = m_buttonClose;
            m_buttonRemove.Click += (s, e) => RemoveSelected();
            FillList();
        }

        private void FillList()
        {
            m_listDevices.Items.Clear();
            foreach (var pair in m_categorisation.PassiveDevices.OrderBy(p => p.Key))
            {
                m_listDevices.Items.Add(new ListViewItem(new[] { pair.Key, pair.Value }));
            }
        }

        private void RemoveSelected()
        {
            var references = m_listDevices.SelectedItems.Cast<ListViewItem>().Select(i => i.Text).ToList();
            if (references.Count == 0)
            {
                return;
            }

            m_categorisation.RemovePassiveDevices(references);
            DeviceRemoved = true;
            FillList();
        }
    }
}
