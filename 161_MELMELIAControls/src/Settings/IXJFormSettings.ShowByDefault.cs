/*
 * Restores and saves a form's settings; restoring also shows the form unless asked not to.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls.Settings
{
    public interface IXJFormSettings
    {
        void RestoreSettings(Form ctrl, bool show = true);
        void SaveSettings(Form ctrl);
    }
}
