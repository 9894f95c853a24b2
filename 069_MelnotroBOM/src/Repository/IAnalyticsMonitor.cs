using System;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Usage tracking of BOM features, tagged with <see cref="Scope"/>.
    /// </summary>
    public interface IAnalyticsMonitor
    {
        string Scope { get; set; }
        void TrackFeature(string feature);
        void TrackFeatureStart(string feature);
        void TrackFeatureStop(string feature);
        void TrackFeatureCancel(string feature);
        void TrackValue(string name, int value);
        void TrackValueBoolean(string name, bool value);
        IDisposable TrackTiming(string feature);
    }
}
