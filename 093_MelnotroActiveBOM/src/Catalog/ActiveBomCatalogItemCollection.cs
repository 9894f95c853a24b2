/*
 * Holds a catalog's items in a list and serves them both as active BOM items and through the
 * general BOM catalog interfaces. The explicit general-interface members cast each argument to the
 * active type and forward to the public members. Lookups scan in list order and return the first
 * match or null. Assign rebuilds the contents through the owning catalog's factory rather than
 * keeping the source's objects. The same namespace block also defines a manufacturer link that
 * round-trips through a parameter list, a part-choice list that raises a change event, and rank
 * and equality comparers for part choices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melnotro.BOM;
using Melnotro.BOM.Catalog;
using Melnotro.BOM.Repository;
using Melnotro.BOM.Schema;

namespace Melnotro.ActiveBOM.Catalog
{
    internal sealed class ActiveBomCatalogItemCollection : IActiveBomCatalogItemCollection
    {
        /// <summary>
        /// Owning catalog; Find(component) reads its group check-parameter names and Assign uses
        /// its factory, so it must be non-null before either is called.
        /// </summary>
        private readonly IActiveBomCatalog catalog;
        private readonly List<IActiveBomCatalogItem> items = new List<IActiveBomCatalogItem>();

        public ActiveBomCatalogItemCollection(IActiveBomCatalog catalog)
        {
            this.catalog = catalog;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Clear()
        {
            items.Clear();
        }

        void ICollection<IActiveBomCatalogItem>.Add(IActiveBomCatalogItem item)
        {
            items.Add(item);
        }

        bool ICollection<IActiveBomCatalogItem>.Contains(IActiveBomCatalogItem item)
        {
            return items.Contains(item);
        }

        void ICollection<IActiveBomCatalogItem>.CopyTo(IActiveBomCatalogItem[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        bool ICollection<IActiveBomCatalogItem>.Remove(IActiveBomCatalogItem item)
        {
            return items.Remove(item);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public IEnumerator<IActiveBomCatalogItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Throws InvalidCastException unless the item also implements IActiveBomCatalogItem; the
        /// same holds for every explicit IBomCatalogItem member below that casts its argument.
        /// </summary>
        void ICollection<IBomCatalogItem>.Add(IBomCatalogItem item)
        {
            items.Add((IActiveBomCatalogItem)item);
        }

        bool ICollection<IBomCatalogItem>.Contains(IBomCatalogItem item)
        {
            return items.Contains((IActiveBomCatalogItem)item);
        }

        /// <summary>
        /// Copies element by element because List&lt;IActiveBomCatalogItem&gt;.CopyTo only accepts
        /// an IActiveBomCatalogItem[]; the target array needs Count free slots starting at
        /// arrayIndex.
        /// </summary>
        void ICollection<IBomCatalogItem>.CopyTo(IBomCatalogItem[] array, int arrayIndex)
        {
            for (int index = 0; index < items.Count; index++)
                array[arrayIndex + index] = items[index];
        }

        bool ICollection<IBomCatalogItem>.Remove(IBomCatalogItem item)
        {
            return items.Remove((IActiveBomCatalogItem)item);
        }

        IEnumerator<IBomCatalogItem> IEnumerable<IBomCatalogItem>.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public IActiveBomCatalogItem Find(long id)
        {
            return items.FirstOrDefault(item => item.Id == id);
        }

        /// <summary>
        /// Matches on UniqueId, which for an automatic vault item includes its alternative-group
        /// suffix; the comparison is ordinal string equality and the first match in list order
        /// wins.
        /// </summary>
        public IActiveBomCatalogItem Find(string uniqueId)
        {
            return items.FirstOrDefault(item => item.UniqueId == uniqueId);
        }

        /// <summary>
        /// Both the type and the id must match, so a vault item and an automatic item with the same
        /// id are told apart.
        /// </summary>
        public IActiveBomCatalogItem Find(string uniqueId, BomItemType itemType)
        {
            return items.FirstOrDefault(item => item.ItemType == itemType && item.UniqueId == uniqueId);
        }

        public IActiveBomCatalogItem Find(string uniqueId, string selectedParametersHash)
        {
            return items.FirstOrDefault(
                item => item.UniqueId == uniqueId && item.SelectedParametersHash == selectedParametersHash);
        }

        /// <summary>
        /// Locates the catalog item a repository component resolves to by matching the catalog item
        /// id plus a hash of the component's selected parameters, restricted to the catalog's
        /// check-parameter names.
        /// </summary>
        public IActiveBomCatalogItem Find(IBomRepositoryComponent component)
        {
            string itemUniqueId = component.GetCatalogItemUniqueId();
            string selectedParametersHash =
                component.GetSelectedParametersHash(catalog.GroupParameters.CheckParameterNames);
            string componentUniqueId = component.UniqueId;

            // A component without its own unique id can't be matched against alternative lists, so
            // it falls back to the plain id-and-hash lookup, which compares UniqueId rather than
            // UniqueIdOnly.
            if (string.IsNullOrWhiteSpace(componentUniqueId))
                return Find(itemUniqueId, selectedParametersHash);

            // Compares UniqueIdOnly instead of UniqueId, so an automatic vault item whose UniqueId
            // carries a "\group" suffix still matches the bare catalog item id.
            Func<IActiveBomCatalogItem, bool> matchItem =
                item =>
                    item.UniqueIdOnly == itemUniqueId && item.SelectedParametersHash == selectedParametersHash;

            // The first pass prefers a vault item that lists this component among its
            // alternatives. The fallback takes an automatic item or a vault item with no
            // alternatives, since && binds before ||. Example: with vault items A {C1,C2} and B {}
            // sharing id and hash, component C1 gets A while C3 gets B; A is never returned for
            // C3.
            return items.FirstOrDefault(
                       item =>
                           matchItem(item) && item.ItemType == BomItemType.Vault &&
                           item.AlternativeUniqueIds.Contains(componentUniqueId))
                   ?? items.FirstOrDefault(
                       item =>
                           matchItem(item) && (item.ItemType == BomItemType.Automatic
                                               || item.ItemType == BomItemType.Vault &&
                                               item.AlternativeUniqueIds.Count == 0));
        }

        /// <summary>
        /// IndexOf uses the items' default equality, so the result is the stored instance equal to
        /// the argument, which need not be the same object; it is null when absent.
        /// </summary>
        public IActiveBomCatalogItem Find(IActiveBomCatalogItem item)
        {
            int index = items.IndexOf(item);

            if (index < 0)
                return null;

            return items[index];
        }

        public IActiveBomCatalogItem Find(IActiveBomCatalogItem item, IEqualityComparer<IActiveBomCatalogItem> comparer)
        {
            return items.FirstOrDefault(i => comparer.Equals(i, item));
        }

        public IActiveBomCatalogItem Find(Func<IActiveBomCatalogItem, bool> predicate)
        {
            return items.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Calls Equals on each stored item with the argument; the result is always a list, empty
        /// when nothing matches.
        /// </summary>
        public IEnumerable<IActiveBomCatalogItem> FindAll(IActiveBomCatalogItem item)
        {
            return items.FindAll(i => i.Equals(item));
        }

        public IEnumerable<IActiveBomCatalogItem> FindAll(IActiveBomCatalogItem item,
                                                          IEqualityComparer<IActiveBomCatalogItem> comparer)
        {
            return items.FindAll(i => comparer.Equals(i, item));
        }

        IBomCatalogItem IBomCatalogItemCollection.Find(string uniqueId)
        {
            return Find(uniqueId);
        }

        IBomCatalogItem IBomCatalogItemCollection.Find(long id)
        {
            return Find(id);
        }

        IBomCatalogItem IBomCatalogItemCollection.Find(string uniqueId, string selectedParametersHash)
        {
            return Find(uniqueId, selectedParametersHash);
        }

        IBomCatalogItem IBomCatalogItemCollection.Find(IBomRepositoryComponent component)
        {
            return Find(component);
        }

        IBomCatalogItem IBomCatalogItemCollection.Find(IBomCatalogItem item)
        {
            return Find((IActiveBomCatalogItem)item);
        }

        /// <summary>
        /// The comparer is cast too, so it must also implement
        /// IEqualityComparer&lt;IActiveBomCatalogItem&gt;, or the cast throws.
        /// </summary>
        IBomCatalogItem IBomCatalogItemCollection.Find(IBomCatalogItem item, IEqualityComparer<IBomCatalogItem> comparer)
        {
            return Find((IActiveBomCatalogItem)item, (IEqualityComparer<IActiveBomCatalogItem>)comparer);
        }

        IEnumerable<IBomCatalogItem> IBomCatalogItemCollection.FindAll(IBomCatalogItem item)
        {
            return FindAll((IActiveBomCatalogItem)item);
        }

        IEnumerable<IBomCatalogItem> IBomCatalogItemCollection.FindAll(IBomCatalogItem item,
                                                                       IEqualityComparer<IBomCatalogItem> comparer)
        {
            return FindAll((IActiveBomCatalogItem)item, (IEqualityComparer<IActiveBomCatalogItem>)comparer);
        }

        /// <summary>
        /// Replaces all contents with fresh items that this collection's catalog factory builds
        /// from each source item, so the copies belong to this catalog. A factory result of null is
        /// dropped, which can leave Count below the source's.
        /// </summary>
        public void Assign(IActiveBomCatalogItemCollection other)
        {
            items.Clear();
            foreach (IActiveBomCatalogItem catalogItem in other)
            {
                IActiveBomCatalogItem item = catalog.Factory.CreateItem(catalog, catalogItem);
                if (item != null)
                    items.Add(item);
            }
        }

        public void CopyFrom(IActiveBomCatalogItemCollection source)
        {
            Assign(source);
        }

        /// <summary>
        /// Reverses direction: the destination rebuilds itself from this collection through its own
        /// Assign.
        /// </summary>
        public void CopyTo(IActiveBomCatalogItemCollection destination)
        {
            destination.AsCopyable().Assign(this);
        }
    }

    #region Implementation

    internal sealed class ActiveBomManufacturerLink : ManufacturerLink, IExportableImportable<IParameterList>
    {
        #region ParamName class

        /// <summary>
        /// Parameter-list keys read by ImportFrom and written by ExportTo.
        /// </summary>
        private static class ParamName
        {
            public const string Manufacturer = "Manufacturer";
            public const string Mpn = "MPN";
        }

        #endregion



        #region Constructors

        /// <summary>
        /// Defaults to no manufacturer name, no part number, and persistent.
        /// </summary>
        public ActiveBomManufacturerLink()
            : this(null, null, true)
        {
        }

        public ActiveBomManufacturerLink(string manufacturerName, string manufacturerPartNumber, bool persistent)
            : base(manufacturerName, manufacturerPartNumber, persistent)
        {
        }

        #endregion



        #region Operations

        /// <summary>
        /// Missing keys yield empty strings, not null.
        /// </summary>
        public void ImportFrom(IParameterList parameters)
        {
            ManufacturerName = parameters.Get(ParamName.Manufacturer, "");
            ManufacturerPartNumber = parameters.Get(ParamName.Mpn, "");
        }

        public void ExportTo(IParameterList parameters)
        {
            parameters.Set(ParamName.Manufacturer, ManufacturerName);
            parameters.Set(ParamName.Mpn, ManufacturerPartNumber);
        }

        #endregion
    }

    /// <summary>
    /// Part-choice list that notifies subscribers through CollectionChanged when an Add or a
    /// successful Remove changes it.
    /// </summary>
    internal sealed class ActiveBomPartChoiceCollection : IActiveBomPartChoiceCollection
    {
        private readonly List<IActiveBomPartChoice> items = new List<IActiveBomPartChoice>();

        public int Count
        {
            get { return items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Clear()
        {
            items.Clear();
        }

        void ICollection<IActiveBomPartChoice>.Add(IActiveBomPartChoice item)
        {
            items.Add(item);
            OnCollectionChanged();
        }

        bool ICollection<IActiveBomPartChoice>.Contains(IActiveBomPartChoice item)
        {
            return items.Contains(item);
        }

        void ICollection<IActiveBomPartChoice>.CopyTo(IActiveBomPartChoice[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// The event fires only when an item was actually removed, so removing an absent choice is
        /// silent.
        /// </summary>
        bool ICollection<IActiveBomPartChoice>.Remove(IActiveBomPartChoice item)
        {
            bool removed = items.Remove(item);
            if (removed)
                OnCollectionChanged();
            return removed;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public IEnumerator<IActiveBomPartChoice> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        void ICollection<IBomPartChoice>.Add(IBomPartChoice item)
        {
            items.Add((IActiveBomPartChoice)item);
            OnCollectionChanged();
        }

        bool ICollection<IBomPartChoice>.Contains(IBomPartChoice item)
        {
            return items.Contains((IActiveBomPartChoice)item);
        }

        void ICollection<IBomPartChoice>.CopyTo(IBomPartChoice[] array, int arrayIndex)
        {
            for (int index = 0; index < items.Count; index++)
                array[arrayIndex + index] = items[index];
        }

        bool ICollection<IBomPartChoice>.Remove(IBomPartChoice item)
        {
            bool removed = items.Remove((IActiveBomPartChoice)item);
            if (removed)
                OnCollectionChanged();
            return removed;
        }

        IEnumerator<IBomPartChoice> IEnumerable<IBomPartChoice>.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        /// <summary>
        /// Orders in place with BomPartChoiceComparer.Default; List.Sort is unstable, so choices
        /// that compare equal may change their relative order.
        /// </summary>
        public void Sort()
        {
            Sort(BomPartChoiceComparer.Default);
        }

        public void Sort(IComparer<IActiveBomPartChoice> comparer)
        {
            items.Sort(comparer);
        }

        /// <summary>
        /// A comparer of the base interface is accepted because IComparer&lt;T&gt; is
        /// contravariant, so an IComparer&lt;IBomPartChoice&gt; serves as an
        /// IComparer&lt;IActiveBomPartChoice&gt;.
        /// </summary>
        public void Sort(IComparer<IBomPartChoice> comparer)
        {
            items.Sort(comparer);
        }

        public event EventHandler CollectionChanged;

        /// <summary>
        /// Raises the event with this as sender and EventArgs.Empty, and does nothing when there
        /// are no subscribers.
        /// </summary>
        public void OnCollectionChanged()
        {
            if (CollectionChanged != null)
                CollectionChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Orders part choices with a wrapped Comparison after handling identity and nulls; only the
    /// Rank instance is exposed, and it is built once on first use.
    /// </summary>
    internal sealed class ActiveBomPartChoiceComparer : IComparer<IActiveBomPartChoice>
    {
        private static readonly Lazy<IComparer<IActiveBomPartChoice>> rankComparer =
            new Lazy<IComparer<IActiveBomPartChoice>>(() => new ActiveBomPartChoiceComparer(RankComparison));

        private readonly Comparison<IActiveBomPartChoice> comparison;

        private ActiveBomPartChoiceComparer(Comparison<IActiveBomPartChoice> comparison)
        {
            this.comparison = comparison;
        }

        public static IComparer<IActiveBomPartChoice> Rank
        {
            get { return rankComparer.Value; }
        }

        /// <summary>
        /// The same reference gives 0, and null sorts before any non-null choice, so the wrapped
        /// comparison never receives null.
        /// </summary>
        public int Compare(IActiveBomPartChoice x, IActiveBomPartChoice y)
        {
            if (x == y)
                return 0;

            if (x == null)
                return -1;

            if (y == null)
                return 1;

            return comparison(x, y);
        }

        /// <summary>
        /// A choice without a rank counts as rank 3, so it sorts after ranks 1 and 2 and ties with
        /// rank 3. Example: rank 1 against an unranked choice gives 1 - 3 = -2, putting the ranked
        /// choice first.
        /// </summary>
        private static int RankComparison(IActiveBomPartChoice x, IActiveBomPartChoice y)
        {
            int xRank = x.HasRank() ? x.Rank : 3;
            int yRank = y.HasRank() ? y.Rank : 3;
            return xRank - yRank;
        }
    }

    /// <summary>
    /// Two part choices are equal when they share a PartChoiceType and are also equal under
    /// BomPartChoiceEqualityComparer.Default.
    /// </summary>
    internal sealed class ActiveBomPartChoiceEqualityComparer : IEqualityComparer<IActiveBomPartChoice>
    {
        private static readonly Lazy<IEqualityComparer<IActiveBomPartChoice>> defaultComparer =
            new Lazy<IEqualityComparer<IActiveBomPartChoice>>(() => new ActiveBomPartChoiceEqualityComparer());

        private static readonly Lazy<IEqualityComparer<IBomPartChoice>> bomPartChoiceComparer =
            new Lazy<IEqualityComparer<IBomPartChoice>>(() => BomPartChoiceEqualityComparer.Default);

        private ActiveBomPartChoiceEqualityComparer()
        {
        }

        public static IEqualityComparer<IActiveBomPartChoice> Default
        {
            get { return defaultComparer.Value; }
        }

        /// <summary>
        /// The same reference or two nulls give true and a single null gives false; a differing
        /// PartChoiceType returns false before the base comparer runs.
        /// </summary>
        bool IEqualityComparer<IActiveBomPartChoice>.Equals(IActiveBomPartChoice x, IActiveBomPartChoice y)
        {
            if (x == y)
                return true;

            if (x == null || y == null)
                return false;

            if (x.PartChoiceType != y.PartChoiceType)
                return false;

            return BomPartChoiceComparer.Equals(x, y);
        }

        /// <summary>
        /// XORs the type's hash with the base comparer's hash, so choices equal under Equals share
        /// a hash as long as the base comparer's hash agrees with its own Equals; null hashes to 0.
        /// </summary>
        int IEqualityComparer<IActiveBomPartChoice>.GetHashCode(IActiveBomPartChoice obj)
        {
            if (obj == null)
                return 0;

            return obj.PartChoiceType.GetHashCode() ^ BomPartChoiceComparer.GetHashCode(obj);
        }

        private static IEqualityComparer<IBomPartChoice> BomPartChoiceComparer
        {
            get { return bomPartChoiceComparer.Value; }
        }
    }

    #endregion
}
