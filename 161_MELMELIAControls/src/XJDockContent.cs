/*
 * A dock content base with an overridable, empty hook for loading dock settings. It sends
 * unhandled help requests to HandleHelp before base handling.
 */
using System.Windows.Forms;
using MELMELIA.Controls.Settings;
using MELMELIA.Docking;

namespace MELMELIA.Controls {
    public class XJDockContent : DockContent {

        public virtual void LoadDockSettings(DockContentSettings dockSettings) { }

        protected override void OnHelpRequested(HelpEventArgs e) {

            if (!e.Handled && this.HandleHelp()) {
                e.Handled = true;
            }

            base.OnHelpRequested(e);
        }
    }
}
