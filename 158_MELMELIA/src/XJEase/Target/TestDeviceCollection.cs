/*
 * Stores devices keyed by the pair of board name and device reference. Adding a device with the
 * same pair replaces the earlier one.
 */
using System.Collections.Generic;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Target
{
    public class TestDeviceCollection
    {
        public void Add(DeviceBase deviceFile)
        {
            var key = (deviceFile.BoardName.Value, deviceFile.DeviceRef.Value);
            m_devices[key] = deviceFile;
        }

        public DeviceBase Get(string boardName, string deviceRef)
        {
            var key = (boardName, deviceRef);
            if (m_devices.TryGetValue(key, out var device))
            {
                return device;
            }

            // An unknown pair throws instead of returning null.
            throw new XJEaseException($"Could not find test device '{deviceRef}' on board '{boardName}'");
        }

        public T Get<T>(StringValue boardName, StringValue deviceRef) where T : DeviceBase
        {
            // If the device exists but is not a T, as returns null rather than throwing.
            return Get(boardName.Value, deviceRef.Value) as T;
        }

        private readonly Dictionary<(string, string), DeviceBase> m_devices = new Dictionary<(string, string), DeviceBase>();
    }
}
