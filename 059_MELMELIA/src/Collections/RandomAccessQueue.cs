using System.Collections;
using System.Collections.Generic;
using System;

namespace MELMELIA.Collections
{
	/// <summary>
	/// Simple implementation of a queue to allow random access to queue items  
	/// </summary>
	public class RandomAccessQueue<T> : IEnumerable<T>
	{
		/// <summary>
		/// Circular buffer: items run from m_start up to m_end (exclusive), wrapping modulo
		/// Capacity. m_end == -1 means full, because otherwise full and empty would both have m_end
		/// == m_start.
		/// </summary>
		private T[] m_items;
		private int m_start;
		private int m_end;


		/// <summary>
		/// Initializes a new instance of the RandomAccessQueue class with the default initial capacity.
		/// </summary>
		public RandomAccessQueue() : this (8) { }
		
		/// <summary>
		/// Initializes a new instance of the RandomAccessQueue class that has the specified initial capacity.
		/// </summary>
		/// <param name="initialSize">The size of the initial array.</param>
		public RandomAccessQueue(int initialSize)
		{
			if (initialSize <= 0)
			{
				throw new ArgumentException("Invalid queue capacity");
			}

			m_items = new T[initialSize];
		}

		/// <summary>
		/// The number of items in this queue.
		/// </summary>
		public int Count
		{
			get
			{
				// if we are full we have to check first
				if (m_end == -1)
					return Capacity; // array is full

				int start = m_start;
				int end = m_end;
				int capacity = Capacity;
				// Adding capacity keeps the difference non-negative before the modulo. With
				// capacity 8, start 6 and end 2: (8+2-6)%8 = 4.
				int diff = (capacity + end) - start;
				return (diff) % capacity;
			}
		}

		/// <summary>
		/// The current capacity of this Queue.  
		/// This indicates the total space that has been allocated for this Queue, not the number of items that are used.  
		/// </summary>
		public int Capacity
		{
			get { return m_items.Length; }
		}

		/// <summary>
		/// Returns a index into the queue: <c>myQueue[0]</c>
		/// </summary>
		public T this[int index]
		{
			get
			{
				if ((index < 0) || (index >= this.Count))
				{
					throw new ArgumentOutOfRangeException("Invalid queue index");
				}
				return m_items[(m_start + index) % this.Capacity];
			}
		}

		bool IsFull { get { return m_end == -1; } }


		/// <summary>
		/// Appends the specified item to the end of the queue.
		/// </summary>
		/// <param name="item">The item to append to the end of the queue.</param>
		public void Enqueue(T item)
		{
			if (IsFull)
			{
				int origCap = Capacity;
				T[] newSet = new T[this.Capacity * 2];
				// When the buffer is full, the wrapped contents are unrolled into the doubled
				// array: first from m_start to the end, then the part that wrapped to the front.
				Array.Copy(m_items, m_start, newSet, 0, origCap - m_start);

				if(m_start > 0)
					Array.Copy(m_items, 0, newSet, origCap - m_start, m_start);
				
				m_start = 0;
				// After the copy the queue holds exactly the old capacity of items, so the next
				// slot is index origCap.
				m_end = m_items.Length;
				m_items = newSet;
			}


			m_items[m_end] = item;
			m_end = (m_end + 1) % this.Capacity;
			// Reaching the head means every slot is used, so the full marker is set.
			if (m_end == m_start)
				m_end = -1;
		}

		/// <summary>
		/// Appends the specified item to the end of the queue.
		/// </summary>
		/// <param name="item">The item to append to the end of the queue.</param>
		public void Add(T item)
		{
			this.Enqueue(item);
		}

		/// <summary>
		/// Removes the item at the front of the queue and returns it.
		/// </summary>
		/// <returns>Returns the item removed from the front of the queue.</returns>
		public T Dequeue()
		{
			if (this.Count == 0)
			{
				throw new InvalidOperationException("Queue is empty");
			}

			T item = m_items[m_start];
			m_items[m_start] = default(T);
			// Removing one item from a full queue frees the slot at m_start, which becomes the new
			// tail.
			if (m_end == -1)
				m_end = m_start;

			m_start = (m_start + 1) % this.Capacity;

			return item;
		}

		/// <summary>
		/// Returns the item at the front of the queue. 
		/// It is the item that has been in the queue for the longest amount of time.
		/// </summary>
		/// <returns>Returns the item at the front of the queue.</returns>
		public T Peek()
		{
			if (this.Count == 0)
			{
				throw new InvalidOperationException("Queue is empty");
			}
			return m_items[m_start];
		}

		public void Clear()
		{
			int count = this.Count;
			// Only the used slots are reset to default, so the array no longer holds references to
			// removed items; capacity is kept.
			for (int i = m_start; i < m_start + count; i++)
			{
				m_items[i % Capacity] = default(T);
			}

			m_end = m_start = 0;
		}

		/// <summary>
		/// Removes every occurrence equal to item, not just the first, and packs the remaining
		/// items from index 0.
		/// </summary>
		public void Remove(T item)
		{
			T[] items = new T[Capacity];
			int count = this.Count;
			int newSize = 0;

			for (int i = m_start; i < m_start + count; i++)
			{
				int index = i % Capacity;
				if (!EqualityComparer<T>.Default.Equals(m_items[index], item))
				{
					items[newSize++] = m_items[index];
				}
			}

			m_start = 0;
			m_end = (newSize == Capacity) ? (-1) : newSize;
			m_items = items;
		}

		public void RemoveAt(int index)
		{
			if (index < 0 || index >= Count)
				throw new IndexOutOfRangeException("Invalid queue index");

			// realIndex is an unwrapped position; it is compared with the loop counter i before
			// the modulo is applied, so wrapped items match correctly.
			int realIndex = index + m_start;
			T[] items = new T[Capacity];
			int count = this.Count;
			int newSize = 0;

			for (int i = m_start; i < m_start + count; i++)
			{
				int index2 = i % Capacity;
				if (i != realIndex)
				{
					items[newSize++] = m_items[index2];
				}
			}

			m_start = 0;
			m_end = (newSize == Capacity) ? (-1) : newSize;
			m_items = items;
		}

		/// <summary>
		/// Gets an enumerator for this enumeration.
		/// </summary>
		/// <returns>Returns an enumerator.</returns>
		public IEnumerator<T> GetEnumerator()
		{
			int count = this.Count;
			for (int i = m_start; i < m_start + count; i++)
			{
				yield return m_items[i % Capacity];
			}
		}

		/// <summary>
		/// Gets an enumerator for this enumeration.
		/// </summary>
		/// <returns>Returns an enumerator.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
