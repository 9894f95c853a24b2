/*
 * Extension that returns the value for a key, or the given default when the key is missing. The
 * default is default(TValue) unless one is passed.
 */
namespace Plugins.FolderAspects.FlexibleBrowseItems.Wpf.Utils
{
    using System.Collections.Generic;

    public static class DictionaryHelper
    {
        public static TValue TryGetValue<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> map, TKey key, TValue defaultValue = default(TValue))
        {
            return map.ContainsKey(key) ? map[key] : defaultValue;
        }
    }
}
