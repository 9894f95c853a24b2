/*
 * Empty implementations of the device and net selector query services. Every collection property
 * returns an empty sequence, not null, so callers can enumerate results without null checks. BOM
 * lookups give an empty string, and no device is reported as unfitted.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;
using MELMELIA.NetClasses;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Device queries with no data: no devices, categories or board names, and neutral per-device
    /// answers.
    /// </summary>
    class NullDeviceSelectorQueryService : IDeviceSelectorQueryService
    {
        public IEnumerable<DeviceDescriptor> DevicesInCircuit
        {
            get { return Enumerable.Empty<DeviceDescriptor>(); }
        }

        public IEnumerable<DeviceDescriptor> DevicesOnExternalHardware
        {
            get { return Enumerable.Empty<DeviceDescriptor>(); }
        }

        public IEnumerable<Category<DeviceDescriptor>> DefaultCategories
        {
            get { return Enumerable.Empty<Category<DeviceDescriptor>>(); }
        }

        public IEnumerable<string> AllBoardNames
        {
            get { return Enumerable.Empty<string>(); }
        }

        public IEnumerable<string> ExternalBoardNames
        {
            get { return Enumerable.Empty<string>(); }
        }

        /// <summary>
        /// An empty string is returned for every device and field, whatever arguments are passed.
        /// </summary>
        public string GetDeviceBomFieldData(DeviceDescriptor device, BomField field)
        {
            return "";
        }

        /// <summary>
        /// Returning false means every device is treated as fitted.
        /// </summary>
        public bool IsDeviceUnfitted(DeviceDescriptor device)
        {
            return false;
        }
    }

    /// <summary>
    /// Net queries with no data: no nets, categories or board names.
    /// </summary>
    class NullNetSelectorQueryService : INetSelectorQueryService
    {
        public IEnumerable<NetDescriptor> NetsInCircuit
        {
            get { return Enumerable.Empty<NetDescriptor>(); }
        }

        public IEnumerable<Category<NetDescriptor>> DefaultCategories
        {
            get { return Enumerable.Empty<Category<NetDescriptor>>(); }
        }

        public IEnumerable<string> AllBoardNames
        {
            get { return Enumerable.Empty<string>(); }
        }
    }
}
