/*
 * Settings implementation that does nothing, so an XJForm given it neither restores nor saves
 * layout or properties.
 */
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.Settings
{
    [Lifetime(Lifetime.Instance, LifetimeScope.Form)]
    public class NullXJFormSettings : IXJFormSettings
    {
        public void RestoreSettings(Form ctrl, bool show)
        {
        }

        public void SaveSettings(Form ctrl)
        {
        }
    }
}
