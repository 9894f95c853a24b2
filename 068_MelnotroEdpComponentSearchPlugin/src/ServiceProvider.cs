using Melnotro.Edp.Search.Common.Interfaces.Analytics;
using Melnotro.Edp.Search.Common.X2.Analytics;

namespace Melnotro.Edp.ComponentSearch.Plugin
{
    /// <summary>
    /// The services the panel code reaches through ServiceFactory: one analytics monitor for the
    /// Components panel.
    /// </summary>
    internal sealed class ServiceProvider : Interfaces.IServiceProvider
    {
        private const string AnalyticsScope = "ComponentSearch";

        private IAnalyticsMonitor analyticsMonitor;

        public IAnalyticsMonitor GetAnalyticsMonitor()
        {
            return analyticsMonitor ?? (analyticsMonitor = new AnalyticsMonitor { Scope = AnalyticsScope });
        }
    }
}
