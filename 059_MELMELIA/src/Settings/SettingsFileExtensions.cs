/*
 * Loads a settings file, or when loading yields null, creates a default instance, runs the
 * initialiser on it and saves it before returning.
 */
using System;

namespace MELMELIA.Settings
{
	public static class SettingsFileExtensions
	{
		public static T LoadSettings<T>(this ISettingsFile<T> file)
		{
			return file.LoadSettings(i => { });
		}

		public static T LoadSettings<T>(this ISettingsFile<T> file, Action<T> initialiser)
		{
			var settings = file.Load();
			if (settings == null)
			{
				settings = Activator.CreateInstance<T>();
				initialiser(settings);
				file.Save(settings);
			}

			return settings;
		}
	}
}
