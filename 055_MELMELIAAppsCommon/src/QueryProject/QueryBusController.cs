using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.Utils;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.AppsCommon.QueryProject
{
    /// <summary>
    /// Controller that holds all queries related to busses on the project
    /// </summary>
    [Lifetime(Lifetime.PerScope, LifetimeScope.Project)]
    public class QueryBusController : IQueryBusController
    {
        private readonly Project m_project;
        private readonly IPinBusIndex m_pinBusIndex;
        private readonly INetClassesController m_netClasses;
        private readonly IQueryDeviceController m_queryDevice;
        private readonly IQueryNetController m_queryNet;
        private readonly IQueryPinController m_queryPin;

        public QueryBusController(IProjectState projectState, IPinBusIndex pinBusIndex, INetClassesController netClasses, IQueryDeviceController queryDevice, IQueryNetController queryNet, IQueryPinController queryPin)
        {
            m_project = projectState.Preamble;
            m_pinBusIndex = pinBusIndex;
            m_netClasses = netClasses;
            m_queryDevice = queryDevice;
            m_queryNet = queryNet;
            m_queryPin = queryPin;
        }

        /// <summary>
        /// Get the Busses that the given <paramref name="pin"/> is a part of
        /// </summary>
        public IEnumerable<DeviceBusDescriptor> GetBussesForPin(PinDescriptor pin)
        {
            return m_pinBusIndex[pin.ToPinRef()].Select(b => new DeviceBusDescriptor(b.Device.ToDescriptor(), b.Name));
        }

        /// <summary>
        /// Get the Busses that are on the given <paramref name="device"/>
        /// </summary>
        public IEnumerable<DeviceBusDescriptor> GetBussesOnDevice(DeviceDescriptor device)
        {
            // Either lookup failing yields an empty sequence rather than null, so callers can
            // enumerate without checks.
            var component = m_netClasses.GetNCComponent(device);
            if (component == null)
            {
                return Enumerable.Empty<DeviceBusDescriptor>();
            }
            var testDevice = m_queryDevice.GetTestDevice(component);
            if (testDevice == null)
            {
                return Enumerable.Empty<DeviceBusDescriptor>();
            }
            return testDevice.Busses.Select(b => new DeviceBusDescriptor(device, b.Name));
        }

        /// <summary>
        /// Get the distinct Busses that any pin connected to <paramref name="net"/> is a part of
        /// </summary>
        public IEnumerable<DeviceBusDescriptor> GetBussesOnSuperNet(NetDescriptor net)
        {
            // Distinct removes busses reached through several pins on the same net, relying on
            // DeviceBusDescriptor equality by device and bus name.
            return m_queryNet.AllConnectedPins(net).SelectMany(p => GetBussesForPin(p)).Distinct();
        }

        /// <summary>
        /// Get the disable value for the <see cref="DeviceBus"/> that <paramref name="pin"/> is a part of and
        /// is called the same as <paramref name="desc"/>
        /// </summary>
        /// <returns>The disable value, or null if none was found</returns>
        public BusDisableValue? GetBusDisableValue(PinDescriptor pin, DeviceBusDescriptor desc)
        {
            return FindBusDisableValue(m_pinBusIndex[pin.ToPinRef()], desc);
        }

        /// <summary>
        /// Get the disable value for the <see cref="DeviceBus"/> <paramref name="desc"/> 
        /// </summary>
        /// <returns>The disable value, or none in no corresponding bus was found</returns>
        public BusDisableValue? GetBusDisableValue(DeviceBusDescriptor desc)
        {
            // Flattens the busses of every indexed pin, so a bus shared by several pins appears
            // once per pin; only the first match is used, so the duplicates do not change the
            // result.
            var linearisedBusses = from x in m_pinBusIndex.Keys.Select(p => m_pinBusIndex[p])
                                   from b in x
                                   select b;
            return FindBusDisableValue(linearisedBusses, desc);
        }

        /// <summary>
        /// Get the disable value for the <see cref="NCPin"/> on <paramref name="pin"/>
        /// </summary>
        /// <param name="pin"></param>
        /// <returns>The given values; The pins bus disable, pin constant, and compliance values</returns>
        public BusDisableValue? GetPinDisableValue(PinDescriptor pin)
        {
            var busDisableValues = m_pinBusIndex[pin.ToPinRef()].Select(bus => bus.DeviceFileBus.Disable);
            // Collect the unique values and remove any bidirs (lack of disable)
            HashSet<DriveValue> disableValues = new HashSet<DriveValue>(busDisableValues);            
            // The result starts at None and is only upgraded: a single distinct bus disable value
            // becomes the result, two or more distinct values become ErrorMultiple. Zero bus
            // values leave it at None.
            BusDisableValue retVal = BusDisableValue.None;                
            // Bidirectional means the bus has no disable, so it must not count as a conflicting
            // value; removing it before counting lets a pin on one bidir bus and one driven bus
            // still resolve to the driven value.
            disableValues.Remove(DriveValue.Bidirectional);
            if (disableValues.Count == 1)
            {
                retVal = disableValues.First().ToDisableValue();
            }
            else if (disableValues.Count > 1)
            {
                retVal = BusDisableValue.ErrorMultiple;                    
            }
            // Get the constant value from the project ; there is a COMPLIANCE setting located in the device file
            var ncPin = m_netClasses.GetNCPin(pin);
            // Conflicting project constants override whatever the busses gave, since a pin cannot
            // be held at two constants; the constant value is then not consulted at all.
            if (m_queryPin.ConflictingConstantValues(pin, null))
            {
                retVal = BusDisableValue.ErrorMultiple;
            }
            else
            {
                BusDisableValue constantValue = m_queryPin.GetConstantValue(pin, null).ToDisableValue();
                if (constantValue != BusDisableValue.None)
                {
                    // Merge rule shared with the compliance step below: None adopts the new value,
                    // an equal value keeps it, and a different value becomes ErrorMultiple. For
                    // example bus disable High plus constant Low gives ErrorMultiple, while High
                    // plus High stays High.
                    if (retVal == BusDisableValue.None)
                    {
                        retVal = constantValue;
                    }
                    else if (retVal != constantValue)
                    {
                        retVal = BusDisableValue.ErrorMultiple;
                    }
                }            
            }         
            // Compliance is applied after the constant and also after an ErrorMultiple, which it
            // can never clear, because the merge only moves away from ErrorMultiple when the
            // values are equal and ErrorMultiple is never a compliance result.
            BusDisableValue complianceValue = ncPin.ComplianceValue.ToDisableValue();
            if (complianceValue != BusDisableValue.None)
            {
                if (retVal == BusDisableValue.None)
                {
                    retVal = complianceValue;
                }
                else if (retVal != complianceValue)
                {
                    retVal = BusDisableValue.ErrorMultiple;
                }
            }
            
            return retVal;
        }

        /// <summary>
        /// Get all the pins on the given <paramref name="desc"/>, in the order they appear in the device file
        /// </summary>
        public IEnumerable<PinDescriptor> GetPinsOnBus(DeviceBusDescriptor desc)
        {
            if (m_project.Boards.TryGetValue(desc.ParentDevice.BoardName, out var board) && board.TestDevices.TryGetValue(desc.ParentDevice.Reference, out var device))
            {
                if (device.Busses[desc.BusName] is DeviceBus bus)
                {
                    // AllPins may hold null entries, kept as null descriptors so positions still
                    // match the device file order.
                    return bus.AllPins.Select(p => p?.ToDescriptor());
                }
            }
            return Enumerable.Empty<PinDescriptor>();
        }

        /// <summary>
        /// Gets list of pin names corresponding to the device file pins in the device file.
        /// </summary>
        public IEnumerable<string> GetPinNamesFromDeviceFile(DeviceBusDescriptor desc)
        {            
            if (m_project.Boards.TryGetValue(desc.ParentDevice.BoardName, out var board) && board.TestDevices.TryGetValue(desc.ParentDevice.Reference, out var device))
            {
                if (device.Busses[desc.BusName] is DeviceBus bus)
                {
                    // Pins belonging to another device are prefixed with that device's reference,
                    // e.g. pin "5" on "U2" seen from a bus on "U1" reads "U2.5".
                    return bus.DeviceFileBus.Pins.Select(p => FormatPinName(p, desc.ParentDevice));
                }
            }
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Gets pin name in <paramref name="pin"/>.Pin, plus devicename and "." if pin is not in device passed in 
        /// </summary>        
        private static string FormatPinName(PinRef pin, DeviceDescriptor device)
        {
            string retVal = pin.Pin;
            if ((pin.Device != null) && (pin.Device.Reference != device.Reference))
            {
                retVal = pin.Device.Reference + "." + retVal;
            }
            return retVal;
        }

        /// <summary>
        /// Gets the DeviceDescriptors and string denoting the type of coverage that the bus defined in the 
        /// given <paramref name="file"/> has for all devices that use <paramref name="file"/> in the current project
        /// </summary>        
        public IEnumerable<Tuple<DeviceDescriptor, string>> GetBusAccessForDevicesUsingDeviceFile(MelmeliaFile file, string busName)
        {
            AccessHelper accessHelper = new AccessHelper();
            foreach (DeviceFile dev in m_project.DeviceFiles)
            {
                if (dev.FileName.Equals(file))
                {
                    foreach (TestDevice td in dev.Devices)
                    {                        
                        // A null net is kept for each null pin so the access calculation sees
                        // every bus position, not only the connected ones.
                        var nets = from bus in td.Busses.Where(bus => bus.Name == busName)
                                   from pin in bus.AllPins
                                   select (pin != null) ? pin.Net : null;
                        
                        // One result is produced per test device using the file, even when it has
                        // no bus called busName; the nets sequence is then empty.
                        yield return Tuple.Create(new DeviceDescriptor(td.Board.Name, td.Reference), accessHelper.BusAccess(nets, null).GetDescription());
                    }
                }
            }
        }

        /// <summary>
        /// Gets the bus name along with the pin's index on the bus if the bus has more than one pin (for the <paramref name="descriptor"/> provided)
        /// e.g. tap, tap [0], tap [1], ...
        /// </summary>        
        public IEnumerable<string> GetBusNamesForPin(PinDescriptor descriptor)
        {
            var busDescriptors = GetBussesForPin(descriptor);

            foreach (var busDesc in busDescriptors)
            {
                string name = busDesc.BusName;
                //see if there's more than one pin on the bus
                var allPinsOnBus = GetPinsOnBus(busDesc).ToList();
                // Single-pin busses keep the bare name; multi-pin busses get the pin's position,
                // e.g. the third pin of "tap" gives "tap [2]".
                if (allPinsOnBus.Count > 1)
                {
                    int index = allPinsOnBus.FindIndex(p => (p != null) && (p.PinKey == descriptor.PinKey));                    
                    // A pin indexed to the bus but absent from its pin list falls back to index 0
                    // rather than showing -1.
                    if (index < 0)
                    {
                        index = 0;
                    }
                    name += $" [{index}]";
                }
                yield return name;
            }

        }

        private BusDisableValue? FindBusDisableValue(IEnumerable<DeviceBus> busses, DeviceBusDescriptor desc)
        {
            // Only the first bus matching desc is used; later matches are ignored. Null means no
            // match, as distinct from a bus whose disable converts to None.
            if (busses.FirstOrDefault(b => b.Matches(desc)) is DeviceBus bus)
            {
                return bus.DeviceFileBus.Disable.ToDisableValue();
            }
            else
            {
                return null;
            }
        }
    }
}
