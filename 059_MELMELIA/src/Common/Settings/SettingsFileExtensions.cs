using System;

namespace MELMELIA.Common.Settings
{
    /// <summary>
    /// Helpers that make sure a settings load never hands back null for a newly constructed type.
    /// </summary>
    public static class SettingsFileExtensions
    {
        /// <summary>
        /// This loads the settings and either returns the loaded settings or constructs a new object and saves it.
        /// 
        /// This method returns valid object.
        /// </summary>
        public static T LoadSettings<T>(this ISettingsFile<T> file)
            where T : new()
        {
            return LoadSettings(file, i => { });
        }

        /// <summary>
        /// This loads the settings and either returns the loaded settings or constructs a new object, allows you to
        /// initialise it and then saves it.
        /// 
        /// This method returns valid object.
        /// </summary>
        public static T LoadSettings<T>(this ISettingsFile<T> file, Action<T> initialiser)
            where T : new()
        {
            // Load returns default(T) when the file is missing or cannot be read, so both cases
            // take the branch that writes new defaults.
            T ret = file.Load();

            if (ret == null)
            {
                ret = new T();

                // Allow default to be set up
                initialiser(ret);

                // Save it out so it's present next time - our first run will auto generate it for the user
                file.Save(ret);
            }

            return ret;
        }
    }
}
