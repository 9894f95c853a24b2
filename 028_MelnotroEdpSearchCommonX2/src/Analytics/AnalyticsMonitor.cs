/*
 * Adapts the host client's analytics monitor to IAnalyticsMonitor and tags each call with a scope.
 * The host monitor is fetched once per instance by the field initializer, so GlobalVars.Client
 * must be ready before construction. Plain tracking calls pass Scope straight through. TrackTiming
 * pairs TrackFeatureStart and TrackFeatureStop in a TryFinally, and TrackPerformance returns a
 * Benchmark that reports elapsed milliseconds through TrackValue. Both first check the host
 * monitor's enabled flag and return TryFinally.Nothing() when it is off.
 */
using Melnotro.Dxp.Classes;
using Melnotro.Dxp.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Analytics;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.Interfaces.Utils;
using DXP;

namespace Melnotro.Edp.Search.Common.X2.Analytics
{
    public sealed class AnalyticsMonitor : IAnalyticsMonitor
    {
        private readonly RT_AnalyticsMonitorInterface.IAnalyticsMonitor monitor = GlobalVars.Client.GetClientAPI().GetAnalyticsMonitor();

        public string Scope { get; set; }

        public bool DebugMode { get; set; }

        public void TrackFeature(string feature)
        {
            monitor.TrackFeature(Scope, feature);
        }

        public void TrackFeatureStart(string feature)
        {
            monitor.TrackFeatureStart(Scope, feature);
        }

        public void TrackFeatureStop(string feature)
        {
            monitor.TrackFeatureStop(Scope, feature);
        }

        public void TrackFeatureCancel(string feature)
        {
            monitor.TrackFeatureCancel(Scope, feature);
        }

        public void TrackValue(string name, int value)
        {
            TrackValue(name, value, Scope);
        }

        /// <summary>
        /// The explicit scope overload lets Benchmark report under a performance scope instead of
        /// this instance's Scope.
        /// </summary>
        public void TrackValue(string name, int value, string scope)
        {
            monitor.TrackFeatureValue(scope, name, value);
        }

        public void TrackValueBoolean(string name, bool value)
        {
            monitor.TrackFeatureBoolean(Scope, name, value);
        }
      
        public System.IDisposable TrackTiming(string feature)
        {
            if (!monitor.GetEnabled()) return TryFinally.Nothing();

            return new TryFinally(() => TrackFeatureStart(feature), () => TrackFeatureStop(feature));
        }

        public System.IDisposable TrackPerformance(string feature, IUiDispatcher dispatcher = null)
        {
            if (!monitor.GetEnabled()) return TryFinally.Nothing();

            return CreatePerformanceBenchmark(feature, dispatcher);
        }

        /// <summary>
        /// Unlike TrackPerformance, this does not check the enabled flag. The Benchmark takes its
        /// scope from PerformanceAnalytics.GetPerformanceScope() and falls back to Scope when that
        /// is null.
        /// </summary>
        public System.IDisposable CreatePerformanceBenchmark(string feature, IUiDispatcher dispatcher = null)
        {
            return new Benchmark(this, dispatcher, feature, scope: PerformanceAnalytics.GetPerformanceScope());
        }
    }
}
