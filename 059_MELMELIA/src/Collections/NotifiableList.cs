/*
 * Hides List<T>'s mutators with new so adds skip items already present and each change raises
 * ItemAdded or ItemRemoved. Bulk operations go through the single-item Add, Insert and Remove, so
 * every item raises its own event. Because these are hidden rather than overridden, calls made
 * through a List<T> or IList<T> reference reach the base methods and raise no events.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.Collections
{
	/// <summary>
	/// Simple List derivative that triggers ItemAdded and ItemRemoved events when items
	/// are added/removed from the collection.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class NotifiableUniqueList<T> : List<T>
	{
		public event EventHandler<NotifiableUniqueListEventArgs<T>> ItemAdded;

		public event EventHandler<NotifiableUniqueListEventArgs<T>> ItemRemoved;

		/// <summary>
		/// Adds the element to the collection only if it does not already exist.
		/// </summary>
		/// <param name="item"></param>
		public new void Add(T item)
		{
			// Contains is a linear scan with default equality, so each Add costs O(n).
			if (!Contains(item))
			{
				base.Add(item);
				ItemAdded?.Invoke(this, new NotifiableUniqueListEventArgs<T>(item));
			}
		}

		public new void AddRange(IEnumerable<T> collection)
		{
			collection.ForEach(item => Add(item));
		}

		public new void Clear()
		{
			// Removes items one at a time, so every item raises ItemRemoved.
			RemoveAll(_ => true);
		}

		public new void Insert(int index, T item)
		{
			if (!Contains(item))
			{
				base.Insert(index, item);
				ItemAdded?.Invoke(this, new NotifiableUniqueListEventArgs<T>(item, index));
			}
		}

		public new void InsertRange(int index, IEnumerable<T> collection)
		{
			// Inserting the reversed sequence at a fixed index keeps the original order: inserting
			// [a,b] at 2 puts b at 2, then a at 2, giving a,b.
			collection.Reverse().ForEach(item => Insert(index, item));
		}

		public new void Remove(T item)
		{
			if (base.Remove(item))
			{
				ItemRemoved?.Invoke(this, new NotifiableUniqueListEventArgs<T>(item));
			}
		}

		public new void RemoveAll(Predicate<T> match)
		{
			if (match == null)
			{
				throw new ArgumentNullException(nameof(match));
			}

			// The matches are copied with ToList first so the list is not changed while it is
			// being enumerated.
			this.Where(item => match(item)).ToList().ForEach(item => Remove(item));
		}

		public new void RemoveAt(int index)
		{
			// Removes by value, so the first item equal to this[index] is the one removed.
			Remove(this[index]);
		}

		public new void RemoveRange(int index, int count)
		{
			GetRange(index, count).ForEach(item => Remove(item));
		}
	}

	public class NotifiableUniqueListEventArgs<T> : EventArgs
	{
		public T Item { get; private set; }

		public int Index { get; private set; }

		/// <summary>
		/// Add and Remove do not pass an index, so their events report Index 0.
		/// </summary>
		public NotifiableUniqueListEventArgs(T item, int index = 0)
		{
			Item = item;
            Index = index;
		}
	}
}
