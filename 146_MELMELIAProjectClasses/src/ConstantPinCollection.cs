/*
 * Keeps the project's constant pins in a list, with at most one entry per device reference and pin
 * name; the board is ignored. TryAdd and TryRemove both find entries through FindPin, a linear
 * search that uses a comparer which ignores the board. Add throws when TryAdd reports a clash.
 * Enumeration follows insertion order.
 */
using JetBrains.Annotations;
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.ProjectClasses
{
    public class ConstantPinCollection : IReadOnlyCollection<ConstantPin>
    {
        /// <summary>
        /// Treats two pin references as equal when the pin name and device reference match, even if
        /// the boards differ. For example, U1.5 on two different boards counts as the same pin.
        /// </summary>
        private class IgnoreBoardPinRefEqualityComparer : IEqualityComparer<PinRef>
        {
            public static IgnoreBoardPinRefEqualityComparer Instance { get; } = new();

            public bool Equals(PinRef x, PinRef y)
            {
                if (x == null && y == null)
                {
                    return true;
                }
                if (x == null || y == null)
                {
                    return false;
                }

                return x.Pin == y.Pin && x.Device.Reference == y.Device.Reference;
            }

            public int GetHashCode(PinRef obj)
            {
                // Hashes the same two fields that Equals compares.
                return System.HashCode.Combine(obj.Pin, obj.Device.Reference);
            }
        }
        public int Count => m_list.Count;

        [NotNull, ItemNotNull]
        private readonly List<ConstantPin> m_list = new();

        public ConstantPinCollection()
        {
        }

        /// <summary>
        /// Add a new constant pin to the collection. Throws <see cref="System.ArgumentException"/> if an equal key already exists.
        /// </summary>
        /// <param name="newPin">The new constant pin to add</param>
        public void Add([NotNull] ConstantPin newPin)
        {
            if (!TryAdd(newPin, out _))
            {
                // Raised when a pin with the same device reference and pin name is already in the
                // list.
                throw new System.ArgumentException($"Constant pin {newPin.PinReference} already exists");
            }
        }

        /// <summary>
        /// Try to add a new constant pin, outputs the blocking existing pin if it exists.
        /// </summary>
        /// <param name="newPin"></param>
        /// <param name="existingPin"></param>
        /// <returns></returns>
        public bool TryAdd([NotNull] ConstantPin newPin, [CanBeNull] out ConstantPin existingPin)
        {
            var index = FindPin(newPin.PinReference);

            // Not found: the pin is appended. Found: the list is left unchanged and the blocking
            // pin is returned through existingPin.
            if (index < 0)
            {
                m_list.Add(newPin);
                existingPin = null;
                return true;
            }
            existingPin = m_list[index];
            return false;
        }

        /// <summary>
        /// Removes the entry that matches on device reference and pin name, whatever the board, and
        /// returns it through removedPin. Returns false with null when there is no match.
        /// </summary>
        public bool TryRemove([NotNull] PinRef pinRef, [CanBeNull] out ConstantPin removedPin)
        {
            int index = FindPin(pinRef);

            if (index < 0)
            {
                removedPin = null;
                return false;
            }

            removedPin = m_list[index];
            m_list.RemoveAt(index);
            return true;
        }

        private int FindPin([NotNull] PinRef pinRef)
        {
            // Returns -1 when no entry matches; otherwise returns the index of the first match.
            return m_list.FindIndex(cp => IgnoreBoardPinRefEqualityComparer.Instance.Equals(cp.PinReference, pinRef));
        }

        public IEnumerator<ConstantPin> GetEnumerator()
        {
            return m_list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
