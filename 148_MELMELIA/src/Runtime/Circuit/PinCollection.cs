/*
 * Read-only set of active pins keyed by pin number, with lookup by number, by sorted position and
 * plain enumeration.
 */
namespace MELMELIA.Runtime.Circuit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MELMELIA.Common;

    using ProtoBuf;

    [ProtoContract(SkipConstructor = true, IgnoreListHandling = true)]
    public class PinCollection : IEnumerable<IActivePin>
    {
        [ProtoMember(1)]
        private readonly Dictionary<string, IActivePin> m_pins;

        private List<IActivePin> m_sortedByNumList;

        public PinCollection(IEnumerable<IActivePin> pins)
        {
            // The input is enumerated twice, once to size the dictionary and once to fill it. Pins
            // sharing a number overwrite each other, so Count can end up below the input count.
            m_pins = new Dictionary<string, IActivePin>(pins.Count());
            foreach (IActivePin pin in pins)
            {
                m_pins[pin.PinNum] = pin;
            }
        }

        public IActivePin this[string pinNum]
        {
            get
            {
                IActivePin pin;
                // Returns null when no pin has that number.
                m_pins.TryGetValue(pinNum, out pin);
                return pin;
            }
        }

        public IActivePin this[int index]
        {
            get
            {
                if (m_sortedByNumList == null)
                {
                    // The sorted list is built on first positional access and cached; it is not
                    // serialized, so it is rebuilt after deserialization. ElementAt throws for an
                    // index out of range.
                    m_sortedByNumList = m_pins.Values.OrderBy(p => p.PinNum, PinComparer.Instance).ToList();
                }
                return m_sortedByNumList.ElementAt(index);
            }
        }

        public int Count
        {
            get
            {
                return m_pins.Count;
            }
        }

        public IEnumerator<IActivePin> GetEnumerator()
        {
            // Enumeration follows dictionary order, not the PinComparer order used by the int
            // indexer.
            return m_pins.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
