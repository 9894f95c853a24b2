/*
 * A static dictionary, keyed by search source type, keeps the most recently used unmanaged result
 * settings for the whole process.
 */
using System.Collections.Generic;
using Melnotro.Edp.ComponentSearch.Interfaces;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public static class ColumnSettingsCache
    {
        public static Dictionary<SearchSourceType, SearchResultSettings> LastUsedUnmanagedSettings { get; } = new Dictionary<SearchSourceType, SearchResultSettings>();
    }
}
