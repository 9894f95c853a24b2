// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// This is the preference for IViaSpanCorrector.CorrectViaSpan. NoPreference, as the first
    /// member, is the default value.
    /// </summary>
    public enum ViaSpanCorrectorPreference
    {
        NoPreference,
        KeepType,
        KeepLayers,
        KeepStartLayer,
        KeepStopLayer,
    }
}
