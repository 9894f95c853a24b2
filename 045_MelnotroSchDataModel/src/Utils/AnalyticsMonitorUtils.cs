using RT_AnalyticsMonitorInterface;

namespace Melnotro.Sch.DataModel.Utils
{
    /// <summary>
    /// Feature tracking through the client's analytics monitor. Without a client, a monitor, or
    /// with the monitor disabled, nothing is sent and the Track calls return false.
    /// </summary>
    public static class AnalyticsMonitorUtils
    {
        public static IAnalyticsMonitor GetAnalyticsMonitor()
        {
            return DXP.GlobalVars.Client?.GetClientAPI()?.GetAnalyticsMonitor();
        }

        public static bool IsConnectedToWorkspace()
        {
            return DXP.Edms.IsConnectedToWorkspace();
        }

        public static bool AnalyticsTrackFeature(string scope, string feature)
        {
            var monitor = GetAnalyticsMonitor();
            if (monitor == null || !monitor.GetEnabled())
            {
                return false;
            }
            monitor.TrackFeature(scope, feature);
            return true;
        }

        public static bool AnalyticsTrackFeatureValue(string scope, string feature, int value)
        {
            var monitor = GetAnalyticsMonitor();
            if (monitor == null || !monitor.GetEnabled())
            {
                return false;
            }
            monitor.TrackFeatureValue(scope, feature, value);
            return true;
        }
    }
}
