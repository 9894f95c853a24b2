/*
 * A dictionary keyed by a pair of values wrapped in a Tuple, so a lookup matches only when both
 * parts are equal. The two-key getter throws KeyNotFoundException for a missing pair.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.ActiveBOM.Server.Common.Utils
{
    public class DictionaryEx<TKey1, TKey2, TValue> : Dictionary<Tuple<TKey1, TKey2>, TValue>
    {
        internal bool TryGetValue(TKey1 key1, TKey2 key2, out TValue value)
        {
            return base.TryGetValue(Tuple.Create(key1, key2), out value);
        }

        public TValue this[TKey1 key1, TKey2 key2]
        {
            get { return base[Tuple.Create(key1, key2)]; }
            set { base[Tuple.Create(key1, key2)] = value; }
        }
    }
}
