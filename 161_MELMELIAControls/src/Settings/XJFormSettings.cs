/*
 * Bridges XJForm to CommonApplicationSettings. Restoring applies stored control properties, then
 * the saved window layout only when show is true. Saving records the form's layout alone and no
 * other properties.
 */
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.Settings
{
    [Lifetime(Lifetime.Instance, LifetimeScope.Form)]
    public class XJFormSettings : IXJFormSettings
    {
        public void RestoreSettings(Form form, bool show = true)
        {
            if (!Melmelia.InDesignMode)
            {
                CommonApplicationSettings.SetProperties(form);

                if (show)
                {
                    CommonApplicationSettings.LoadLayoutSettings(form);
                }
            }
        }

        public void SaveSettings(Form form)
        {
            CommonApplicationSettings.SaveLayoutSettings(form);
        }
    }
}
