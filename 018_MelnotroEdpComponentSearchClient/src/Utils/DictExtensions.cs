/*
 * Looks up a key in a read-only dictionary, returning the stored value or the caller's fallback,
 * which defaults to default(TValue).
 */
using System.Collections.Generic;

namespace Melnotro.Edp.ComponentSearch.ClientWrapper.Utils
{
    internal static class DictExtensions
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default)

        {
            return dict.TryGetValue(key, out var result) ? result : defaultValue;
        }
    }
}
