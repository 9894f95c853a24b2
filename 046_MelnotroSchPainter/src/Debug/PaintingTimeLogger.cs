/*
 * Collects durations in ticks from any thread and, every ten seconds, logs their count, minimum,
 * median and maximum before starting a fresh batch; one lock guards the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NLog;

namespace Melnotro.Sch.Painter.Debug
{
    public class PaintingTimeLogger : IDisposable
    {
        private readonly Timer timer;
        private readonly List<long> measurements = new List<long>();
        private readonly object measurementsSyncObject = new object();

        public PaintingTimeLogger()
        {
            // First callback fires after ten seconds, then every ten seconds, on a thread-pool
            // thread.
            timer = new Timer(LogIfPossible, null, 10000, 10000);
        }

        public void RegisterMeasurement(long measurement)
        {
            lock (measurementsSyncObject)
                measurements.Add(measurement);
        }

        private void LogIfPossible(object state)
        {
            lock (measurementsSyncObject)
            {
                // Empty batches produce no log line.
                if (measurements.Count == 0)
                    return;
                // Sorting puts the minimum first and the maximum last, and lets GetMedian pick the
                // middle entries.
                measurements.Sort();
                Logger.Info("PaintingTimeLogger: MEASUREMENTS = {0}, MIN = {1:g}, MEDIAN = {2:g}, MAX = {3:g}",
                    measurements.Count, 
                    new TimeSpan(measurements[0]), 
                    new TimeSpan(GetMedian()), 
                    new TimeSpan(measurements[measurements.Count - 1]));
                measurements.Clear();
            }
        }

        /// <summary>
        /// Needs a sorted, non-empty list and the caller's lock; for [2, 4, 6, 8] it returns (4 +
        /// 6) / 2 = 5.
        /// </summary>
        private long GetMedian()
        {
            if (measurements.Count%2 == 0)
                return (measurements[measurements.Count/2 - 1] + measurements[measurements.Count/2])/2;
            return measurements[measurements.Count/2];
        }

        public void Dispose()
        {
            timer.Dispose();
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}
