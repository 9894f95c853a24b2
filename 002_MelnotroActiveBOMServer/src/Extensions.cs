using System.Collections.Generic;
using System.Linq;

namespace Melnotro.ActiveBOM.Server
{
    /// <summary>Collection helpers of the Active BOM editor.</summary>
    public static class CollectionExtensions
    {
        /// <summary>Replaces the content of the collection (nothing happens when it is the same).</summary>
        public static bool Assign<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            return Melnotro.BOM.CollectionExtensions.Assign(collection, items);
        }

        /// <summary>Whether both dictionaries hold the same keys with the same values.</summary>
        public static bool ContentEquals<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, IDictionary<TKey, TValue> other)
        {
            return dictionary.Count == other.Count
                   && dictionary.All(p => other.TryGetValue(p.Key, out var value) && EqualityComparer<TValue>.Default.Equals(p.Value, value));
        }

        /// <summary>The item as an array of one.</summary>
        public static T[] YieldToArray<T>(this T item)
        {
            return new[] { item };
        }
    }
}
