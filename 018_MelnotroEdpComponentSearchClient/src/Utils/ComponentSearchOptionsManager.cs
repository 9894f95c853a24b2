/*
 * Persists the component search client's settings through the base options manager, which is built
 * with the settings server name taken from the static settings. Each Save/Load pair targets one
 * section constant, with either a fixed key or a caller-supplied key, so an entry saved under one
 * section is not read back from another. Only the main configurable settings are kept in memory;
 * every other load goes back to the base Load. Filter settings are turned into a data object
 * before storage and rebuilt from it after loading, and two helpers build registry paths from the
 * client's software key.
 */
using Melnotro.Edp.ComponentSearch.Interfaces;
using Melnotro.Edp.ComponentSearch.Interfaces.Settings;
using Melnotro.Edp.ComponentSearch.Interfaces.Settings.Filter;
using Melnotro.Edp.Search.Common.Interfaces;
using Melnotro.Edp.Search.Common.X2.Analytics;
using Melnotro.Edp.Search.Common.X2.Options;
using DXP;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    internal class ComponentSearchOptionsManager : BaseOptionsManager, IComponentSearchOptionsManager
    {
        /// <summary>
        /// Section and fixed key for the main configurable settings; the same key is reused as the
        /// fixed key inside the libraries and generic components sections.
        /// </summary>
        private const string Section = "Settings";
        private const string Key = "Serialized";

        private const string SearchResultSection = "SearchResult";
        private const string FilterResultSection = "FilterResult";
        private const string FavoriteFilterResultSection = "FavoriteFilterResult";
        private const string ComponentDetailsSection = "ComponentDetails";
        private const string CategoriesSection = "CategoriesSection";
        private const string LibrariesSection = "LibrariesSection";
        private const string ComponentDetailsSectionKey = "ComponentDetailsCommonSettings";
        private const string GenericComponentsSection = "GenericComponentsSection";

        private readonly ConfigurableSettings defaultSettings;
        /// <summary>
        /// In-memory copy of the main settings, null until the first LoadSettings or SaveSettings
        /// call.
        /// </summary>
        private ConfigurableSettings currentValue;

        public StaticSettings StaticSettings { get; }

        public ComponentSearchOptionsManager(StaticSettings staticSettings, ConfigurableSettings defaultSettings)
                : base(staticSettings.SettingsServerName)
        {
            StaticSettings = staticSettings;
            this.defaultSettings = defaultSettings;
        }

        public ConfigurableSettings LoadSettings()
        {
            // Storage is read only while the cache is null; later calls return the same cached
            // object even if storage changes, until SaveSettings replaces it.
            return currentValue ?? (currentValue = Load(Section, Key, defaultSettings));
        }

        public void SaveSettings(ConfigurableSettings settings)
        {
            // The cache is assigned before Save runs, so if saving throws, LoadSettings still
            // returns the new, unsaved settings.
            Save(Section, Key, currentValue = settings);
        }

        public void SaveSearchSettings(string key, SearchResultSettings settings)
        {
            Save(SearchResultSection, key, settings);
        }

        public void SaveComponentDetailsSettings(ComponentDetailsSettings settings)
        {
            Save(ComponentDetailsSection, ComponentDetailsSectionKey, settings);
        }

        public void SaveLibrariesSettings(LibrariesSettings settings)
        {
            Save(LibrariesSection, Key, settings);
        }

        public void SaveGenericComponentSettings(GenericComponentSettings settings)
        {
            // The UI mode is reported before saving, so it is tracked even when the save fails.
            GenericComponentsMonitor.TrackUiMode(settings.IsTilesViewMode);

            Save(GenericComponentsSection, Key, settings);
        }

        public void SaveFavoriteFiltersSettings(string key, Interfaces.Settings.FavoriteFiltersSettings settings)
        {
            Save(FavoriteFilterResultSection, key, settings);
        }


        public void SaveCategoriesSettings(string key, CategoriesSettings settings)
        {
            Save(CategoriesSection, key, settings);
        }

        public CategoriesSettings LoadCategoriesSettings(string key)
        {
            return Load<CategoriesSettings>(CategoriesSection, key);
        }

        public Interfaces.Settings.FavoriteFiltersSettings LoadFavoriteFiltersSettings(string key)
        {
            return Load<Interfaces.Settings.FavoriteFiltersSettings>(FavoriteFilterResultSection, key);
        }

        public ComponentDetailsSettings LoadComponentDetailsSettings()
        {
            return Load<ComponentDetailsSettings>(ComponentDetailsSection, ComponentDetailsSectionKey);
        }

        public SearchResultSettings LoadSearchSettings(string key)
        {
            return Load<SearchResultSettings>(SearchResultSection, key);
        }

        public LibrariesSettings LoadLibrariesSettings()
        {
            // Unlike the keyed loads above, which pass no default, this load and the next pass a
            // Default instance to the base Load.
            return Load(LibrariesSection, Key, LibrariesSettings.Default);
        }

        public GenericComponentSettings LoadGenericComponentSettings()
        {
            return Load(GenericComponentsSection, Key, GenericComponentSettings.Default);
        }


        public FiltersSettings LoadFiltersSettings(string key)
        {
            // A missing or null entry becomes an empty data object, so LoadData never receives
            // null and this method always returns a new FiltersSettings.
            FilterSettingsData filterData = Load<FilterSettingsData>(FilterResultSection, key) ?? new FilterSettingsData();

            FiltersSettings filtersSettings = new FiltersSettings();
            filtersSettings.LoadData(filterData);

            return filtersSettings;
        }

        public void SaveFiltersSettings(string key, FiltersSettings settings)
        {
            // Only the data object from GetData is stored; LoadFiltersSettings rebuilds a
            // FiltersSettings from it.
            FilterSettingsData filterData = settings.GetData();

            Save(FilterResultSection, key, filterData);
        }

        /// <summary>
        /// Returns an empty string when the client has no software key, so callers must handle an
        /// empty path; otherwise the key fills the format's {0}, e.g. "{0}\Columns" gives
        /// "SOFTWARE\Melnotro\AD24\Columns".
        /// </summary>
        public string GetColumnSelectionRegKey()
        {
            var clientApi = GlobalVars.Client.GetClientAPI();

            // Get DXP key without dxp path, e.g. SOFTWARE\Melnotro\AD24
            string key = clientApi.SpecialKey_SoftwareMelnotroAppDXP();

            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            return string.Format(StaticSettings.ColumnSelectionRegKeyPathFormat, key);
        }

        /// <summary>
        /// Same lookup as GetColumnSelectionRegKey but with a caller-supplied format: for example
        /// "{0}\Foo" with key SOFTWARE\Melnotro\AD24 gives SOFTWARE\Melnotro\AD24\Foo, and a
        /// missing key still yields an empty string.
        /// </summary>
        public string ComposeRegistryPathForKey(string keyFormat)
        {
            var clientApi = GlobalVars.Client.GetClientAPI();

            // Get DXP key without dxp path, e.g. SOFTWARE\Melnotro\AD24
            string key = clientApi.SpecialKey_SoftwareMelnotroAppDXP();

            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            return string.Format(keyFormat, key);
        }

        /// <summary>
        /// Checks only the search result section, so it says nothing about filter, category or
        /// favorite entries saved under the same key.
        /// </summary>
        public bool IsSearchSettingExist(string key)
        {
            return IsSettingExist(SearchResultSection, key);
        }
    }
}
