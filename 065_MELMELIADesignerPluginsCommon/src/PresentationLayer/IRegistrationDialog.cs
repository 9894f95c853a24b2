/*
 * A dialog filled from an IRegistration and an action string, then shown over an owner window,
 * returning a DialogResult.
 */
using System.Windows.Forms;

using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.Common.PresentationLayer {
    public interface IRegistrationDialog {
        void Populate(IRegistration registration, string action);
        DialogResult ShowDialog(IWin32Window owner);
    }
}
