using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Window-message filter for labels: a double-click is turned into nothing, so that a link is
    /// not followed twice and the label text is not copied to the clipboard.
    /// </summary>
    public class LabelDoubleClickHandler
    {
        private const int WM_LBUTTONDBLCLK = 0x0203;

        /// <summary>True when the message is consumed and must not reach the label.</summary>
        public bool HandleMessage(Message m)
        {
            return m.Msg == WM_LBUTTONDBLCLK;
        }
    }
}
