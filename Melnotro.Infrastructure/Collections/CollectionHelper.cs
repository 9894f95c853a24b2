using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Infrastructure.Collections
{
    public static class CollectionHelper
    {
        /// <summary>
        /// The name under which a value held in an indexer (such as Properties["Name"]) is
        /// bound and annotated: "[Name]".
        /// </summary>
        public static string GetIndexerPropertyName(this string propertyName) => "[" + propertyName + "]";

        /// <summary>The indexer property name of the key (its text in brackets).</summary>
        public static string GetIndexerPropertyName(object key) => GetIndexerPropertyName(Convert.ToString(key, System.Globalization.CultureInfo.InvariantCulture));

        /// <summary>
        /// Tells whether the name is an indexer name ("[Name]" or "Path[Name]"), and gives the key.
        /// </summary>
        public static bool PropertyIsIndexer(this string propertyName, out string key)
        {
            key = null;
            if (string.IsNullOrEmpty(propertyName) || !propertyName.EndsWith("]"))
                return false;
            int start = propertyName.LastIndexOf('[');
            if (start < 0)
                return false;
            key = propertyName.Substring(start + 1, propertyName.Length - start - 2);
            return true;
        }

        /// <summary>A read-only view of a keyed collection as one of a base value type.</summary>
        public static IReadOnlyHashedCollection<TKey, TBase> AsGeneralizedReadOnlyHashedCollection<TKey, TValue, TBase>(this IReadOnlyHashedCollection<TKey, TValue> collection)
            where TValue : TBase =>
            collection == null ? null : new ConvertedReadOnlyHashedList<TKey, TValue, TBase>(collection, v => v, v => v is TValue);

        /// <summary>A read-only view of a keyed collection as one of a derived value type (items of other types are left out).</summary>
        public static IReadOnlyHashedCollection<TKey, TDerived> AsDerivedReadOnlyHashedCollection<TKey, TValue, TDerived>(this IReadOnlyHashedCollection<TKey, TValue> collection)
            where TDerived : TValue =>
            collection == null ? null : new ConvertedReadOnlyHashedList<TKey, TValue, TDerived>(collection, v => (TDerived)v, v => v is TDerived);

        public static IReadOnlyHashedList<TKey, TBase> AsGeneralizedReadOnlyHashedList<TKey, TValue, TBase>(this IReadOnlyHashedList<TKey, TValue> collection)
            where TValue : TBase =>
            collection == null ? null : new ConvertedReadOnlyHashedList<TKey, TValue, TBase>(collection, v => v, v => v is TValue);

        private sealed class ConvertedReadOnlyHashedList<TKey, TValue, TResult> : IReadOnlyHashedList<TKey, TResult>, IReadOnlyDictionary<TKey, TResult>
        {
            private readonly IReadOnlyHashedCollection<TKey, TValue> source;
            private readonly Func<TValue, TResult> convert;
            private readonly Func<object, bool> accepts;

            public ConvertedReadOnlyHashedList(IReadOnlyHashedCollection<TKey, TValue> source, Func<TValue, TResult> convert, Func<object, bool> accepts)
            {
                this.source = source;
                this.convert = convert;
                this.accepts = accepts;
            }

            private IEnumerable<TValue> Accepted => source.Where(v => accepts(v));

            public IReadOnlyDictionary<TKey, TResult> Dictionary => this;
            public IEnumerable<TKey> Keys => source.Dictionary.Where(p => accepts(p.Value)).Select(p => p.Key);
            public IEnumerable<TResult> Values => Accepted.Select(convert);
            public int Count => Accepted.Count();
            public TResult this[int index] => convert(Accepted.ElementAt(index));
            public TResult this[TKey key] => GetByKey(key);

            public bool ContainsKey(TKey key) => source.TryGetByKey(key, out var v) && accepts(v);
            public bool TryGetByKey(TKey key, out TResult value)
            {
                if (source.TryGetByKey(key, out var v) && accepts(v))
                {
                    value = convert(v);
                    return true;
                }
                value = default(TResult);
                return false;
            }
            public bool TryGetValue(TKey key, out TResult value) => TryGetByKey(key, out value);
            public TResult GetByKey(TKey key) => TryGetByKey(key, out var value) ? value : throw new KeyNotFoundException();
            public int IndexOf(TResult item) => Values.ToList().IndexOf(item);
            public int IndexByKey(TKey key) => Keys.ToList().IndexOf(key);
            public IEnumerator<TResult> GetEnumerator() => Values.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
            IEnumerator<KeyValuePair<TKey, TResult>> IEnumerable<KeyValuePair<TKey, TResult>>.GetEnumerator() =>
                source.Dictionary.Where(p => accepts(p.Value)).Select(p => new KeyValuePair<TKey, TResult>(p.Key, convert(p.Value))).GetEnumerator();
        }
    }
}
