/*
 * Keeps a mutable list of part choices behind the part-choice collection interface, forwarding
 * each member to one inner List. Sort without arguments applies the default part-choice comparer,
 * and Update hands the new items to Assign.
 */
using Melnotro.BOM;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace Melnotro.BOM.Catalog
{
    internal sealed class BomPartChoiceCollection : IBomPartChoiceCollection
    {
        /// <summary>
        /// Keeps insertion order until sorted; Add accepts duplicates and nulls.
        /// </summary>
        private readonly List<IBomPartChoice> items = new List<IBomPartChoice>();

        public int Count => items.Count;

        public bool IsReadOnly => false;

        public void Add(IBomPartChoice item) => items.Add(item);

        public void Clear() => items.Clear();

        public bool Contains(IBomPartChoice item) => items.Contains(item);

        public void CopyTo(IBomPartChoice[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

        public bool Remove(IBomPartChoice item) => items.Remove(item);

        public IEnumerator<IBomPartChoice> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();

        /// <summary>
        /// List.Sort is unstable, so choices that compare equal may change places.
        /// </summary>
        public void Sort() => Sort(BomPartChoiceComparer.Default);

        public void Sort(System.Collections.Generic.IComparer<IBomPartChoice> comparer) => items.Sort(comparer);

        public bool Update(IEnumerable<IBomPartChoice> updateItems, bool compareBeforeUpdate = false)
        {
            items.Assign(updateItems);
            return true;
        }
    }
}
