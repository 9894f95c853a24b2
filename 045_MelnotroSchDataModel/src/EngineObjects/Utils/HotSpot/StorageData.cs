/*
 * A 1-based list that grows on demand: reading or writing index n first pads the list with
 * default(T) up to n elements. For example, setting index 3 on an empty store adds three defaults
 * and then writes list slot 2.
 */
using System.Collections;
using System.Collections.Generic;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot
{
    public class StorageData<T> : IEnumerable<T>
    {
        private readonly List<T> storage;

        public StorageData()
        {
            storage = new List<T>(16);
        }

        public T this[int index]
        {
            get
            {
                EnsureCapacity(index);
                // Index 0 or below is never padded, and it makes List throw
                // ArgumentOutOfRangeException.
                return storage[index - 1];
            }
            set
            {
                EnsureCapacity(index);
                storage[index - 1] = value;
            }
        }

        private void EnsureCapacity(int capacity)
        {
            if (capacity <= storage.Count)
                return;
            // Adds capacity minus Count default values and never shrinks the list.
            storage.AddRange(new T[capacity - storage.Count]);
        }

        public void Clear()
        {
            storage.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return storage.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
