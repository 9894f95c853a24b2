using Autofac;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Settings
{
    /// <summary>
    /// A settings object for XJForm that also has access to Casir's global application settings
    /// </summary>
    [Lifetime(Lifetime.InstancePerLifetimeScope, LifetimeScope.DependencyInjection)]
    public class DeveloperFormSettings : XJFormSettings
    {
        /// <inheritdoc />
        public DeveloperFormSettings()
        {
            // The settings read is skipped in the designer, so the form can be built there without
            // touching the application's stored settings.
            if (!Melmelia.InDesignMode)
            {
                // Force settings to be loaded here (so they get created if needed), even if Core doesn't use this particular one
                var _ = CommonApplicationSettings.FormProperties;
            }
        }
    }
}
