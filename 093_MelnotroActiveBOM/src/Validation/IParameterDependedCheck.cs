/*
 * Exposes the name of the parameter a check depends on.
 */
#pragma warning disable 1591

namespace Melnotro.ActiveBOM.Validation
{
    public interface IParameterDependedCheck
    {
        string ParameterName { get; }
    }
}
