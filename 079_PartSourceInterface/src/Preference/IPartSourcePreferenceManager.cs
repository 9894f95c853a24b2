namespace PartSource.Interface.Preference
{
    /// <summary>
    /// This common interface class is the entry for all the preference access.
    /// Please don't try to implement your own preference interface for the third part supplier
    /// </summary>
    public interface IPartSourcePreferenceManager
    {
        /// <summary>
        /// Returns the current preference object for the caller.
        /// </summary>
        PartSourcePreference GetPreferences();

        /// <summary>
        /// Persists the given preference object.
        /// </summary>
        void SavePreference(PartSourcePreference preference);
    }
}
