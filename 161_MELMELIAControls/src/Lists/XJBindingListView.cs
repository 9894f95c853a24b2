using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using MELMELIA.Common;

namespace MELMELIA.Controls.Lists
{
    /// <summary>
    /// Provides sorting, filtering and searching capabilities to a list of items, as well as change notification
    /// (i.e. if an item is added, deleted or updated) thread-safe in both cases.
    /// XJBindingListView maintains a full list of all items, and a visible list of the items that are included by
    /// the filter, in sorted order. As items are added, modified and removed from the XJBindingListView, these
    /// changes are applied to both lists.
    /// </summary>
    /// <typeparam name="T">The type of object being added to the list (must be a class)</typeparam>
    public class XJBindingListView<T> : IBindingListView, IEnumerable<T> where T : class
    {
        /// <summary>
        /// It's not possible to provide a property-specific event, so this event is the same as that defined by the IBindingList
        /// implementation. Consumers should check the arguments to determine which property has been changed.
        /// </summary>
        public event ListChangedEventHandler ListChanged;

        public bool AllowEdit => true;
        public bool AllowRemove => true;
        /// <summary>
        /// Read without taking SyncRoot, so a count taken here can be stale by the time an index
        /// based on it is used.
        /// </summary>
        public int Count => m_visibleList.Count;
        public object this[int index]
        {
            get
            {
                lock (SyncRoot)
                {
                    ThrowIfIndexOutsideVisibleList(index);
                    return m_visibleList[index];
                }
            }
            set
            {
                lock (SyncRoot) // A compound operation, which goes across two separate lists
                {
                    // Only positions inside the visible list are valid here; the index one past
                    // the end is refused because nothing is being inserted.
                    ThrowIfIndexOutsideVisibleList(index);

                    // Check if the new value fits the current filter
                    if (m_filter.IsItemIncludedByFilter((T)value))
                    {
                        // Update both lists
                        int unfilteredIndex = m_fullList.IndexOf(m_visibleList[index]);
                        // The visible slot is overwritten before the full list, so the full-list
                        // index must be looked up first while the old item is still in the visible
                        // list.
                        m_visibleList[index] = (T)value;
                        // Writing into the BindingList raises its own ListChanged, which runs
                        // FullListChanged under the same lock; the new item already passes the
                        // filter, so that handler does nothing further.
                        m_fullList[unfilteredIndex] = (T)value;

                        // If sorted, we need to remove the current sort because it's no longer valid - do this last since the
                        // RemoveSort function fires a listChanged event, ensuring that the new item is in the correct position when a
                        // list change event is consumed. If unsorted, we can just fire a change notification.
                        if (IsSorted) RemoveSort(); 
                        else FireListChangedEvent(ListChangedType.ItemChanged, index);
                    }
                    else
                    {
                        // An item that fails the filter cannot sit in the visible list, so
                        // replacing with it is refused instead of silently dropping it.
                        throw new ArgumentException("The replacement item does not match the current filter.");
                    }
                }
            }
        }


        public bool IsFixedSize => false;
        public bool IsReadOnly => false;

        /// <summary>
        /// Reports true because every member that touches both lists takes SyncRoot, but the
        /// enumerators and Count are not covered by it.
        /// </summary>
        public bool IsSynchronized => true;

        public object SyncRoot { get; } = new object();

        public bool SupportsChangeNotification => true;


        // The full list always holds all items added to this class, whether they have been filtered or not
        private readonly BindingList<T> m_fullList = new BindingList<T>();

        // The m_visibleList holds sorted items, and will always hold a copy of the items that match the
        // current filter. If there is no filter, it will always contain a reference to all items added to this class.
        private readonly List<T> m_visibleList = new List<T>();

        // The filter applied to this class. Only items that meet the filter will be held in m_visibleList.
        private readonly XJBindingListViewFilter<T> m_filter = new XJBindingListViewFilter<T>();


        // List constructors

        public XJBindingListView()
        {
            // The full list is a BindingList so that property changes raised by items reach
            // FullListChanged and move them in or out of the visible list.
            m_fullList.ListChanged += FullListChanged;
        }
        
        public XJBindingListView(IEnumerable<T> initialItems)
            : this()
        {
            Guard.AgainstNull(initialItems, nameof(initialItems));
            AddRange(initialItems);
        }


        // Standard List methods

        public int Add(object item)
        {
            T newItem = (T)item;
            // An item rejected by the filter is stored only in the full list, so it
            // reappears when the filter is later changed or removed.
            if (!m_filter.IsItemIncludedByFilter(newItem))
            {
                lock (SyncRoot) m_fullList.Add(newItem);
                return -1;
            }

            int indexOfNewItem;
            lock (SyncRoot) // Adding an item go across two separate lists
            {
                // The position is worked out before either list changes, so the sorted search only
                // ever sees items already in the visible list.
                indexOfNewItem = GetNewItemIndex(newItem);
                m_fullList.Add(newItem);
                m_visibleList.Insert(indexOfNewItem, newItem);

                // Raised while the lock is still held, so handlers see both lists already updated;
                // a handler that waits on another thread which needs SyncRoot will deadlock.
                FireListChangedEvent(ListChangedType.ItemAdded, indexOfNewItem);
            }
            return indexOfNewItem;
        }

        public void AddRange(IEnumerable<T> items)
        {
            Guard.AgainstNull(items, nameof(items));
            foreach (T newItem in items) Add(newItem);
        }

        public void Clear()
        {
            // Create new collection to avoid invalidating any current enumerator/s
            lock (SyncRoot) // Clearing items is done across two separate lists
            {
                // A snapshot is taken because the visible list is emptied while it is being
                // walked.
                List<T> oldItems = new List<T>(m_visibleList);
                foreach (T item in oldItems)
                {
                    m_visibleList.Remove(item);
                    // Only visible items are cleared; items hidden by the current filter stay in
                    // the full list and come back when the filter is relaxed.
                    if (m_fullList.Contains(item)) m_fullList.Remove(item);
                }
                // An already empty list raises no Reset, so clearing twice notifies once.
                if (oldItems.Any()) FireListChangedEvent(ListChangedType.Reset, -1);
            }
        }

        public bool Contains(object item)
        {
            lock (SyncRoot) // Checking items is done on the m_visibleList
            {
                return m_visibleList.Contains((T)item);
            }
        }

        public void CopyTo(Array array, int startingIndex)
        {
            Guard.AgainstNull(array, nameof(array));
            Guard.AgainstNegative(startingIndex, nameof(startingIndex));

            lock (SyncRoot) // Checking items is done on the m_visibleList
            {
                // Example: an array of length 10 with startingIndex 7 has room for 3 items, so a
                // visible count of 4 is refused before anything is written.
                if (array.Length - startingIndex < m_visibleList.Count)
                {
                    throw new ArgumentException("There is insufficient space available in the array.", nameof(array));
                }

                foreach (T item in m_visibleList)
                    array.SetValue(item, startingIndex++);
            }
        }

        public IEnumerator GetEnumerator()
        {
            // The enumerator is returned without the lock; adding or removing items while it is in
            // use makes List<T> throw on the next MoveNext.
            return m_visibleList.GetEnumerator();
        }
        
        // Used by functions needing a list of all items before filtering was applied
        
        public List<T> GetUnfilteredItems()
        {
            lock (SyncRoot) // The m_fullList is being used to obtain items, so we need to lock here.
            {
                // A copy is returned so callers can walk it while the view keeps changing.
                return m_fullList.ToList();
            }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return m_visibleList.GetEnumerator();
        }

        public int IndexOf(object item)
        {
            lock (SyncRoot) // Finding items is done on the m_visibleList
            {
                return m_visibleList.IndexOf((T)item);
            }
        }

        public void Insert(int index, object item)
        {
            T newItem = (T)item;
            if (m_filter.IsItemIncludedByFilter(newItem))
            {
                lock (SyncRoot) // Inserting an item go across two separate lists
                {
                    // Here the index equal to Count is allowed, meaning append at the end.
                    ThrowIfIndexOutsideVisibleList(index, true);
                    m_visibleList.Insert(index, newItem);
                    m_fullList.Add(newItem);
                    // A caller-chosen position can break the sort order, so the view stops
                    // claiming to be sorted while SortDescriptions is left as it was.
                    IsSorted = false;
                    FireListChangedEvent(ListChangedType.ItemAdded, index);
                }
            }
            else
            {
                lock (SyncRoot) m_fullList.Add(newItem);
            }
        }

        public void Remove(object item)
        {
            lock (SyncRoot) // Removing an item can go across two separate lists
            {
                var deletedItem = (T)item;
                // IndexOf returns -1 for an item not in the visible list, and the private Remove
                // then does nothing, so hidden items cannot be removed through this call.
                Remove(deletedItem, m_visibleList.IndexOf(deletedItem));
            }
        }

        public void RemoveAt(int index)
        {
            lock (SyncRoot) // Removing an item can go across two separate lists
            {
                ThrowIfIndexOutsideVisibleList(index);
                Remove(m_visibleList[index], index);
            }
        }

        private void Remove(T itemToRemove, int indexOfExistingItem)
        {
            lock (SyncRoot) // Removing an item can go across two separate lists
            {
                // An item that is not visible is left untouched in both lists and raises no event.
                if (indexOfExistingItem == -1) return;

                m_visibleList.Remove(itemToRemove);
                m_fullList.Remove(itemToRemove);

                // The index reported is the position before removal, as ListChanged consumers
                // expect for ItemDeleted.
                FireListChangedEvent(ListChangedType.ItemDeleted, indexOfExistingItem);
            }
        }


        /// <summary>
        /// Respond to the m_fullList being updated. We need to check the m_visibleList to see if the same item should be
        /// updated or removed in the m_visibleList that is updated or removed in the m_fullList.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FullListChanged(object sender, ListChangedEventArgs e)
        {
            // Only in-place item changes matter here; adds and removes on the full list are
            // already applied to the visible list by the callers.
            if (e.ListChangedType != ListChangedType.ItemChanged) return;

            lock (SyncRoot) // Updating an item accesses two separate lists
            {
                // Looking the item up by NewIndex assumes the full list has not changed since the
                // event was raised; this holds because every change to it is made under the same
                // lock.
                T item = m_fullList[e.NewIndex];

                // If the filter is being applied and the item is not included in an existing filter, then modify the
                // m_visibleList to match the m_fullList.
                if (m_visibleList.Contains(item) && !m_filter.IsItemIncludedByFilter(item))
                {
                    int index = m_visibleList.IndexOf(item);
                    // When an edited item stops matching the filter it leaves the visible list but
                    // stays in the full list.
                    m_visibleList.RemoveAt(index);
                    FireListChangedEvent(ListChangedType.ItemDeleted, index);
                }
                else if (!m_visibleList.Contains(item) && m_filter.IsItemIncludedByFilter(item))
                {
                    // An edited item that now matches is placed at its sorted position, or at the
                    // end if the view is unsorted.
                    int indexOfNewItem = GetNewItemIndex(item);
                    m_visibleList.Insert(indexOfNewItem, item);
                    FireListChangedEvent(ListChangedType.ItemAdded, indexOfNewItem);
                }
            }
        }

        private void ThrowIfIndexOutsideVisibleList(int index, bool allowNewItemIndex = false)
        {
            // Example: with 3 visible items, the valid indexes are 0 to 2, or 0 to 3 when
            // allowNewItemIndex is true.
            if (index < 0 || index > m_visibleList.Count - (allowNewItemIndex ? 0 : 1))
            {
                throw new ArgumentOutOfRangeException(nameof(index), "The index was outside the bounds of the list.");
            }
        }

        private void FireListChangedEvent(ListChangedType type, int index)
        {
            // Handlers run on the calling thread, while SyncRoot is held.
            ListChanged?.Invoke(this, new ListChangedEventArgs(type, index));
        }

        private int GetNewItemIndex(T newItem)
        {
            // Linear scan: each sorted add costs one comparison per visible item, so adding n
            // items one by one into a sorted view costs about n²/2 comparisons.
            int indexOfNewItem = 0;
            if (IsSorted)
            {
                // A new comparer is built on every call, which checks all sort properties again
                // each time.
                IComparer<T> comparer = new ItemComparer(SortDescriptions);
                foreach (T item in m_visibleList)
                {
                    // This will place the new item before an existing item that is equal
                    if (comparer.Compare(newItem, item) <= 0) break;
                    // The scan stops at the first item that is not smaller, so the new item goes
                    // before any equal items. Example: adding 5 to [3, 5, 7] gives index 1.
                    indexOfNewItem++;
                }
            }
            else indexOfNewItem = m_visibleList.Count; // Insert at the end if not sorted
            return indexOfNewItem;
        }


        // IBindingList's Members - sections not already implemented above.
        // All operations nested in locks since resources other than the visible list accessed only in locked operations.

        // XJBindingListView does not support live indexing or AddNew.

        public void AddIndex(PropertyDescriptor property)
        {
            // Not supported. XJBindingListView is already always live indexed.
        }

        /// <summary>
        /// Left empty because the interface requires it and nothing needs to be done.
        /// </summary>
        public void RemoveIndex(PropertyDescriptor property)
        {
            // Not supported. XJBindingListView is already always live indexed.
        }


        public bool AllowNew => false;

        /// <summary>
        /// Throws instead of returning null, because AllowNew is false and grids should not call
        /// this method.
        /// </summary>
        public object AddNew()
        {
            throw new InvalidOperationException("The AllowNew property is set to False.");
        }


        // IBindingListView's Members - sections not already implemented above.
        // All operations nested in locks since resources other than the visible list accessed only in locked operations.

        public bool SupportsFiltering => true;

        public string Filter
        {
            // Reads without the lock; a setter on another thread can change the expression at any
            // moment.
            get { return m_filter.FilterExpression; }
            set
            {
                // This check runs outside the lock, so two threads that set the same new value can
                // both go on to rebuild the list.
                if (m_filter.FilterExpression == value) return;

                lock (SyncRoot)
                {
                    // Parsing happens before the visible list is rebuilt; a bad expression throws
                    // here and leaves both the old filter and the visible list as they were.
                    m_filter.FilterExpression = value;
                    ApplyFilter();

                    // ApplyFilter rebuilds the visible list in full-list order, so the sort has to
                    // be applied again or the view stays sorted by name only.
                    ReapplyAnyExistingSort(); // If we have a filter, we need to maintain the sort
                    FireListChangedEvent(ListChangedType.Reset, -1);
                }
            }
        }

        public void RemoveFilter()
        {
            // An empty expression lexes to no tokens, leaving no clauses, so every item passes.
            Filter = "";
        }

        /// <summary>
        /// Precondition: should be called inside a lock, since all underlying backing dependencies are modified without locking.
        /// Adds all the items in m_fullList to m_visibleList filtered by the current filter expression.
        /// </summary>
        private void ApplyFilter()
        {
            m_visibleList.Clear();
            // The visible list is rebuilt in full-list order, that is, the order items were added.
            m_visibleList.AddRange(m_fullList.Where(item => m_filter.IsItemIncludedByFilter(item)));
        }

        // XJBindingListView does not support multiple search properties.

        public bool SupportsSearching => true;

        public int Find(PropertyDescriptor property, object key)
        {
            Guard.AgainstNull(property, nameof(property));

            lock (SyncRoot) // Find the item in m_visibleList
            {
                // Uses object.Equals, so the key must be of the property's own type; for example
                // an int key never matches a long property. Returns -1 if there is no match.
                return m_visibleList.FindIndex(i => Equals(property.GetValue(i), key));
            }
        }


        public bool SupportsSorting => true;

        public bool IsSorted { get; private set; }

        public PropertyDescriptor SortProperty
        {
            get
            {
                // Null when no sort has been applied or after RemoveSort has cleared it.
                if (!(SortDescriptions?.Count > 0)) return null;
                return SortDescriptions[0].PropertyDescriptor;
            }
        }

        public ListSortDirection SortDirection
        {
            get
            {
                if (!(SortDescriptions?.Count > 0)) return ListSortDirection.Ascending;
                return SortDescriptions[0].SortDirection;
            }
        }

        public bool SupportsAdvancedSorting => true;

        public ListSortDescriptionCollection SortDescriptions { get; private set; }

        /// <summary>
        /// Only the first property is the one asked for; every other browsable comparable property
        /// is added after it as a tie-breaker, in the same direction.
        /// </summary>
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            Guard.AgainstNull(property, nameof(property));

            // Build a list of sorts, starting with the requested sort property.
            var sorts = new List<ListSortDescription>
            {
                new ListSortDescription(property, direction)
            };

            // Add any extra available on class, as per: http://www.tech-archive.net/Archive/DotNet/microsoft.public.dotnet.framework.windowsforms/2005-02/0206.html
            foreach (PropertyDescriptor availableProperty in TypeDescriptor.GetProperties(typeof(T)))
            {
                // Skip over the original property if specified, other properties that cannot be sorted on if available.
                // We also skip any that are not browsable as "You should be able to construct more restrictive collections of sorts   
                // than the underlying set of properties. This also protects against enormous recursive sorts that would fail because the property might   
                // support IComparable but there could be a tricky recursive structure inside" - [http://www.tech-archive.net/Archive/DotNet/microsoft.public.dotnet.framework.windowsforms/2005-02/0206.html]
                if (availableProperty != property && availableProperty.IsBrowsable && ItemComparer.IsComparablePropertyType(availableProperty.PropertyType))
                {
                    // Every extra key shares the requested direction, so a descending sort is
                    // descending on the tie-breakers as well.
                    sorts.Add(new ListSortDescription(availableProperty, direction));
                }
            }

            // Reaches the collection overload, which takes the lock; nothing above changes shared
            // state.
            ApplySort(new ListSortDescriptionCollection(sorts.ToArray()));
        }

        public void ApplySort(ListSortDescriptionCollection sorts)
        {
            Guard.AgainstNull(sorts, nameof(sorts));

            // Can't use InsertionSort here: http://stackoverflow.com/questions/2255462/does-c-sharp-list-sort-implement-an-insertion-sort
            lock (SyncRoot)
            {
                // The sort runs before SortDescriptions is set, so a property that cannot be
                // compared throws from the ItemComparer constructor and leaves the earlier sort in
                // place.
                ApplySortCore(sorts);
                SortDescriptions = sorts;
                IsSorted = true;
                // An empty view raises no Reset, but it still records the sort, so later adds are
                // placed in order.
                if (m_visibleList.Any()) FireListChangedEvent(ListChangedType.Reset, -1);
            }
        }

        /// <summary>
        /// Does not take SyncRoot; it is also called from the indexer setter while that lock is
        /// already held.
        /// </summary>
        public void RemoveSort()
        {
            bool wasSorted = IsSorted;
            // The visible list keeps its current order; only later inserts stop going into sorted
            // positions.
            SortDescriptions = null;
            IsSorted = false;
            if (wasSorted) FireListChangedEvent(ListChangedType.Reset, -1);
        }

        private void ApplySortCore(ListSortDescriptionCollection sorts)
        {
            // A null collection means there is no sort, so the visible order stays as it is.
            if (sorts == null) return;

            var comparer = new ItemComparer(sorts);
            var sortedItems = new List<T>(m_visibleList);
            // List.Sort is not stable, so items that are equal on every key may end up in any
            // order.
            sortedItems.Sort(comparer);

            m_visibleList.Clear();
            // The visible list is refilled in place rather than replaced, because it is readonly
            // and enumerators refer to this same instance.
            m_visibleList.AddRange(sortedItems);
        }

        private void ReapplyAnyExistingSort()
        {
            // Passes null when there is no sort, and ApplySortCore then does nothing.
            ApplySortCore(SortDescriptions); // Reapply the existing sort to keep results sorted as before.
        }

        /// <summary>
        /// Compares items using the ListSortDescriptionCollection passed into it. Will
        /// first compare using the left-most ListSortDescription and use latter descriptions
        /// to sort on secondary, tertiary etc. levels where there are matches.
        /// 
        /// Probably could use expression trees to make the comparison more efficient
        /// except that PropertyDescriptor gives us access to a property value directly.
        /// </summary>
        private class ItemComparer : IComparer<T>
        {

            // This cached generic method is used when comparing classes whose properties implement IComparable<T>
            // ([http://blogs.msdn.com/b/haibo_luo/archive/2005/12/09/501674.aspx])
            private static readonly MethodInfo m_openGenericComparableT =
                typeof(ItemComparer).GetMethod("CompareUsingIComparableT", BindingFlags.NonPublic | BindingFlags.Static);

            // We need a generic method per type, cache these per type
            private static readonly ConcurrentDictionary<Type, MethodInfo> m_cachedClosedGenericComparableT =
                new ConcurrentDictionary<Type, MethodInfo>();

            /// <summary>
            /// Null only when the comparer is built from a null collection; Compare then treats
            /// every pair as equal.
            /// </summary>
            private readonly ListSortDescriptionCollection m_sortDescriptionCollection;

            public ItemComparer(ListSortDescriptionCollection sortDescriptionCollection)
            {
                // Double-check that all sorts can be performed
                foreach (ListSortDescription sortDescription in sortDescriptionCollection)
                {
                    // Checked once up front, so an unsuitable property fails when the sort is
                    // applied rather than partway through sorting.
                    if (!IsComparablePropertyType(sortDescription.PropertyDescriptor.PropertyType))
                    {
                        throw new ArgumentException($"The requested sort property {sortDescription.PropertyDescriptor} " +
                            $"does not implement IComparable or a compatible IComparable<T> interface");
                    }
                }

                m_sortDescriptionCollection = sortDescriptionCollection;
            }

            public static bool IsComparablePropertyType(Type propertyType)
            {
                // MakeGenericType throws for types that cannot close IComparable<>, such as
                // pointer or by-ref types.
                var closedIComparableT = typeof(IComparable<>).MakeGenericType(propertyType);
                // Only checks the type's own interfaces, so IComparable<TBase> on a derived
                // property type is not accepted here.
                return propertyType.GetInterfaces().Any(i => i == typeof(IComparable) || i == closedIComparableT);
            }

            /// <summary>
            /// Null items are placed using only the first description's direction; the keys after
            /// it are not consulted.
            /// </summary>
            int IComparer<T>.Compare(T item1, T item2)
            {
                // Exit quickly if there are no sorts
                if ((m_sortDescriptionCollection?.Count ?? 0) == 0) return 0;

                int ret = 0;
                ListSortDirection direction = ListSortDirection.Ascending;

                if (item1 == null || item2 == null)
                {
                    // Null is less than an instance for sorting purposes, unless direction is descending. 
                    direction = m_sortDescriptionCollection[0].SortDirection;
                    // A non-null item1 against a null item2 gives -1 here, so ascending puts the
                    // non-null item first, which is the opposite of the comment above.
                    if (item1 != null) ret = -1;
                    else if (item2 != null) ret = 1;
                    else ret = 0;
                }
                else // Neither item is null, try sorting on each sort descriptor that's available
                {
                    foreach (ListSortDescription sortDescription in m_sortDescriptionCollection)
                    {
                        object value1 = sortDescription.PropertyDescriptor.GetValue(item1);
                        object value2 = sortDescription.PropertyDescriptor.GetValue(item2);
                        direction = sortDescription.SortDirection;
                        // The keys are tried left to right and the first difference decides; the
                        // direction used is the direction of the key that decided.
                        ret = ComparePropertyValues(value1, value2);
                        if (ret != 0) break;
                    }
                }

                // Flip the results if sorting by descending
                return ret * (direction == ListSortDirection.Descending ? -1 : 1);
            }

            private static int ComparePropertyValues(object propertyValue1, object propertyValue2)
            {
                // A null value sorts before any non-null value when ascending. A non-null value
                // compared with a null reaches CompareTo, which for IComparable types in the
                // framework returns a positive result.
                if (propertyValue1 == null) return propertyValue2 == null ? 0 : -1;

                // Use IComparable first
                if (propertyValue1 is IComparable comparable) return comparable.CompareTo(propertyValue2);

                // For IComparable<T> we need to call a generic method so invoke the cached
                // closed constructed (on T) generic method (or create one if necessary and cache it). We only
                // need one method per type (<T>) and we'll end up doing reflection on first use only.
                MethodInfo closedGenericComparableT =
                    m_cachedClosedGenericComparableT.GetOrAdd(
                        propertyValue1.GetType(),
                        t => m_openGenericComparableT.MakeGenericMethod(t));

                // Invoke wraps any exception from CompareTo in TargetInvocationException, and
                // List.Sort then wraps that in InvalidOperationException.
                return (int)closedGenericComparableT.Invoke(null, new object[] { propertyValue1, propertyValue2 });
            }

            // This generic method is used to invoke IComparable<T>'s CompareTo
            private static int CompareUsingIComparableT<TCompare>(TCompare a, TCompare b) where TCompare : IComparable<TCompare>
            {
                // The where constraint holds because IsComparablePropertyType checked the property
                // type; a runtime value whose own type is derived can still fail
                // MakeGenericMethod.
                return a.CompareTo(b);
            }
        }
    }
}
