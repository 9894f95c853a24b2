/*
 * Keeps a set of pins, each mapped to itself in a dictionary. Adding a pin already present and
 * removing null both do nothing. AsReadOnly returns the dictionary's live value view, which shows
 * later changes and cannot be modified through. Enumeration follows dictionary order, not pin
 * number order.
 */
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.NetClasses
{
    public class PinList : IEnumerable<NCPin>
    {
        private Dictionary<NCPin, NCPin> m_pins = new Dictionary<NCPin, NCPin>();

        public int Count => m_pins.Count;

        public void Add(NCPin pin)
        {
            if (!m_pins.ContainsKey(pin))
            {
                m_pins.Add(pin, pin);
            }
        }

        public bool Contains(NCPin pin)
        {
            return m_pins.ContainsKey(pin);
        }

        internal void Remove(NCPin pin)
        {
            if (pin != null)
            {
                m_pins.Remove(pin);
            }
        }

        public void Clear()
        {
            m_pins.Clear();
        }

        public ICollection<NCPin> AsReadOnly()
        {
            return m_pins.Values;
        }

        public IEnumerator<NCPin> GetEnumerator()
        {
            return m_pins.Keys.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
