namespace PartSource.Interface.Preference
{
    /// <summary>
    /// This common interface class is the entry for all the preference access.
    /// Please don't try to implement your own preference interface for the third part supplier
    /// </summary>
    public interface IPreferenceRepository
    {
        /// <summary>
        /// Settings travel as one opaque string; the format is up to the caller.
        /// </summary>
        string LoadSettings();
        void SaveSettings(string settings);
    }
}
