using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Infrastructure.Extensions
{
    public static class DictionarySynchronization
    {
        /// <summary>
        /// Makes the target dictionary hold the keys of the source: entries that match are
        /// updated, the others are created; keys missing in the source are removed.
        /// </summary>
        public static void SynchronizeWith<TKey, TTarget, TSource>(this IDictionary<TKey, TTarget> target, IEnumerable<KeyValuePair<TKey, TSource>> source,
            Func<TKey, TSource, TTarget, bool> match, Func<TKey, TSource, TTarget> create, Action<TKey, TTarget> remove, Action<TKey, TSource, TTarget> update)
        {
            var sourceList = (source ?? Enumerable.Empty<KeyValuePair<TKey, TSource>>()).ToList();
            foreach (var key in target.Keys.Where(k => !sourceList.Any(p => Equals(p.Key, k))).ToList())
            {
                var removed = target[key];
                target.Remove(key);
                remove?.Invoke(key, removed);
            }
            foreach (var pair in sourceList)
            {
                if (!target.TryGetValue(pair.Key, out var existing) || !match(pair.Key, pair.Value, existing))
                {
                    existing = create(pair.Key, pair.Value);
                    target[pair.Key] = existing;
                }
                update?.Invoke(pair.Key, pair.Value, existing);
            }
        }
    }
}
