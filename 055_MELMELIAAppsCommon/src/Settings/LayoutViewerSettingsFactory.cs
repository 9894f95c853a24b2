/*
 * Single-instance provider that returns the LayoutViewerSettings of the injected
 * IAppsCommonSettings.
 */
using MELMELIA.DI;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;

namespace MELMELIA.AppsCommon.Settings
{
    [Lifetime(Lifetime.SingleInstance)]
    public class LayoutViewerSettingsFactory
    {
        public LayoutViewerSettingsFactory(IAppsCommonSettings settings)
        {
            m_settings = settings;
        }

        public LayoutViewerSettings Get()
        {
            // Reads the property on each call, so a LayoutViewerSettings object replaced through
            // the setter is what later callers receive.
            return m_settings.LayoutViewerSettings;
        }

        private readonly IAppsCommonSettings m_settings;
    }
}
