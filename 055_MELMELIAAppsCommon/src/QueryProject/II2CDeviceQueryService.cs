/*
 * From the given devices, picks out those identified as potential I2C devices.
 */
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.QueryProject
{
    public interface II2CDeviceQueryService
    {
        IEnumerable<I2CDeviceDescriptor> IdentifyPotentialI2CDevices(IEnumerable<DeviceDescriptor> devices);
    }
}
