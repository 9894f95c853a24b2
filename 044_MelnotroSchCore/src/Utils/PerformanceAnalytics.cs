/*
 * Builds names and scopes for analytics events and sends performance values to the analytics
 * monitor. The scope prefix depends on whether the enterprise vault is a workspace. That is looked
 * up through the server managers each time a scope is built, so every tracked value repeats the
 * lookup.
 */
using System;
using Melnotro.Sch.Base.Utils;

namespace Melnotro.Sch.Core.Utils
{
    public static class PerformanceAnalytics
    {
        /// <summary>
        /// These arrays are indexed by enum ordinal, so their order must match TPlacementSource,
        /// TPlacementMode and the workspace flag; an ordinal past the end throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static readonly string[] Sources = { "undefined", "schlib", "intlib", "dblib", "afs" };
        private static readonly string[] Modes = { "action", "drag/drop" };
        private static readonly string[] ServerType = { "EVS", "A365" };

        public static string BuildPlacementFeatureName(string server, RT_PerformanceAnalytics.TPlacementSource placementSource, RT_PerformanceAnalytics.TPlacementMode placementMode)
        {
            var sourceDisplayString = Sources[(int)placementSource];
            var modeDisplayString = Modes[(int)placementMode];
            // For example, server S, source ordinal 1 and mode 0 give
            // Placement.ComponentsPanel.S.schlib.action.
            return "Placement.ComponentsPanel." + server  + "." + sourceDisplayString + "." + modeDisplayString;
        }

        public static bool IsConnectedToWorkspace()
        {
            Rt_EDMS.IEDMS_DXPServerManager edmsDxpServerManager = EDP.Utils.GetDXPServerManager();
            Rt_EDMS.IEDMS_AFSManager edmsAfsManager = EDP.Utils.GetAFSManager();
            if (edmsDxpServerManager == null || edmsAfsManager == null)
            {
                return false;
            }
            Rt_EDMS.IEDMS_Vault evs = edmsDxpServerManager.GetEnterpriseVault();
            if (evs == null)
            {
                return false;
            }
            // The vault is wrapped only for the span of the IsWorkspace call, and the wrapper is
            // disposed as the block exits.
            using (var evsWrapper = new ComWrapperExt<Rt_EDMS.IEDMS_Vault>(evs, edmsDxpServerManager, false))
            {
                return edmsAfsManager.IsWorkspace(evs);
            }
        }

        public static string GetPerformanceScope()
        {
            // A workspace selects A365.Performance; anything else, including a missing manager or
            // vault, selects EVS.Performance.
            return ServerType[IsConnectedToWorkspace() ? 1 : 0] + ".Performance";
        }

        public static bool IsForcedAnalyticsDocKind(string docKind)
        {
            return string.IsNullOrEmpty(docKind)
                ? false
                : string.Equals(docKind, "SCH", StringComparison.OrdinalIgnoreCase)
                    || string.Equals(docKind, "SCHLIB", StringComparison.OrdinalIgnoreCase);
        }

        public static bool TrackFeatureValuePerformance(string feature, int value)
        {
            var analyticsMonitor = global::Melnotro.Sch.DataModel.Utils.AnalyticsMonitorUtils.GetAnalyticsMonitor();
            // Nothing is sent without a monitor that is enabled, and the return value tells the
            // caller whether the value was tracked.
            if (analyticsMonitor != null && analyticsMonitor.GetEnabled())
            {
                analyticsMonitor.TrackFeatureValue(GetPerformanceScope(), feature, value);
                return true;
            }
            return false;
        }
    }
}
