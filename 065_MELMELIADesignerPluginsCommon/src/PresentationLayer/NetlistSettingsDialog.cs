namespace MELMELIA.DesignerPlugins.Common.PresentationLayer
{
    using System.IO;
    using System.Windows.Forms;
    using MELMELIA.DesignerPlugins.Common.BusinessLayer;
    using MELMELIA.IO;

    /// <summary>
    /// Chooses where the netlist of a design comes from: built from the design, or a netlist file the user
    /// provides (named relative to the design's folder).
    /// </summary>
    public class NetlistSettingsDialog : Form
    {
        private readonly string m_projectDirectory;
        private readonly NetlistSettings m_original;
        private readonly CheckBox m_provided = new CheckBox { Left = 12, Top = 12, Width = 336, Text = "Use a netlist file I provide" };
        private readonly TextBox m_path = new TextBox { Left = 12, Top = 40, Width = 255 };
        private readonly Button m_browse = new Button { Left = 273, Top = 38, Width = 75, Text = "Browse..." };

        public NetlistSettingsDialog(string projectDirectory, NetlistSettings settings)
        {
            m_projectDirectory = projectDirectory;
            m_original = settings;

            Text = "Netlist Settings";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 106);
            m_provided.Checked = settings?.ProvidedNetlistChecked == true;
            m_path.Text = settings?.ProvidedNetlistFullPath ?? string.Empty;
            m_provided.CheckedChanged += (s, e) => m_path.Enabled = m_browse.Enabled = m_provided.Checked;
            m_path.Enabled = m_browse.Enabled = m_provided.Checked;
            m_browse.Click += (s, e) => Browse();
            var ok = new Button { Left = 192, Top = 72, Width = 75, Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Left = 273, Top = 72, Width = 75, Text = "Cancel", DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { m_provided, m_path, m_browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The choice differs from the settings the dialog was opened with.</summary>
        public bool HasNetlistChanged
        {
            get
            {
                bool wasProvided = m_original?.ProvidedNetlistChecked == true;
                return m_provided.Checked != wasProvided
                    || m_provided.Checked && !PathUtils.PathsEqual(m_path.Text, m_original?.ProvidedNetlistFullPath ?? string.Empty);
            }
        }

        public NetlistSettings GetNetlistSettings()
        {
            return new NetlistSettings(m_provided.Checked, m_provided.Checked ? m_path.Text : null, m_projectDirectory);
        }

        private void Browse()
        {
            using (var dialog = new OpenFileDialog { Title = "Netlist File", InitialDirectory = m_projectDirectory, FileName = Path.GetFileName(m_path.Text) })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_path.Text = dialog.FileName;
                }
            }
        }
    }
}
