/*
 * Thin static front for the client's analytics monitor that tags every call with the
 * "MultiBoardAssembly" scope. The monitor is fetched from the client API once, when the class is
 * first used, and reused for all calls.
 */
using System;
using RT_AnalyticsMonitorInterface;
using TryFinally = Melnotro.Controls.Wpf.TryFinally;

namespace CSharpPlugin.Utils
{
    internal sealed class AnalyticsMonitor
    {
        static readonly IAnalyticsMonitor Monitor = DXP.GlobalVars.Client.GetClientAPI().GetAnalyticsMonitor();
        static readonly String Scope = "MultiBoardAssembly";

        public static void TrackFeature(String feature)
        {
            Monitor.TrackFeature(Scope, feature);
        }

        public static void TrackFeatureStart(String feature)
        {
            Monitor.TrackFeatureStart(Scope, feature);
        }

        public static void TrackFeatureStop(String feature)
        {
            Monitor.TrackFeatureStop(Scope, feature);
        }

        public static void TrackFeatureCancel(String feature)
        {
            Monitor.TrackFeatureCancel(Scope, feature);
        }

        public static void TrackValue(String name, int value)
        {
            Monitor.TrackFeatureValue(Scope, name, value);
        }

        public static void TrackValueBoolean(String name, Boolean value)
        {
            Monitor.TrackFeatureBoolean(Scope, name, value);
        }

        /// <summary>
        /// The enabled check happens once, at this call. When tracking is disabled a no-op
        /// disposable comes back; otherwise a TryFinally carries the start and stop calls for this
        /// feature.
        /// </summary>
        public static IDisposable TrackTiming(String feature)
        {
            if (!Monitor.GetEnabled())
                return TryFinally.Nothing();

            return new TryFinally(() => Monitor.TrackFeatureStart(Scope, feature),
                                  () => Monitor.TrackFeatureStop(Scope, feature));
        }
    }
}
