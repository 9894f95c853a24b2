/*
 * Times a using block and reports the result through AnalyticsMonitor when disposed. Timing starts
 * in the constructor unless autoStart is false. Start and Stop pause and resume the same
 * Stopwatch, so elapsed time accumulates across intervals.
 */
using System;
using System.Diagnostics;
using Melnotro.Edp.Search.Common.Interfaces.Gui;

namespace Melnotro.Edp.Search.Common.X2.Analytics
{
    internal class Benchmark : IDisposable
    {
        private readonly Stopwatch stopwatch;
        private readonly AnalyticsMonitor analyticsMonitor;
        private readonly IUiDispatcher dispatcher;
        private readonly string feature;
        private readonly string scope;
        /// <summary>
        /// Set by CancelAction, which makes Dispose stop the clock without reporting anything.
        /// </summary>
        private bool actionCanceled;
        
        public Benchmark(AnalyticsMonitor analyticsMonitor, IUiDispatcher dispatcher , string feature, bool autoStart = true, string scope = null)
        {
            this.analyticsMonitor = analyticsMonitor;
            this.dispatcher = dispatcher;
            this.feature = feature;
            this.scope = scope;
            this.stopwatch = new Stopwatch();
            if (autoStart)
            {
                stopwatch.Start();
            }
        }

        public void Start()
        {
            stopwatch.Start();
        }

        public void Stop()
        {
            stopwatch.Stop();
        }
        
        public void CancelAction()
        {
            this.actionCanceled = true;
        }
        
        public void Dispose()
        {
            stopwatch.Stop();
            if (actionCanceled)
            {
                return;
            }

            // Convert.ToInt32 throws OverflowException if more than int.MaxValue milliseconds
            // (about 24.8 days) have elapsed.
            int elapsed = Convert.ToInt32(stopwatch.ElapsedMilliseconds);
            var actualScope = scope ?? analyticsMonitor.Scope;

            // With a dispatcher, the report goes through its Invoke. Without one, it runs on
            // whichever thread disposes the benchmark.
            if (dispatcher != null)
            {
                dispatcher.Invoke(() => analyticsMonitor.TrackValue(feature, elapsed, actualScope));
            }
            else
            {
                analyticsMonitor.TrackValue(feature, elapsed, actualScope);
            }
        }
    }
}
