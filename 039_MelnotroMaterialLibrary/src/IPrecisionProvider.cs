/*
 * Contract supplying separate digit counts for metric and imperial values.
 */
namespace Melnotro.MaterialLibrary
{
    public interface IPrecisionProvider
    {
        int MetricDigits { get; }
        int ImperialDigits { get; }
    }
}
