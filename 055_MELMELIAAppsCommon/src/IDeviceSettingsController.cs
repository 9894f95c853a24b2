/*
 * Builds device settings descriptors from a device descriptor, a TDI pin, a Device or a
 * ConnectPDD, and lists categorised settings, optionally for one board.
 */
using System.Collections.Generic;

using MELMELIA.ProjectClasses;
using MELMELIA.Common;
using MELMELIA.Controls.Lists;
using MELMELIA.AppsCommon.Categories;
using MELMELIA.ProjectClasses.Profiles;

namespace MELMELIA.AppsCommon
{
    public interface IDeviceSettingsController
    {
        DeviceSettingsDescriptor GetSettingsFromDescriptor(DeviceDescriptor descriptor);

        DeviceSettingsDescriptor GetSettingsFromTdiDescriptor(PinDescriptor tdiPin);

        DeviceSettingsDescriptor GetSettingsFromDevice(Device device, PinDescriptor tdiPin = null);

        ConnectPDDDeviceDescriptor GetSettingsFromConnectPdd(ConnectPDD pdd);

        IEnumerable<DeviceSettingsDescriptor> GetCategorisedDeviceSettings(Board contextBoard = null);

        /// <summary>
        /// Predicated device categories offered to the selector.
        /// </summary>
        IEnumerable<PredicatedDeviceCategory> SelectorCategories { get; }
    }
}
