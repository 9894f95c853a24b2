/*
 * Forwards feature-usage and timing events to the host client's analytics monitor, tagging each
 * one with this instance's Scope. The underlying monitor is fetched once per process in the static
 * constructor and shared by every instance. Scope can differ per instance. Set it before tracking,
 * since each call passes its current value.
 */
using System;

namespace Melnotro.BOM.Repository
{
    internal sealed class AnalyticsMonitor : IAnalyticsMonitor
    {
        /// <summary>
        /// Shared by all instances; each method reads Scope from its own instance at call time.
        /// </summary>
        private static readonly RT_AnalyticsMonitorInterface.IAnalyticsMonitor Monitor;

        static AnalyticsMonitor()
        {
            Monitor = DXP.GlobalVars.Client.GetClientAPI().GetAnalyticsMonitor();
        }

        public string Scope
        {
            get; set;
        }
        
        public void TrackFeature(string feature) => Monitor.TrackFeature(Scope, feature);
        public void TrackFeatureStart(string feature) => Monitor.TrackFeatureStart(Scope, feature);
        public void TrackFeatureStop(string feature) => Monitor.TrackFeatureStop(Scope, feature);
        public void TrackFeatureCancel(string feature) => Monitor.TrackFeatureCancel(Scope, feature);
        public void TrackValue(string name, int value) => Monitor.TrackFeatureValue(Scope, name, value);
        public void TrackValueBoolean(string name, bool value) => Monitor.TrackFeatureBoolean(Scope, name, value);

        public IDisposable TrackTiming(string feature)
        {
            // When analytics is disabled, no start or stop call reaches the monitor at all.
            if (!Monitor.GetEnabled())
                return TryFinally.Nothing();

            // The start action calls TrackFeatureStart and the stop action calls TrackFeatureStop,
            // both with the Scope and feature captured here.
            return new TryFinally(() => Monitor.TrackFeatureStart(Scope, feature), () => Monitor.TrackFeatureStop(Scope, feature));
        }
    }
}
