/*
 * Maps each pin to at most one entry of type TEntry, while one entry may own many pins. The typed
 * members do the work, and the IEntryPinMap members cast and forward to them.
 */
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Components;
using Melnotro.Designer.SystemDesign.Helpers;

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries
{
    internal class EntryPinMap<TEntry> : IEntryPinMap
        where TEntry : BaseEntry
    {
        private readonly Dictionary<Pin, TEntry> map = new Dictionary<Pin, TEntry>();

        internal EntryPinMap()
        {
        }

        internal IReadOnlyDictionary<Pin, TEntry> Map
        {
            get { return map; }
        }

        internal void SetLink(Pin pin, TEntry entry)
        {
            // The indexer overwrites an existing link, so relinking a pin moves it to the new
            // entry.
            map[pin] = entry;
        }

        internal void RemovePinLink(Pin pin)
        {
            map.Remove(pin);
        }

        internal void RemoveEntryLinks(TEntry entry)
        {
            // ToArray snapshots the pins first, because removing from the dictionary while the
            // lazy query enumerates it would throw InvalidOperationException.
            GetEntryPins(entry).ToArray().Foreach(pin => RemovePinLink(pin));
        }

        public BaseEntry GetPinEntry(Pin pin)
        {
            TEntry entry;
            return map.TryGetValue(pin, out entry) ? entry : null;
        }

        public IEnumerable<Pin> GetEntryPins(BaseEntry entry)
        {
            // Runs a linear scan over all links, comparing entries with ==; the result is lazy and
            // reflects later changes.
            return map.Where(link => link.Value == entry).Select(link => link.Key);
        }

        public IEnumerable<Pin> GetComponentPins(Component component)
        {
            return GetPins().Where(pin => pin.Component == component);
        }

        public IEnumerable<Pin> GetPins()
        {
            return map.Keys;
        }

        void IEntryPinMap.SetLink(Pin pin, BaseEntry entry)
        {
            // Throws InvalidCastException if the entry is not a TEntry.
            SetLink(pin, (TEntry)entry);
        }

        void IEntryPinMap.RemovePinLink(Pin pin)
        {
            RemovePinLink(pin);
        }

        void IEntryPinMap.RemoveEntryLinks(BaseEntry entry)
        {
            RemoveEntryLinks((TEntry)entry);
        }
    }
}
