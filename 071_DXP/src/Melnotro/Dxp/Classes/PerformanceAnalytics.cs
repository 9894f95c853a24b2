namespace Melnotro.Dxp.Classes
{
    /// <summary>
    /// Performance values of the panels, kept under a scope that names the kind of server the
    /// host is connected to.
    /// </summary>
    public static class PerformanceAnalytics
    {
        /// <summary>
        /// "A365.Performance" when connected to a workspace, otherwise "EVS.Performance".
        /// </summary>
        public static string GetPerformanceScope()
        {
            return (IsConnectedToWorkspace() ? "A365" : "EVS") + ".Performance";
        }

        /// <summary>
        /// Returns whether the value was sent; a missing or disabled monitor sends nothing.
        /// </summary>
        public static bool TrackFeatureValuePerformance(string feature, int value)
        {
            var monitor = DXP.GlobalVars.Client?.GetClientAPI()?.GetAnalyticsMonitor();
            if (monitor == null || !monitor.GetEnabled())
            {
                return false;
            }

            monitor.TrackFeatureValue(GetPerformanceScope(), feature, value);
            return true;
        }

        private static bool IsConnectedToWorkspace()
        {
            var serverManager = DXP.Utils.GetDXPServerManager();
            var afsManager = DXP.Edms.GetAfsManager();
            var vault = serverManager?.GetEnterpriseVault();
            return vault != null && afsManager != null && afsManager.IsWorkspace(vault);
        }
    }
}
