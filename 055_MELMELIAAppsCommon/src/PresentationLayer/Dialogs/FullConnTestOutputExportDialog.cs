using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs
{
    /// <summary>
    /// Exports the full connection test output grid to a tab-separated text file; asked to show,
    /// it first lets the user choose between the nets and tests shown and all of them.
    /// </summary>
    public class FullConnTestOutputExportDialog : Form
    {
        private readonly DataGridView m_grid;
        private readonly string m_folder;
        private readonly RadioButton m_shown = new RadioButton { Text = "Only the nets and tests shown", Checked = true, AutoSize = true };
        private readonly RadioButton m_all = new RadioButton { Text = "All nets and tests", AutoSize = true };

        public FullConnTestOutputExportDialog(DataGridView grid, string folder)
        {
            m_grid = grid;
            m_folder = folder;
            Text = "Export Connection Test full output";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var export = new Button { Text = "Export...", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            export.Click += (_, _) => Export();
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { export, cancel });
            var panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            panel.Controls.AddRange(new Control[] { m_shown, m_all, buttons });
            Controls.Add(panel);
            AcceptButton = export;
            CancelButton = cancel;
        }

        /// <summary>Asks for a file and writes the grid to it, one line per row, in the order shown.</summary>
        public void Export()
        {
            using (var save = new SaveFileDialog { InitialDirectory = m_folder, FileName = "ConnectionTestOutput.txt", Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*" })
            {
                if (save.ShowDialog(m_grid.FindForm()) != DialogResult.OK)
                    return;
                bool all = m_all.Checked;
                List<DataGridViewColumn> columns = m_grid.Columns.Cast<DataGridViewColumn>().Where(c => all || c.Visible)
                    .OrderBy(c => all ? c.Index : c.DisplayIndex).ToList();
                IEnumerable<string> lines = m_grid.Rows.Cast<DataGridViewRow>().Where(r => all || r.Visible)
                    .Select(r => string.Join("\t", columns.Select(c => r.Cells[c.Index].FormattedValue)));
                try
                {
                    File.WriteAllLines(save.FileName, lines);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    MessageBox.Show(e.Message, "Unable to export");
                }
            }
        }
    }
}
