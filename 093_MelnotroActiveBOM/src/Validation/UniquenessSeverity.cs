/*
 * Chooses whether uniqueness is judged per group or per component.
 */
#pragma warning disable 1591

namespace Melnotro.ActiveBOM.Validation
{
    public enum UniquenessSeverity
    {
        ForGroup,
        ForComponent
    }
}
