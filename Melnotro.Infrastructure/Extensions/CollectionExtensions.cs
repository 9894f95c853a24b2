using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.Infrastructure.Extensions
{
    public static class CollectionExtensions
    {
        public static TValue GetOrDefault<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue)) =>
            key != null && dictionary != null && dictionary.TryGetValue(key, out var value) ? value : defaultValue;

        public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue)) =>
            key != null && dictionary != null && dictionary.TryGetValue(key, out var value) ? value : defaultValue;

        public static TValue GetOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue)) =>
            key != null && dictionary != null && dictionary.TryGetValue(key, out var value) ? value : defaultValue;

        public static TValue GetOrDefault<TKey, TValue>(this IReadOnlyHashedCollection<TKey, TValue> collection, TKey key, TValue defaultValue = default(TValue)) =>
            key != null && collection != null && collection.TryGetByKey(key, out var value) ? value : defaultValue;

        /// <summary>The value of the key; throws <see cref="KeyNotFoundException"/> when there is none.</summary>
        public static TValue GetByKey<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary, TKey key) =>
            dictionary.TryGetValue(key, out var value) ? value : throw new KeyNotFoundException($"The key '{key}' is not present.");

        public static int FirstIndexWhere<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>The index of the first item that matches the predicate of the item and its index, or -1.</summary>
        public static int FirstIndexWhere<T>(this IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            int index = 0;
            foreach (var item in source)
            {
                if (predicate(item, index))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>The index of the last item that matches the predicate of the item and its index, or -1.</summary>
        public static int LastIndexWhere<T>(this IEnumerable<T> source, Func<T, int, bool> predicate)
        {
            int index = 0, found = -1;
            foreach (var item in source)
            {
                if (predicate(item, index))
                    found = index;
                index++;
            }
            return found;
        }

        public static int LastIndexWhere<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0, found = -1;
            foreach (var item in source)
            {
                if (predicate(item))
                    found = index;
                index++;
            }
            return found;
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Add(item);
        }

        public static void Foreach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        /// <summary>Runs the action on each item with its position in the sequence.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in source)
                action(item, index++);
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();

        /// <summary>Disposes the disposable items, then empties the collection.</summary>
        public static void ClearAndDispose<T>(this ICollection<T> collection)
        {
            var items = collection.ToList();
            collection.Clear();
            foreach (var item in items.OfType<IDisposable>())
                item.Dispose();
        }

        /// <summary>
        /// Makes the target list hold, in the order of the source, one item per source item:
        /// matching items are kept and updated, the others are created; unmatched target items are
        /// removed (and passed to <paramref name="remove"/>).
        /// </summary>
        public static void SynchronizeWith<TSource, TTarget>(this IList<TTarget> target, IEnumerable<TSource> source,
            Func<TSource, TTarget, bool> match, Func<TSource, TTarget> create, Action<TTarget> remove = null, Action<TSource, TTarget> update = null)
        {
            Synchronize(target.ToList(), source, match, create, remove, update,
                index => target.RemoveAt(index), (index, item) => target.Insert(index, item),
                (from, to) => { var item = target[from]; target.RemoveAt(from); target.Insert(to, item); }, () => target.ToList());
        }

        public static void SynchronizeWith<TKey, TSource, TTarget>(this HashedCollection<TKey, TTarget> target, IEnumerable<TSource> source,
            Func<TSource, TTarget, bool> match, Func<TSource, TTarget> create, Action<TTarget> remove = null, Action<TSource, TTarget> update = null)
        {
            Synchronize(target.ToList(), source, match, create, remove, update,
                index => target.RemoveAt(index), (index, item) => target.Insert(index, item), (from, to) => target.Move(from, to), () => target.ToList());
        }

        /// <summary>Synchronizes a keyed collection with the values of a dictionary (kept in the dictionary order).</summary>
        public static void SynchronizeWith<TKey, TSource, TTarget>(this HashedCollection<TKey, TTarget> target, IDictionary<TKey, TSource> source,
            Func<TSource, TTarget, bool> match = null, Func<TSource, TTarget> create = null, Action<TTarget> remove = null, Action<TSource, TTarget> update = null)
        {
            target.SynchronizeWith<TKey, TSource, TTarget>(source.Values,
                match ?? ((src, dst) => target.KeySelector(dst).Equals(source.First(p => Equals(p.Value, src)).Key)),
                create ?? (src => (TTarget)(object)src), remove, update);
        }

        public static void SynchronizeWith<TKey, TSource, TTarget>(this HashedCollection<TKey, TTarget> target, IReadOnlyDictionary<TKey, TSource> source,
            Func<TSource, TTarget, bool> match = null, Func<TSource, TTarget> create = null, Action<TTarget> remove = null, Action<TSource, TTarget> update = null)
        {
            target.SynchronizeWith<TKey, TSource, TTarget>(source.Values,
                match ?? ((src, dst) => target.KeySelector(dst).Equals(source.First(p => Equals(p.Value, src)).Key)),
                create ?? (src => (TTarget)(object)src), remove, update);
        }

        public static void SynchronizeWith<TKey, TSource, TTarget>(this HashedCollection<TKey, TTarget> target, Dictionary<TKey, TSource> source,
            Func<TSource, TTarget, bool> match = null, Func<TSource, TTarget> create = null, Action<TTarget> remove = null, Action<TSource, TTarget> update = null) =>
            target.SynchronizeWith((IDictionary<TKey, TSource>)source, match, create, remove, update);

        public static void SynchronizeWith<TKey, TSource, TTarget>(this HashedCollection<TKey, TTarget> target, ObservableDictionary<TKey, TSource> source,
            Func<TSource, TTarget, bool> match = null, Func<TSource, TTarget> create = null, Action<TTarget> remove = null, Action<TSource, TTarget> update = null) =>
            target.SynchronizeWith((IDictionary<TKey, TSource>)source, match, create, remove, update);

        /// <summary>Makes the target list hold the items of the source, in the source order (items compared by Equals).</summary>
        public static void SynchronizeWith<T>(this IList<T> target, IEnumerable<T> source)
        {
            target.SynchronizeWith(source, (src, dst) => Equals(src, dst), src => src);
        }

        /// <summary>
        /// Synchronizes the list with the source and reports each item added or removed
        /// afterwards; without <paramref name="match"/> no item is kept (all are created anew).
        /// </summary>
        public static void SynchronizeWith<TSource, TTarget>(this IList<TTarget> target, IEnumerable<TSource> source,
            Func<TSource, TTarget, bool> match, Func<TSource, TTarget> create, Action<TTarget> remove, Action<TSource, TTarget> update,
            Action<TTarget> added, Action<TTarget> removed)
        {
            var before = target.ToList();
            target.SynchronizeWith(source, match ?? ((src, dst) => false), create, item => { remove?.Invoke(item); removed?.Invoke(item); }, update);
            foreach (var item in target.Where(i => !before.Contains(i)).ToList())
                added?.Invoke(item);
        }

        /// <summary>
        /// Synchronizes a keyed collection with the values of a dictionary and reports each change
        /// afterwards: an item added, removed, updated or moved to another position.
        /// </summary>
        public static void SynchronizeWith<TKey, TSource, TTarget>(this HashedCollection<TKey, TTarget> target, IDictionary<TKey, TSource> source,
            Func<TSource, TTarget, bool> match, Func<TSource, TTarget> create, Action<TTarget> remove, Action<TSource, TTarget> update,
            Action<TTarget> added, Action<TTarget> removed, Action<TTarget> updated, Action<TTarget> moved)
        {
            var before = target.ToList();
            target.SynchronizeWith(source, match, create, item => { remove?.Invoke(item); removed?.Invoke(item); },
                (src, dst) => { update?.Invoke(src, dst); if (before.Contains(dst)) updated?.Invoke(dst); });
            var kept = before.Where(target.Contains).ToList();
            var keptNow = target.Where(before.Contains).ToList();
            foreach (var item in target.Where(i => !before.Contains(i)).ToList())
                added?.Invoke(item);
            for (int i = 0; i < keptNow.Count; i++)
            {
                if (!Equals(keptNow[i], kept[i]))
                    moved?.Invoke(keptNow[i]);
            }
        }

        /// <summary>
        /// Makes the target dictionary hold the keys of the source: values of new keys are created
        /// (or taken as they are), values of kept keys are updated (or replaced when they do not
        /// match), and keys missing in the source are removed.
        /// </summary>
        public static void SynchronizeWith<TKey, TTarget, TSource>(this IDictionary<TKey, TTarget> target, IEnumerable<KeyValuePair<TKey, TSource>> source,
            Func<TSource, TTarget, bool> match = null, Func<TSource, TTarget> create = null, Action<TTarget> remove = null, Action<TSource, TTarget> update = null)
        {
            SynchronizeDictionary(target, source.ToList(),
                (key, src, dst) => match == null ? update != null || Equals(dst, src) : match(src, dst),
                (key, src) => create != null ? create(src) : (TTarget)(object)src,
                remove == null ? null : (key, dst) => remove(dst),
                update == null ? null : (key, src, dst) => update(src, dst));
        }

        /// <summary>
        /// Makes the target dictionary hold the keys of the source: entries that match are
        /// updated, the others are created; keys missing in the source are removed.
        /// </summary>
        public static void SynchronizeWith<TKey, TTarget, TSource>(this IDictionary<TKey, TTarget> target, IEnumerable<KeyValuePair<TKey, TSource>> source,
            Func<TKey, TSource, TTarget, bool> match, Func<TKey, TSource, TTarget> create, Action<TKey, TTarget> remove, Action<TKey, TSource, TTarget> update)
        {
            SynchronizeDictionary(target, (source ?? Enumerable.Empty<KeyValuePair<TKey, TSource>>()).ToList(), match, create, remove, update);
        }

        private static void SynchronizeDictionary<TKey, TTarget, TSource>(IDictionary<TKey, TTarget> target, List<KeyValuePair<TKey, TSource>> sourceList,
            Func<TKey, TSource, TTarget, bool> match, Func<TKey, TSource, TTarget> create, Action<TKey, TTarget> remove, Action<TKey, TSource, TTarget> update)
        {
            var keys = new HashSet<TKey>(sourceList.Select(p => p.Key));
            foreach (var key in target.Keys.Where(k => !keys.Contains(k)).ToList())
            {
                var old = target[key];
                target.Remove(key);
                remove?.Invoke(key, old);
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

        /// <summary>
        /// Runs an update of the list and returns the selection to restore: the selected item
        /// when it is still in the list, else the item at its former position, else null.
        /// </summary>
        public static T UpdateListAndRestoreSelection<T>(this IList<T> list, T selectedItem, Action update) where T : class
        {
            int index = selectedItem == null ? -1 : list.IndexOf(selectedItem);
            update();
            if (selectedItem != null && list.Contains(selectedItem))
                return selectedItem;
            if (index < 0 || list.Count == 0)
                return null;
            return list[Math.Min(index, list.Count - 1)];
        }

        private static void Synchronize<TSource, TTarget>(List<TTarget> existing, IEnumerable<TSource> source,
            Func<TSource, TTarget, bool> match, Func<TSource, TTarget> create, Action<TTarget> remove, Action<TSource, TTarget> update,
            Action<int> removeAt, Action<int, TTarget> insert, Action<int, int> move, Func<List<TTarget>> current)
        {
            var sourceList = source.ToList();
            var kept = new List<TTarget>();
            var pairs = new List<KeyValuePair<TSource, TTarget>>();
            foreach (var src in sourceList)
            {
                var found = existing.FirstOrDefault(dst => !kept.Contains(dst) && match(src, dst));
                bool isFound = existing.Any(dst => !kept.Contains(dst) && match(src, dst));
                if (isFound)
                    kept.Add(found);
                pairs.Add(new KeyValuePair<TSource, TTarget>(src, isFound ? found : default(TTarget)));
            }

            var items = current();
            for (int i = items.Count - 1; i >= 0; i--)
            {
                if (!kept.Contains(items[i]))
                {
                    var old = items[i];
                    removeAt(i);
                    remove?.Invoke(old);
                }
            }

            for (int i = 0; i < pairs.Count; i++)
            {
                var pair = pairs[i];
                if (kept.Contains(pair.Value) && pair.Value != null)
                {
                    int at = current().IndexOf(pair.Value);
                    if (at != i)
                        move(at, i);
                    update?.Invoke(pair.Key, pair.Value);
                }
                else
                {
                    var created = create(pair.Key);
                    insert(i, created);
                    update?.Invoke(pair.Key, created);
                }
            }
        }
    }
}
