/*
 * Stores provider settings as one string, which is loaded and saved whole.
 */
namespace Melnotro.Edp.SupplyChain.Contracts.PartProviders.Preferences
{
    public interface IPreferenceRepository
    {
        string LoadSettings();
        void SaveSettings(string settings);
    }
}
