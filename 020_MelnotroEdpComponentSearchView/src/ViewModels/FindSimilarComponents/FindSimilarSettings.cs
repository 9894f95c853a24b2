/*
 * Persists each find-similar filter's search accuracy per category through one settings manager,
 * which the static constructor opens once. Keys combine the category and parameter name, and a
 * stored -1 stands for no saved value.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Settings;
using static Melnotro.Controls.Wpf.Settings.SettingsService;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.FindSimilarComponents
{
    internal static class FindSimilarSettings
    {
        private static ISettingsManager settingsManager;

        static FindSimilarSettings()
        {
            settingsManager = SettingsFactory.GetSettingsManager("ComponentsPanel", "FindSimilarComponents");
        }

        /// <summary>
        /// Creates the setting when it is missing. Without a default it stores -1, so null is
        /// returned and callers apply their own fallback.
        /// </summary>
        public static SearchAccuracy? GetParameterSearchAccuracy(string parameterName, string category, SearchAccuracy? defaultVaule = null)
        {
            var val = (int)settingsManager.GetOrCreateSetting<int>(GetSearchAccuracySettingName(parameterName, category), (int)(defaultVaule ?? (SearchAccuracy)(-1))).SettingValue;
            return val != -1 ? (SearchAccuracy?)val : null;
        }

        /// <summary>
        /// Changes the value only if an existing or cached setting is found; Save must be called
        /// afterwards to persist it.
        /// </summary>
        public static void ChangeFilterSettings(ISearchAccuracyFilter filter, string category)
        {
            var setting = settingsManager.FindExisitingOrCachedSetting<int>(GetSearchAccuracySettingName(filter.Name, category), (int)filter.SearchAccuracy);
            if (setting != null)
            {
                setting.SettingValue = (int)filter.SearchAccuracy;
            }
        }

        private static string GetSearchAccuracySettingName(string parameterName, string category)
        {
            // Example: category "C1" and parameter "Name" give "ParameterSearchAccuracy_C1_Name".
            return $"ParameterSearchAccuracy_{category}_{parameterName}";
        }

        public static void Save()
        {
            settingsManager.SaveSettings();
        }
    }
}
