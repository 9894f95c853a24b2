using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.CrashReporter.Presenter;

namespace MELMELIA.CrashReporter.View
{
    /// <summary>The files of the report, each with a check box to leave it out.</summary>
    class DetailsView : Form
    {
        private readonly ListView m_list;

        public event EventHandler<FileCheckedChangedEventArgs> FileCheckedChanged;

        public DetailsView(DetailsPresenter presenter)
        {
            Text = "Report Details";
            ClientSize = new Size(480, 260);
            StartPosition = FormStartPosition.CenterParent;

            m_list = new ListView { Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, CheckBoxes = true, FullRowSelect = true };
            m_list.Columns.Add("File", 340);
            m_list.Columns.Add("Size", 100);
            foreach (IGridEntity item in presenter.Items)
            {
                m_list.Items.Add(new ListViewItem(new[] { item.Name, item.Size }) { Checked = item.Selected, Tag = item });
            }
            m_list.ItemChecked += (_, e) => FileCheckedChanged?.Invoke(this, new FileCheckedChangedEventArgs((IGridEntity)e.Item.Tag, e.Item.Checked));
            FileCheckedChanged += presenter.OnFileCheckedChanged;

            var close = new Button { Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(m_list);
            Controls.Add(close);
            AcceptButton = close;
        }
    }
}
