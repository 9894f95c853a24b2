using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.NetClasses
{
    public class PinCollection : IEnumerable<NCPin>
    {
        /// <summary>
        /// Keys compare case-insensitively, so pin numbers "a1" and "A1" name the same pin; the
        /// name index uses the same rule.
        /// </summary>
        private readonly Dictionary<string, NCPin> m_byNum = new Dictionary<string, NCPin>(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<string, NCPin> m_byNameList = new Dictionary<string, NCPin>(StringComparer.OrdinalIgnoreCase);

        public ReadonlyDictionaryProperty<string, NCPin> ByName { get; }

        /// <summary>
        /// Computed on first read after each Add, Remove or construction; those are the only places
        /// that replace the Lazy, so a change to a pin's InNetlist flag alone does not refresh it.
        /// </summary>
        public int CountInNetlist => m_countInNetlist.Value;

        public int Count => m_byNum.Count;

        public PinCollection()
        {
            ByName = m_byNameList.ToReadonlyProperty();

            InvalidateInNetlistCount();
        }

        public NCPin this[string index]
        {
            get
            {
                // Yields null when no pin has that number, rather than throwing.
                m_byNum.TryGetValue(index, out var matchingPin);
                return matchingPin;
            }
        }

        public NCPin this[int index]
        {
            get
            {
                // Position is in PinComparer order of pin numbers; the sorted list is rebuilt
                // first if a change made it stale, and an out-of-range index throws from List.
                SortNumList();
                return m_sortedByNumList[index];
            }
        }

        internal NCPin Add(NCPin pin)
        {
            // A duplicate number leaves the collection unchanged and returns the pin already held,
            // so callers should use the returned pin, not the argument.
            if (m_byNum.ContainsKey(pin.PinNum))
            {
                return m_byNum[pin.PinNum];
            }

            m_byNum.Add(pin.PinNum, pin);
            InvalidateInNetlistCount();

            if (pin.Name != null)
            {
                SetPinName(pin, pin.Name);
            }

            OnModified();
            return pin;
        }

        internal void Remove(string pinNum)
        {
            var matchingPin = this[pinNum];
            if (matchingPin != null)
            {
                if (matchingPin.Name != null)
                {
                    m_byNameList.Remove(matchingPin.Name);
                }

                m_byNum.Remove(matchingPin.PinNum);
                InvalidateInNetlistCount();
                OnModified();
            }
        }

        public bool ContainsKey(string key)
        {
            return m_byNum.ContainsKey(key);
        }

        internal void SetPinName(NCPin pin, string name)
        {
            // Drops the entry under the pin's current name before adding the new one; the caller
            // updates pin.Name itself. Dictionary.Add throws if another pin already holds the new
            // name, compared case-insensitively.
            if (pin.Name != null && m_byNameList.ContainsKey(pin.Name))
            {
                m_byNameList.Remove(pin.Name);
            }

            m_byNameList.Add(name, pin);
        }

        internal void ClearPinName(NCPin pin)
        {
            if (pin.Name != null && m_byNameList.ContainsKey(pin.Name))
            {
                m_byNameList.Remove(pin.Name);
            }
        }

        public IEnumerator<NCPin> GetEnumerator()
        {
            // Add and Remove null the cache rather than altering the list, so a running
            // enumeration continues over the old snapshot.
            SortNumList();
            return m_sortedByNumList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void OnModified()
        {
            m_sortedByNumList = null;
        }

        private void SortNumList()
        {
            if (m_sortedByNumList == null)
            {
                m_sortedByNumList = m_byNum.Values.OrderBy(p => p.PinNum, PinComparer.Instance).ToList();
            }
        }

        private List<NCPin> m_sortedByNumList;

        private Lazy<int> m_countInNetlist;

        private void InvalidateInNetlistCount()
        {
            m_countInNetlist = new Lazy<int>(EvaluateCountInNetlist);
        }

        private int EvaluateCountInNetlist()
        {
            // Enumerates through this collection, so the count also rebuilds the sorted cache when
            // it is stale.
            return Enumerable.Count(this, p => p.InNetlist);
        }
    }
}
