/*
 * Reports a performance value for a feature under a scope made of one of two prefixes, picked by
 * workspace connection, plus ".Performance"; returns the tracker's result.
 */
namespace Melnotro.Sch.DataModel.Utils
{
    public static class PerformanceAnalyticsUtils
    {
        private const string Performance = "Performance";

        private static string GetPerformanceScope() =>
            (AnalyticsMonitorUtils.IsConnectedToWorkspace() ? "A365" : "EVS") + "." + Performance;

        public static bool TrackFeatureValuePerformance(string feature, int value) =>
            AnalyticsMonitorUtils.AnalyticsTrackFeatureValue(GetPerformanceScope(), feature, value);
    }
}
