using System.Collections.Generic;

namespace ConstantSpace
{
    /// <summary>
    /// Catalog of designator letter codes and the device group each one names. It starts with the
    /// groups of Constants.devices_type; codes added with AddElement extend it.
    /// </summary>
    public class DeviceCatalog
    {
        private List<DesignatorDevice> devices = new List<DesignatorDevice>();

        public DeviceCatalog()
        {
            for (int i = 0; i < Constants.devices_type.GetLength(0); i++)
                devices.Add(new DesignatorDevice(Constants.devices_type[i, 0], Constants.devices_type[i, 1]));
        }

        /// <summary>
        /// Designator codes in catalog order.
        /// </summary>
        public string[] Designators
        {
            get { return devices.ConvertAll(x => x.Name).ToArray(); }
        }

        public void AddElement(string designator, string device)
        {
            devices.Add(new DesignatorDevice(designator, device));
        }

        /// <summary>
        /// Device group of a designator code, or null when the catalog does not hold it. A group
        /// name given in place of a code gives itself, as the groupers pass section names back in.
        /// </summary>
        public string GetDeviceDyDesinator(string designator)
        {
            DesignatorDevice device = devices.Find(x => x.Name.Equals(designator));
            if (device == null)
                device = devices.Find(x => x.Value.Equals(designator));
            return device == null ? null : device.Value;
        }

        public void Sort()
        {
            devices.Sort();
        }
    }
}
