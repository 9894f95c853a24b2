using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.Controls.FileEditors
{
    /// <summary>
    /// Lists the modified files and asks whether to save them: Yes saves, No discards, Cancel
    /// (offered only when allowed) goes back.
    /// </summary>
    public class ModifiedFilesDialog : Form
    {
        private readonly Label m_description;
        private readonly ListBox m_files;

        public ModifiedFilesDialog(bool allowCancel)
        {
            Text = "Save Changes";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 260);

            m_description = new Label { Location = new Point(12, 12), Size = new Size(376, 20) };
            m_files = new ListBox { Location = new Point(12, 36), Size = new Size(376, 150), IntegralHeight = false };
            var question = new Label { Location = new Point(12, 194), Size = new Size(376, 20), Text = "Do you want to save the changes?" };
            var yes = new Button { Text = "&Yes", DialogResult = DialogResult.Yes, Location = new Point(151, 225), Size = new Size(75, 23) };
            var no = new Button { Text = "&No", DialogResult = DialogResult.No, Location = new Point(232, 225), Size = new Size(75, 23) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(313, 225), Size = new Size(75, 23), Visible = allowCancel };
            Controls.AddRange(new Control[] { m_description, m_files, question, yes, no, cancel });

            AcceptButton = yes;
            CancelButton = allowCancel ? cancel : no;
            ControlBox = allowCancel;
        }

        public string Description
        {
            get => m_description.Text;
            set => m_description.Text = value;
        }

        public void SetFileList(IEnumerable<string> files)
        {
            m_files.Items.Clear();
            foreach (var file in files)
            {
                m_files.Items.Add(file);
            }
        }
    }
}
