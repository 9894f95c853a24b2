/*
 * Answers bus questions for a project. It finds which device busses touch a pin, a device or a
 * super-net, which pins or pin names belong to a bus, and which devices reach a named bus through
 * a device file. It also gives the disable value that applies to a pin or bus.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.QueryProject
{
    public interface IQueryBusController
    {
        IEnumerable<DeviceBusDescriptor> GetBussesForPin(PinDescriptor pin);
        IEnumerable<DeviceBusDescriptor> GetBussesOnDevice(DeviceDescriptor device);
        IEnumerable<DeviceBusDescriptor> GetBussesOnSuperNet(NetDescriptor net);
        /// <summary>
        /// The disable values are nullable, so a caller can tell "no value" apart from every
        /// BusDisableValue member.
        /// </summary>
        BusDisableValue? GetBusDisableValue(PinDescriptor pin, DeviceBusDescriptor desc);
        BusDisableValue? GetBusDisableValue(DeviceBusDescriptor desc);
        BusDisableValue? GetPinDisableValue(PinDescriptor pin);
        IEnumerable<PinDescriptor> GetPinsOnBus(DeviceBusDescriptor desc);
        IEnumerable<string> GetPinNamesFromDeviceFile(DeviceBusDescriptor desc);
        IEnumerable<Tuple<DeviceDescriptor, string>> GetBusAccessForDevicesUsingDeviceFile(MelmeliaFile file, string busName);
        IEnumerable<string> GetBusNamesForPin(PinDescriptor descriptor);
    }
}
