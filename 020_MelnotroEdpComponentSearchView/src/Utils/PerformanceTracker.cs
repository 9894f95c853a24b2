/*
 * Reports timing values for one feature scope and name to the client's analytics monitor. The
 * monitor is looked up from the global client on the first Track call and then cached. If the
 * client or its API is unavailable, the lookup gives null, nothing is tracked, and the next call
 * tries the lookup again. Dispose drops the cached monitor, so a later Track looks it up afresh.
 */
using System;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    public class PerformanceTracker : IPerformanceTracker, IDisposable
    {
        private readonly string featureScope;
        private readonly string featureName;

        private RT_AnalyticsMonitorInterface.IAnalyticsMonitor analyticsMonitor;
        /// <summary>
        /// The result is cached only when it is non-null, because ?? assigns the field only when
        /// the field itself is null.
        /// </summary>
        private RT_AnalyticsMonitorInterface.IAnalyticsMonitor AnalyticsMonitor =>
            analyticsMonitor 
                ?? (analyticsMonitor = DXP.GlobalVars.Client?.GetClientAPI()?.GetAnalyticsMonitor());
        
        public PerformanceTracker(string featureScope, string featureName)
        {
            this.featureScope = featureScope;
            this.featureName = featureName;
        }

        public void Track(TimeSpan span)
        {
            // TotalMilliseconds is a double, and the cast truncates toward zero, so 12.9 ms is
            // reported as 12.
            AnalyticsMonitor?.TrackFeatureValue(featureScope, featureName, (int) span.TotalMilliseconds);
        }
        public void Track(int milliseconds)
        {
            AnalyticsMonitor?.TrackFeatureValue(featureScope, featureName, milliseconds);
        }

        public void Dispose()
        {
            analyticsMonitor = null;
        }
    }
}
