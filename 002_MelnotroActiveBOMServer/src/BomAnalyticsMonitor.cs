/*
 * Sends feature-usage values under the fixed "ActiveBOM" scope to an analytics monitor. It uses
 * SpecialMonitor when that is set and otherwise the client's monitor, which is looked up on each
 * call.
 */
using RT_AnalyticsMonitorInterface;
using DXP;

namespace Melnotro.ActiveBOM.Server
{
    internal static class BomAnalyticsMonitor
    {
        public const string Scope = "ActiveBOM";

        private static IAnalyticsMonitor Monitor => SpecialMonitor ?? GlobalVars.Client.GetClientAPI().GetAnalyticsMonitor();
        public static IAnalyticsMonitor SpecialMonitor { get; set; }

        public static void TrackValue(string name, int value)
        {
            Monitor.TrackFeatureValue(Scope, name, value);
        }

        public static void TrackValue(string name, bool value)
        {
            Monitor.TrackFeatureBoolean(Scope, name, value);
        }
    }
}
