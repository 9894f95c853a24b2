/*
 * Adds a sequence to any collection, using the bulk operation the concrete type offers where there
 * is one.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.Edp.SupplyChain.Contracts
{
    internal static class InternalExtensions
    {
        /// <summary>
        /// A null collection throws and null items do nothing. An ISet uses UnionWith, which drops
        /// duplicates: adding [a, b] to {a} gives {a, b}. Other collections receive each item
        /// through Add.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            if (items == null)
            {
                return;
            }

            if (collection is List<T>)
            {
                ((List<T>)collection).AddRange(items);
                return;
            }

            if (collection is ISet<T>)
            {
                ((ISet<T>)collection).UnionWith(items);
                return;
            }

            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
