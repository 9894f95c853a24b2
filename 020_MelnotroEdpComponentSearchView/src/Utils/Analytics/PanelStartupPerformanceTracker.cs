/*
 * Measures panel startup a single time. TrackPanelLoadingStarted opens a benchmark under the
 * CS.Start name, and the first TrackPanelIsReadyToUse disposes it and clears it. Every later ready
 * call returns at once because metricIsTracked stays true.
 */
using System;
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Analytics;

namespace Melnotro.Edp.ComponentSearch.View.Utils.Analytics
{
    public static class PanelStartupPerformanceTracker
    {
        private const string PanelStartMetricName = "CS.Start";
        private static readonly IAnalyticsMonitor Monitor = ServiceFactory.Instance.GetAnalyticsMonitor();
        private static readonly object Lock = new object();
        private static IDisposable benchmark;
        private static bool metricIsTracked;

        public static void TrackPanelLoadingStarted()
        {
            benchmark = Monitor.CreatePerformanceBenchmark(PanelStartMetricName);
        }

        public static void TrackPanelIsReadyToUse()
        {
            // This fast path checks without the lock; the same check is repeated inside the lock
            // so that only one thread disposes the benchmark.
            if (metricIsTracked)
            {
                return;
            }

            lock (Lock)
            {
                if (metricIsTracked)
                {
                    return;
                }

                metricIsTracked = true;
                benchmark?.Dispose();
                benchmark = null;
            }
        }
    }
}
