using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MELMELIA.Controls;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    /// <summary>
    /// Asks for the image file of a new image layer and the layer's name; OK is offered once the
    /// file exists and the name is given and not already a layer's name.
    /// </summary>
    internal class AddImageLayerDialog : XJDialog
    {
        private readonly List<string> m_layerNames;
        private readonly TextBox m_fileName = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox m_layerName = new TextBox { Dock = DockStyle.Fill };
        private readonly Button m_buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };

        public AddImageLayerDialog(IFormLayoutSettings formSettings, List<string> layerNames) : base(formSettings)
        {
            m_layerNames = layerNames;
            Text = "Add Image Layer";
            ClientSize = new System.Drawing.Size(420, 110);

            var browse = new Button { Text = "Browse..." };
            browse.Click += Browse_Click;
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 3 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.Controls.Add(new Label { Text = "Image file:", AutoSize = true }, 0, 0);
            table.Controls.Add(m_fileName, 1, 0);
            table.Controls.Add(browse, 2, 0);
            table.Controls.Add(new Label { Text = "Layer name:", AutoSize = true }, 0, 1);
            table.Controls.Add(m_layerName, 1, 1);
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, m_buttonOk });
            table.Controls.Add(buttons, 0, 2);
            table.SetColumnSpan(buttons, 3);
            Controls.Add(table);
            AcceptButton = m_buttonOk;
            CancelButton = cancel;

            m_fileName.TextChanged += (s, e) => UpdateOk();
            m_layerName.TextChanged += (s, e) => UpdateOk();
        }

        public string FileName => m_fileName.Text;

        public string LayerName => m_layerName.Text.Trim();

        private void UpdateOk()
        {
            m_buttonOk.Enabled = File.Exists(FileName) && LayerName.Length > 0 &&
                                 !m_layerNames.Exists(n => string.Equals(n, LayerName, StringComparison.OrdinalIgnoreCase));
        }

        private void Browse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Image files|*.bmp;*.png;*.jpg;*.jpeg;*.gif;*.tif;*.tiff|All files|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    m_fileName.Text = dialog.FileName;
                    if (m_layerName.Text.Length == 0)
                    {
                        m_layerName.Text = Path.GetFileNameWithoutExtension(dialog.FileName);
                    }
                }
            }
        }
    }
}
