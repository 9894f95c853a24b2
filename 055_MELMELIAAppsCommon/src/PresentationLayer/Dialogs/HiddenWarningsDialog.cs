using System;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs
{
    /// <summary>
    /// Lists the warnings the user has hidden in the project; the ones checked are shown again in the
    /// warnings pane when the user presses Unhide.
    /// </summary>
    public class HiddenWarningsDialog : Form
    {
        private readonly IWarningsController m_controller;
        private readonly ListView m_list = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
        private readonly Button m_unhide = new Button { Text = "&Unhide", Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Enabled = false };
        private readonly Button m_close = new Button { Text = "Close", Anchor = AnchorStyles.Right | AnchorStyles.Bottom, DialogResult = DialogResult.Cancel };

        public HiddenWarningsDialog(IWarningsController controller)
        {
            m_controller = controller;

            Text = "Hidden Warnings";
            ClientSize = new System.Drawing.Size(480, 300);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            CancelButton = m_close;

            m_list.Columns.Add("Warning", 460);
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            m_close.SetBounds(395, 6, 75, 23);
            m_unhide.SetBounds(314, 6, 75, 23);
            buttons.Controls.Add(m_unhide);
            buttons.Controls.Add(m_close);
            Controls.Add(m_list);
            Controls.Add(buttons);

            FillList();
            m_list.ItemChecked += (s, e) => m_unhide.Enabled = m_list.CheckedItems.Count != 0;
            m_unhide.Click += Unhide_Click;
        }

        private void FillList()
        {
            m_list.Items.Clear();
            foreach (Warning warning in m_controller.HiddenWarnings)
                m_list.Items.Add(new ListViewItem(warning.ToString()) { Tag = warning });
            m_unhide.Enabled = false;
        }

        private void Unhide_Click(object sender, EventArgs e)
        {
            var warnings = m_list.CheckedItems.Cast<ListViewItem>().Select(i => (Warning)i.Tag).ToList();
            m_controller.UnHideWarnings(warnings);
            m_controller.OnWarningsUnhidden(warnings);
            FillList();
        }
    }
}
