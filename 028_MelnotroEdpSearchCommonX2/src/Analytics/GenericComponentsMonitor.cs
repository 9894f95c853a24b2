/*
 * Reports generic-component analytics through one shared AnalyticsMonitor whose scope is
 * "GenericComponent". Feature names are fixed prefixes plus a suffix: TrackUiMode(true) records
 * "UIMode.Tiles", and TrackPlacedComponentType("X") records "Action.GCPlaced.X".
 */
namespace Melnotro.Edp.Search.Common.X2.Analytics
{
    public static class GenericComponentsMonitor
    {
        public static void TrackUiMode(bool isTilesView)
        {
            string value = isTilesView ? "Tiles" : "List";
            string feature = "UIMode." + value;
            monitor.TrackFeature(feature);
        }
        
        public static void TrackComponentPlaced()
        {
            monitor.TrackFeature("Action.GCPlaced");
        }
        
        public static void TrackPlacedComponentType(string type)
        {
            string feature = "Action.GCPlaced." + type;
            monitor.TrackFeature(feature);
        }
        
        private static AnalyticsMonitor monitor = new AnalyticsMonitor {Scope = "GenericComponent"};
    }
}
