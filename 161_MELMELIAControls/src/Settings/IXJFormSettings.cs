/*
 * Settings hooks that XJForm calls when it is created and when it is closing.
 */
using System.Windows.Forms;

namespace MELMELIA.Controls.Settings
{
    public interface IXJFormSettings
    {
        void RestoreSettings(Form ctrl, bool show);
        void SaveSettings(Form ctrl);
    }
}
