// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// This is the preference for IDrillSpanCorrector.CorrectDrillSpan. NoPreference is the
    /// default, zero value.
    /// </summary>
    public enum DrillSpanCorrectorPreference
    {
        NoPreference,
        KeepType,
        KeepLayers,
        KeepStartLayer,
        KeepStopLayer,
    }
}
