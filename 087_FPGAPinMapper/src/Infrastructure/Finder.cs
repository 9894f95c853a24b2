/*
 * Builds a dictionary from the items once, using a key selector, so Find can look items up by key
 * and return null when a key is absent.
 */
using System;
using System.Collections.Generic;

namespace FPGA.PinMapper.Infrastructure
{
    public class Finder<TItem, TKey>
        where TItem : class
    {
        private readonly Dictionary<TKey, TItem> items = new Dictionary<TKey, TItem>();

        public Finder(IEnumerable<TItem> items, Func<TItem, TKey> getKey)
        {
            foreach (var item in items)
            {
                var key = getKey(item);
                // On a repeated key the first item is kept, and a message is shown for each later
                // duplicate.
                if (this.items.ContainsKey(key))
                {
                    Messages.RepeatedItemWasFoundWarn("" + key);
                    continue;
                }
                this.items.Add(key, item);
            }
        }

        public TItem Find(TKey key)
        {
            return items.TryGetValue(key, out var item) ? item : null;
        }
    }
}
