namespace RT_MBA.Types;

/// <summary>
/// Byte-sized; msMetric is zero and so is also the default value.
/// </summary>
public enum TMBAMeasurementSystem : byte
{
    msMetric,
    msImperial,
    // Names the callers use for these members.
    MBA_MEASUREMENT_IMPERIAL = msImperial,
    MBA_MEASUREMENT_METRIC = msMetric,
    TMBAMS_Imperial = msImperial,
    TMBAMS_Metric = msMetric,
}
