using System.Windows.Forms;

namespace MELMELIA.Controls.MsgBox
{
    /// <summary>
    /// Implementation of IMessageBoxCheckStateProvider whose check state starts unchecked.
    /// </summary>
    public class SingleUseStateProvider : IMessageBoxCheckStateProvider
    {
        /// <summary>
        /// Explicit false matches the default, so each new instance starts unticked with no button
        /// chosen.
        /// </summary>
        public SingleUseStateProvider()
        {
            Checked = false;
        }

        public bool Checked { get; set; }

        public DialogResult? SelectedButton { get; set; }
    }
}
