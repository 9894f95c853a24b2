/*
 * A label that lets a LabelDoubleClickHandler see each window message first; messages it reports
 * as handled never reach base Label processing.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls {
    public class XJLabel : Label {

        protected override void WndProc(ref System.Windows.Forms.Message m) {
            if (this.m_clickHandler.HandleMessage(m)) {
                return;
            }
            base.WndProc(ref m);
        }

        private LabelDoubleClickHandler m_clickHandler = new LabelDoubleClickHandler();
    }
}
