/*
 * Forwards usage-tracking calls from the layer stack code to the host client's analytics monitor.
 * The monitor and the scope are fetched once in the static constructor. Every call is tagged with
 * that same scope, so only the feature or value name varies between calls.
 */
using System;
using RT_AnalyticsMonitorInterface;
using DXP;

namespace Melnotro.LayerStackManager.Module.DxpIntegration
{
    internal sealed class AnalyticsMonitor
    {
        static private readonly IAnalyticsMonitor Monitor;
        static private readonly String Scope;

        /// <summary>
        /// Runs on first use of any member, so GlobalVars.Client must already be set up by then. If
        /// this constructor throws, every later use of the class fails with a
        /// TypeInitializationException.
        /// </summary>
        static AnalyticsMonitor()
        {
            Monitor = GlobalVars.Client.GetClientAPI().GetAnalyticsMonitor();
            // The scope is the PCB server name followed by ".LayerStack".
            Scope = Consts.PcbServerName + ".LayerStack";
        }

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

    }
}
