using Melnotro.Edp.SupplyChain.Contracts.PartProviders.Preferences;
using Newtonsoft.Json;

namespace Melnotro.Edp.PartSource.Melnotro.Preferences
{
    public class AlnevioPreferenceManagerNew
    {
        public AlnevioPreferenceManagerNew(IPreferenceRepository repository)
        {
            this.repository = repository;
            this.preference = new AlnevioPreference();
        }

        public AlnevioPreference GetPreferences()
        {
            var settings = this.repository.LoadSettings();

            this.preference
                .Assign(!string.IsNullOrEmpty(settings)
                            ? JsonConvert.DeserializeObject<AlnevioPreference>(settings)
                            : AlnevioPreference.GetDefaultPreference());

            return this.preference;
        }

        public void SavePreference()
        {
            var serializedPreference = JsonConvert.SerializeObject(this.preference);

            this.repository.SaveSettings(serializedPreference);
        }

        private readonly IPreferenceRepository repository;
        private readonly AlnevioPreference preference;
    }
}
