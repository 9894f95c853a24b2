/*
 * Gives the settings configured for a given check, if any exist.
 */
namespace Melnotro.BOM.Validation
{
    public interface IBomValidationSettings
    {
        bool TryGetSettingsFor(IBomCheck check, out IBomCheckSettings settings);
    }
}
