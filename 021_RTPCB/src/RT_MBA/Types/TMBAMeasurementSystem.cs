namespace RT_MBA.Types;

/// <summary>
/// Byte-sized; msMetric is zero and so is also the default value.
/// </summary>
public enum TMBAMeasurementSystem : byte
{
    msMetric,
    msImperial,
}
