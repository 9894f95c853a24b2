// ReSharper disable once CheckNamespace
namespace Melnotro.LayerStackManager.Services
{
    /// <summary>
    /// This is the preference for ITransmissionLineCorrector.CorrectTransmissionLine. NoPreference
    /// is the default, zero value.
    /// </summary>
    public enum TransmissionLineCorrectorPreference
    {
        NoPreference,
        KeepTopRef,
        KeepBottomRef,
        ResetLayerRef
    }
}
