using System;
using System.Collections.Generic;
using Melnotro.Edp.Search.Common.Interfaces.Gui;

namespace Melnotro.Edp.Search.Common.Interfaces.Analytics
{
    /// <summary>
    /// Usage tracking of the search panels.
    /// </summary>
    public interface IAnalyticsMonitor
    {
        string Scope { get; set; }

        bool DebugMode { get; set; }

        void TrackFeature(string feature);

        void TrackFeatureStart(string feature);

        void TrackFeatureStop(string feature);

        void TrackFeatureCancel(string feature);

        void TrackValue(string name, int value);

        void TrackValue(string name, int value, string scope);

        void TrackValueBoolean(string name, bool value);

        IDisposable TrackTiming(string feature);

        IDisposable TrackPerformance(string feature, IUiDispatcher dispatcher = null);

        IDisposable CreatePerformanceBenchmark(string feature, IUiDispatcher dispatcher = null);
    }

    /// <summary>
    /// Tells the vault which item revisions were used, and how.
    /// </summary>
    public interface IVaultStatictics
    {
        void SendStatistic(string vaultGuid, string itemRevisionGuid, string type);

        void SendStatistic(string vaultGuid, IEnumerable<string> itemRevisionGuids, string type);
    }
}
