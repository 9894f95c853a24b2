/*
 * Stores logic devices by reference and enumerates them in the order each reference was first
 * added. A separate order map gives every new reference the next index and keeps that index after
 * removal, so a device that is removed and re-added returns to its old place. For example, add A,
 * add B, remove A, add C, then re-add A, and enumeration yields A, B, C.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.ProjectClasses
{
    internal class LogicDeviceCollection : IEnumerable<LogicDevice>
    {
        private readonly Dictionary<string, int> m_keyOrder = new Dictionary<string, int>(); // Remember order in case a device is removed and re-added later
        private int m_nextKeyIndex;

        private readonly Dictionary<string, (int keyIndex, LogicDevice device)> m_devices = new Dictionary<string, (int keyIndex, LogicDevice device)>();

        public LogicDevice this[string reference]
        {
            get
            {
                // An unknown reference leaves the tuple at its default, so the indexer returns
                // null instead of throwing.
                m_devices.TryGetValue(reference, out var entry);
                return entry.device;
            }
        }

        public int Count => m_devices.Count;

        public ReadOnlyLogicDeviceCollection AsReadOnly() => new ReadOnlyLogicDeviceCollection(this);

        public bool TryGetValue(string reference, out LogicDevice device)
        {
            var found = m_devices.TryGetValue(reference, out var entry);
            device = found ? entry.Item2 : null;
            return found;
        }

        public void Add(LogicDevice device)
        {
            if (!m_keyOrder.TryGetValue(device.Reference, out var keyIndex))
            {
                m_keyOrder[device.Reference] = keyIndex = m_nextKeyIndex++;
            }

            // Adding a reference that is already present throws from Dictionary.Add; the order map
            // is left unchanged either way.
            m_devices.Add(device.Reference, (keyIndex, device));
        }

        public void Remove(LogicDevice device) => m_devices.Remove(device.Reference);

        public IEnumerator<LogicDevice> GetEnumerator()
        {
            return m_devices.Values.OrderBy(entry => entry.keyIndex).Select(entry => entry.device).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
