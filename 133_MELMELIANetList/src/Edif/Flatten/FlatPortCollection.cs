/*
 * Keeps a cell's flattened single ports keyed by name, ignoring case. Adding a port whose name is
 * already present replaces the earlier port, so each name appears at most once when the collection
 * is enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.NetList.Edif.Flatten
{
    internal class FlatPortCollection : IEnumerable<WPortSingle>
    {
        private readonly Dictionary<string, WPortSingle> m_ports = new Dictionary<string, WPortSingle>(StringComparer.OrdinalIgnoreCase);

        public void Add(WPortSingle port)
        {
            m_ports[port.Name] = port;
        }

        public void AddRange(IEnumerable<WPortSingle> ports)
        {
            foreach (var port in ports)
            {
                Add(port);
            }
        }

        public IEnumerator<WPortSingle> GetEnumerator() => m_ports.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_ports.Values.GetEnumerator();
    }
}
