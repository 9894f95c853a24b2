/*
 * Wraps a collection so that callers get only enumeration, Count and Contains, each passed
 * straight to the wrapped collection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM
{
	public class ContainsCollection<T> : IContainsCollection<T>
	{
		private readonly ICollection<T> collection; 

		/// <summary>
		/// Keeps the given collection itself, so later changes to it show through; C# picks this
		/// overload for any ICollection argument.
		/// </summary>
		public ContainsCollection(ICollection<T> collection)
		{
			this.collection = collection;
		}

		/// <summary>
		/// Copies the sequence into a new list once, so a lazy query is not run again on every
		/// Count or Contains.
		/// </summary>
		public ContainsCollection(IEnumerable<T> collection)
		{
			this.collection = collection.ToList();
		}

		public static IContainsCollection<T> Create(ICollection<T> collection)
		{
			return new ContainsCollection<T>(collection);
		}

		public static IContainsCollection<T> Create(IEnumerable<T> collection)
		{
			return new ContainsCollection<T>(collection);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return collection.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public int Count
		{
			get { return collection.Count; }
		}

		public bool Contains(T item)
		{
			return collection.Contains(item);
		}
	}
}
