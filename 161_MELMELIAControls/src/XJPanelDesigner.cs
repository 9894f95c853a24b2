/*
 * Designer for XJPanel that exposes its ContentPanel child for design-time editing, so controls
 * can be dropped into it.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace MELMELIA.Controls {
    class XJPanelDesigner : ControlDesigner {
        public override void Initialize(System.ComponentModel.IComponent comp) {
            base.Initialize(comp);

            XJPanel panel = (XJPanel)comp;
            this.EnableDesignMode(panel.ContentPanel, "ContentPanel");
        }
    }
}
