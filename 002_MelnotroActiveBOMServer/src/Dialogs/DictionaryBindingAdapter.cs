/*
 * Wraps a dictionary in a read-only indexer that returns default, such as null, for absent keys
 * instead of throwing, for use in bindings.
 */
using System.Collections.Generic;

namespace Melnotro.ActiveBOM.Server.Dialogs
{
    public class DictionaryBindingAdapter<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> dictionary;

        public DictionaryBindingAdapter(IDictionary<TKey, TValue> dictionary)
        {
            this.dictionary = dictionary;
        }

        public TValue this[TKey key] => dictionary.TryGetValue(key, out TValue value) ? value : default(TValue);
    }
}
