using System.Collections;
using System.Collections.Generic;
using MELMELIA.NetClasses;

namespace MELMELIA.XJEase.Engine
{
    /// <summary>
    /// The compiled test devices of the project's preamble, one per component.
    /// </summary>
    internal class TestDeviceCollection : IEnumerable<DeviceCompileState>
    {
        private readonly Dictionary<NCComponent, DeviceCompileState> m_devices = new Dictionary<NCComponent, DeviceCompileState>();

        public void Add(DeviceCompileState device)
        {
            m_devices[device.Component] = device;
        }

        /// <summary>The component's compiled test device, or null when it has none.</summary>
        public DeviceCompileState GetDevice(NCComponent component)
        {
            return m_devices.TryGetValue(component, out var device) ? device : null;
        }

        public IEnumerator<DeviceCompileState> GetEnumerator() => m_devices.Values.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
