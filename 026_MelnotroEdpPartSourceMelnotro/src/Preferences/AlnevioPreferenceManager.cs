using Newtonsoft.Json;
using PartSource.Interface.Preference;

namespace Melnotro.Edp.PartSource.Melnotro.Preferences
{
    public class AlnevioPreferenceManager : IPartSourcePreferenceManager
    {
        public AlnevioPreference GetPreferences()
        {
            var settings = this.preferenceRepository.LoadSettings();
            var result = new AlnevioPreference();

            result.Assign(!string.IsNullOrEmpty(settings)
                              ? JsonConvert.DeserializeObject<AlnevioPreference>(settings)
                              : AlnevioPreference.GetDefaultPreference());

            return result;
        }

        public void SavePreference(AlnevioPreference preference)
        {
            var serializedPreference = JsonConvert.SerializeObject(preference);

            this.preferenceRepository.SaveSettings(serializedPreference);
        }

        PartSourcePreference IPartSourcePreferenceManager.GetPreferences()
        {
            return this.GetPreferences();
        }

        void IPartSourcePreferenceManager.SavePreference(PartSourcePreference preference)
        {
            if (preference is AlnevioPreference alnevio)
            {
                this.SavePreference(alnevio);
            }
        }
        public AlnevioPreferenceManager(IPreferenceRepository preferenceRepository)
        {
            this.preferenceRepository = preferenceRepository;
        }

        private readonly IPreferenceRepository preferenceRepository;
    }
}
