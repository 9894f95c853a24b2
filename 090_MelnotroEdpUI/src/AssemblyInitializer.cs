/*
 * Registers this assembly's settings factory with the shared settings service when the class is
 * first used.
 */
using Melnotro.Controls.Wpf.Settings;
using Melnotro.Edp.UI.Settings;

namespace Melnotro.Edp.UI
{
    public class AssemblyInitializer
    {
        static AssemblyInitializer()
        {
            SettingsService.RegisterFactory(new SettingsFactory());
        }
    }
}
