/*
 * Creates settings managers that read all of a component's stored values once, when they are
 * constructed.
 */
using Melnotro.Controls.Wpf.Settings;

namespace Melnotro.Edp.UI.Settings
{
    public class SettingsFactory : ISettingsFactory
    {
        public ISettingsManager GetSettingsManager(string componentName, string serverName)
        {
            return new SettingsManager(componentName, serverName, true);
        }
    }
}
