using System;
using MELMELIA.ProjectClasses.Developer;
using MELMELIA.ProjectClasses.Profiles;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    ///     Provides access to the debug connection test settings for a project
    /// </summary>
    public interface IDebugConnectionTestSettings : ISelectedProfileStore
    {
        /// <summary>
        /// Raised after UpdateSettings.
        /// </summary>
        event EventHandler SettingsChanged;

		/// <summary>
		///     Provides access to, and modifications of, the debug connection test settings
		/// </summary>
		DebugSettingsInfo Settings { get; }

		void UpdateSettings(DebugSettingsInfo newSettings);
    }
}
