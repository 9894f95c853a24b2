using System;
using Melnotro.Edp.PartSearch.Engine.Interfaces;
using Melnotro.Edp.Search.Common.Interfaces.Utils;

namespace Melnotro.Edp.PartSearch.Views.Common
{
    /// <summary>
    /// Reports part search use (searches, UI mode, actions on found parts) to the host's
    /// analytics, under the scope "Part Search".
    /// </summary>
    public static class PartSearchAnalytics
    {
        private const string Scope = "Part Search";

        public enum ActionType
        {
            AlternativeNavigate,
            DatasheetClick,
            ManufacturerNavigate
        }

        public enum SearchMode
        {
            Text,
            Facet,
            Select
        }

        public enum SearchScope
        {
            All,
            Category
        }

        public static void TrackAction(ActionType action)
        {
            Track(monitor => monitor.TrackFeature(Scope + " " + action));
        }

        public static void TrackUiMode(bool dialogMode, bool isCompactMode)
        {
            Track(monitor =>
            {
                monitor.TrackValueBoolean(Scope + " Dialog", dialogMode);
                monitor.TrackValueBoolean(Scope + " Compact", isCompactMode);
            });
        }

        /// <summary>
        /// Times the search until the returned object is disposed.
        /// </summary>
        public static IDisposable TrackSearch(SearchMode mode, SearchScope scope)
        {
            var monitor = Monitor;
            return monitor == null
                ? TryFinally.Nothing()
                : monitor.TrackTiming(Scope + " Search " + mode + " " + scope);
        }

        private static Search.Common.Interfaces.Analytics.IAnalyticsMonitor Monitor =>
            ServiceFactory.Instance?.GetAnalyticsMonitor();

        private static void Track(Action<Search.Common.Interfaces.Analytics.IAnalyticsMonitor> action)
        {
            var monitor = Monitor;
            if (monitor != null)
            {
                action(monitor);
            }
        }
    }
}
