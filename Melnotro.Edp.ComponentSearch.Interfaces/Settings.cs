using System.Collections.Generic;
using System.Linq;
using Melnotro.Edp.ComponentSearch.Interfaces.Dto;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Filters;

namespace Melnotro.Edp.ComponentSearch.Interfaces
{
    /// <summary>
    /// Keeps the user settings of the panel (by section and key).
    /// </summary>
    public interface IComponentSearchOptionsManager
    {
        Settings.StaticSettings StaticSettings { get; }

        Settings.ConfigurableSettings LoadSettings();

        void SaveSettings(Settings.ConfigurableSettings settings);

        void SaveSearchSettings(string key, SearchResultSettings settings);

        SearchResultSettings LoadSearchSettings(string key);

        bool IsSearchSettingExist(string key);

        void SaveComponentDetailsSettings(ComponentDetailsSettings settings);

        ComponentDetailsSettings LoadComponentDetailsSettings();

        void SaveLibrariesSettings(Settings.LibrariesSettings settings);

        Settings.LibrariesSettings LoadLibrariesSettings();

        void SaveGenericComponentSettings(Settings.GenericComponentSettings settings);

        Settings.GenericComponentSettings LoadGenericComponentSettings();

        void SaveFavoriteFiltersSettings(string key, Settings.FavoriteFiltersSettings settings);

        Settings.FavoriteFiltersSettings LoadFavoriteFiltersSettings(string key);

        void SaveCategoriesSettings(string key, CategoriesSettings settings);

        CategoriesSettings LoadCategoriesSettings(string key);

        Settings.Filter.FiltersSettings LoadFiltersSettings(string key);

        void SaveFiltersSettings(string key, Settings.Filter.FiltersSettings settings);

        string GetColumnSelectionRegKey();

        string ComposeRegistryPathForKey(string keyFormat);
    }

    /// <summary>
    /// Columns, grid filter and grouping of one result grid.
    /// </summary>
    public class SearchResultSettings
    {
        public List<ColumnParameters> VisibleColumns { get; set; }

        public string FilterString { get; set; }

        public bool IsGroupingEnabled { get; set; }

        public bool ComponentParametersViewExpanded { get; set; }

        /// <summary>
        /// Made by the user (rather than taken over from another grid).
        /// </summary>
        public bool IsManuallyCreatedSetting { get; set; }
    }

    /// <summary>
    /// One column of a result grid: its place, width, grouping and sorting.
    /// </summary>
    public class ColumnParameters
    {
        public string Name { get; set; }

        /// <summary>
        /// The search field behind the column.
        /// </summary>
        public string ParamName { get; set; }

        public int VisibleIndex { get; set; }

        /// <summary>
        /// The place among the grouped columns, or -1 when the grid is not grouped by it.
        /// </summary>
        public int GroupIndex { get; set; } = -1;

        public double Width { get; set; }

        public bool? IsSortedAscending { get; set; }

        public bool IsGroupSortedAscending { get; set; }

        public int SortIndex { get; set; }

        public bool IsGrouped()
        {
            return GroupIndex >= 0;
        }

        public bool IsVisible()
        {
            return VisibleIndex >= 0;
        }
    }

    /// <summary>
    /// How the details of a component are shown.
    /// </summary>
    public class ComponentDetailsSettings
    {
        public bool ComponentParametersViewExpanded { get; set; }

        public Dictionary<string, bool> FavoriteParameters { get; set; }

        /// <summary>
        /// Whether each aspect (by its type name) is expanded.
        /// </summary>
        public Dictionary<string, bool> AspectExpandSettings { get; set; }

        public bool ShowSymbol { get; set; }

        public bool ShowFootprints { get; set; }

        public double SymbolHostHeight { get; set; } = double.NaN;

        public double FootprintHostHeight { get; set; } = double.NaN;
    }

    /// <summary>
    /// Whether a category of the tree is expanded.
    /// </summary>
    public class CategoryParameters
    {
        public string Id { get; set; }

        public bool IsExpanded { get; set; }
    }

    /// <summary>
    /// The expanded categories of one search source.
    /// </summary>
    public class CategoriesSettings
    {
        public CategoriesSettings()
        {
        }

        public CategoriesSettings(List<CategoryParameters> categoryParameters)
        {
            CategorySettingsList = categoryParameters;
        }

        public List<CategoryParameters> CategorySettingsList { get; set; } = new List<CategoryParameters>();
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces.Settings
{
    /// <summary>
    /// Settings fixed for the panel: where its options and help are kept and how many columns it
    /// shows at first.
    /// </summary>
    public class StaticSettings
    {
        /// <summary>
        /// The host server whose options hold the panel's settings.
        /// </summary>
        public string SettingsServerName { get; set; } = "Melnotro.Edp.ComponentSearch.Plugin";

        public string HelpServerName { get; set; } = "Melnotro.Edp.ComponentSearch.Plugin";

        /// <summary>
        /// Registry key of the column selection; {0} is the host's software key.
        /// </summary>
        public string ColumnSelectionRegKeyPathFormat { get; set; } = @"{0}\Columns";

        public int DefaultColumnCount { get; set; } = 10;
    }

    /// <summary>
    /// Settings the user changes on the options page.
    /// </summary>
    public class ConfigurableSettings
    {
    }

    /// <summary>
    /// Which local libraries the user switched off.
    /// </summary>
    public class LibrariesSettings
    {
        public static LibrariesSettings Default => new LibrariesSettings();

        /// <summary>
        /// PCB libraries and model sources are listed among the search sources.
        /// </summary>
        public bool ShowPcbLibsAndModels { get; set; }
    }

    /// <summary>
    /// How generic components are shown (tiles or a list).
    /// </summary>
    public class GenericComponentSettings
    {
        public static GenericComponentSettings Default => new GenericComponentSettings { IsTilesViewMode = true };

        public bool IsTilesViewMode { get; set; }
    }

    /// <summary>
    /// The filter groups the user marked as favourite.
    /// </summary>
    public class FavoriteFiltersSettings
    {
        public FavoriteFiltersSettings()
        {
        }

        public FavoriteFiltersSettings(List<FavoriteFilterSetting> favoriteFiltersInfo)
        {
            FavoriteFiltersInfo = favoriteFiltersInfo;
        }

        public List<FavoriteFilterSetting> FavoriteFiltersInfo { get; set; } = new List<FavoriteFilterSetting>();
    }

    /// <summary>
    /// A favourite filter group and when it became one.
    /// </summary>
    public class FavoriteFilterSetting
    {
        public FavoriteFilterSetting(string groupId, System.DateTime timeStamp)
        {
            GroupId = groupId;
            TimeStamp = timeStamp;
        }

        public string GroupId { get; }

        public System.DateTime TimeStamp { get; }
    }
}

namespace Melnotro.Edp.ComponentSearch.Interfaces.Settings.Filter
{
    /// <summary>
    /// Stored form of the filter settings: the keyword, the chosen filters and the sorting.
    /// </summary>
    public class FilterSettingsData
    {
        public string Keyword { get; set; }

        public List<FilterGroupData> ParameterFilters { get; set; } = new List<FilterGroupData>();

        public List<CustomColumnSortDescription> SortDescriptions { get; set; } = new List<CustomColumnSortDescription>();
    }

    /// <summary>
    /// Stored form of a chosen filter: a range, or the chosen values.
    /// </summary>
    public class FilterGroupData
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Hrid { get; set; }

        public bool IsRange { get; set; }

        public double Min { get; set; }

        public double Max { get; set; }

        public List<string> Values { get; set; } = new List<string>();
    }

    /// <summary>
    /// The search parameters (keyword, filters, sorting) kept for one search context.
    /// </summary>
    public class FiltersSettings
    {
        public FiltersSettings()
            : this(new SearchRequestParameters())
        {
        }

        public FiltersSettings(SearchRequestParameters searchRequestParameters)
        {
            SearchRequestParameters = searchRequestParameters;
        }

        public SearchRequestParameters SearchRequestParameters { get; }

        public void LoadData(FilterSettingsData settingsData)
        {
            SearchRequestParameters.Keyword = settingsData?.Keyword;
            SearchRequestParameters.SortDescriptions = settingsData?.SortDescriptions ?? new List<CustomColumnSortDescription>();
            SearchRequestParameters.ParameterFilters = (settingsData?.ParameterFilters ?? new List<FilterGroupData>())
                .Select(f => f.IsRange
                    ? new FilterGroup(f.Id, f.Name, f.Hrid, false, f.Min, f.Max, ValueDescriptor.Default)
                    : new FilterGroup(f.Id, f.Name, f.Hrid, false, f.Values.Select(v => new ParameterFilterValue(v, v)), ValueDescriptor.Default))
                .ToList();
        }

        public FilterSettingsData GetData()
        {
            return new FilterSettingsData
            {
                Keyword = SearchRequestParameters.Keyword,
                SortDescriptions = SearchRequestParameters.SortDescriptions?.ToList() ?? new List<CustomColumnSortDescription>(),
                ParameterFilters = SearchRequestParameters.ParameterFilters.Select(f => new FilterGroupData
                {
                    Id = f.Id,
                    Name = f.Name,
                    Hrid = f.Hrid,
                    IsRange = f.IsRange,
                    Min = f.Min,
                    Max = f.Max,
                    Values = f.Values.Select(v => v.Value).ToList()
                }).ToList()
            };
        }
    }
}
