using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    /// <summary>
    /// Asks which of several boards to show; OK takes the selected board.
    /// </summary>
    internal class SelectBoardDialog : Form
    {
        private readonly ListBox m_boards = new ListBox { Dock = DockStyle.Fill };

        public SelectBoardDialog(IEnumerable<string> boards, bool userSelectedElements)
        {
            Text = "Select Board";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(300, 240);

            var prompt = new Label
            {
                Dock = DockStyle.Top,
                AutoSize = false,
                Height = 32,
                Text = userSelectedElements
                    ? "The selected items are on more than one board. Choose the board to show:"
                    : "Choose the board to show:",
            };
            m_boards.Items.AddRange(boards.Cast<object>().ToArray());
            m_boards.SelectedIndex = 0;
            m_boards.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(m_boards);
            Controls.Add(prompt);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string SelectedBoard => (string)m_boards.SelectedItem;
    }
}
