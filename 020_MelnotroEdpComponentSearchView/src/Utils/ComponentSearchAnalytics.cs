/*
 * Builds dot-separated analytics keys from section constants, enum values and names, and hands
 * them to one shared analytics monitor. The TrackSearch overloads return the IDisposable from
 * TrackTiming, so a search can be timed by scoping it in a using block. Every other method records
 * a single feature use through TrackFeature.
 */
using System;
using Melnotro.Edp.Search.Common.Interfaces.Analytics;
using FindSimilarComponentsVM =
    Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents;

namespace Melnotro.Edp.ComponentSearch.View.Utils
{
    internal static class ComponentSearchAnalytics
    {
        private const string PerformanceSearchSection = "Performance.Search";
        private const string PlacementSection = "Placement";
        private const string UiModeSection = "UIMode";
        private const string ColumnActionsSection = "ColumnActions";
        private const string FindSimilarComponents = "FindSimilarComponents";

        public static IDisposable TrackSearch(SearchMode mode, SearchScope scope)
        {
            // The key takes the form Performance.Search.<scope>.<mode>.Duration, built from the
            // enum names.
            return Monitor.TrackTiming($"{PerformanceSearchSection}.{scope}.{mode}.Duration");
        }

        public static IDisposable TrackSearch(TrackSearchSourceType type)
        {
            return Monitor.TrackTiming($"{PerformanceSearchSection}.{type}.Duration");
        }

        public static void TrackPlacement(PlacementInvokeMethod method)
        {
            Monitor.TrackFeature($"{PlacementSection}.{method}");
        }

        public static void TrackUiMode(UiMode mode)
        {
            Monitor.TrackFeature($"{UiModeSection}.{mode}");
        }

        public static void TrackGrouping(string columnName)
        {
            // Column keys follow ColumnActions.<action>.<column>; the four column methods differ
            // only in the ColumnAction value.
            Monitor.TrackFeature($"{ColumnActionsSection}.{ColumnAction.Group}.{columnName}");
        }

        public static void TrackSorting(string columnName)
        {
            Monitor.TrackFeature($"{ColumnActionsSection}.{ColumnAction.Sort}.{columnName}");
        }

        public static void TrackFilter(string columnName)
        {
            Monitor.TrackFeature($"{ColumnActionsSection}.{ColumnAction.FilterFacet}.{columnName}");
        }

        public static void TrackGridFilter(string columnName)
        {
            Monitor.TrackFeature($"{ColumnActionsSection}.{ColumnAction.FilterGrid}.{columnName}");
        }

		public static void TrackFindSimilarDialogOpening(string category, string componentName)
        {
            // nameof inserts the parameter names literally, so the key contains pairs such as
            // category='<value>', with each value wrapped in single quotes.
            Monitor.TrackFeature($"{FindSimilarComponents}.{FindSimilarAction.OpenDialog}.{nameof(category)}='{category}'.{nameof(componentName)}='{componentName}'");
        }

        public static void TrackFindSimilarAppliedFilter(string parameterName, FindSimilarComponentsVM.SearchAccuracy searchAccuracy)
        {
            Monitor.TrackFeature($"{FindSimilarComponents}.{FindSimilarAction.Apply}.{parameterName}.{nameof(searchAccuracy)}='{searchAccuracy}'");
        }

        public static void TrackFindSimilarAppliedCategory(string categoryName, FindSimilarComponentsVM.SearchAccuracy searchAccuracy)
        {
            // The category name appears twice in this key, once as a quoted pair and once bare.
            Monitor.TrackFeature($"{FindSimilarComponents}.{FindSimilarAction.Apply}.{nameof(categoryName)}='{categoryName}'.{categoryName}.{nameof(searchAccuracy)}='{searchAccuracy}'");
        }

        /// <summary>
        /// A static field initializer runs before the first method reads Monitor, so every tracking
        /// call goes through this one monitor, fetched once from the service factory.
        /// </summary>
        private static readonly IAnalyticsMonitor Monitor = Interfaces.ServiceFactory.Instance.GetAnalyticsMonitor();
    }
}
