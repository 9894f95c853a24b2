using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using System.IO;
using MELMELIA.Autofac;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
    /// <summary>
    /// One instance per session, so m_project is the project read when the session's first instance
    /// is built.
    /// </summary>
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    public class I2CDeviceQueryService : II2CDeviceQueryService
    {
        private readonly Project m_project;

        public I2CDeviceQueryService(IProjectState projectState)
        {
            // The project is taken from Preamble once here; a later change of project state is not
            // seen by this instance.
            m_project = projectState.Preamble;
        }

        /// <summary>
        /// Identifies potential I2C devices.
        /// Potential I2C devices are compoents in the project that have nets that contain 'SCL' or 'SDA' in their names.
        /// Then it is checked if these found nets are connected to a device
        /// </summary>
        /// <param name="devices">The devices to exclude from the search (for example devices that have been manually inserted by the user)</param>
        public IEnumerable<I2CDeviceDescriptor> IdentifyPotentialI2CDevices(IEnumerable<DeviceDescriptor> devices)
        {
            IEnumerable<I2CDeviceDescriptor> potentialDevices = GetAllPotentialI2CDevices(devices);
            // Results whose device is in the passed list are dropped, as those devices are excluded.
            return potentialDevices.Where(d => !devices.Contains(d.Device));
        }
        
        
        /// <summary>
        /// Gets all potential I2C devices in this project
        /// </summary>
        /// <param name="devicesToExclude">The devices to exclude from the search (for example devices that have been manually inserted by the user)</param>
        private IEnumerable<I2CDeviceDescriptor> GetAllPotentialI2CDevices(IEnumerable<DeviceDescriptor> devicesToExclude)
        {
            // Get the entire circuit and all nets in it.
            IEnumerable<NCNetBase> allNets = m_project.NCCircuit.AllNets;

            // Prepare two lists that will contain all nets found with potential SCL and SDA busses
            List<NCNetBase> sclSupernets = new List<NCNetBase>();
            List<NCNetBase> sdaSupernets = new List<NCNetBase>();

            // Find all nets that contain 'SCL' or 'SDA' in their names (and store it in the lists)
            foreach (NCNetBase net in allNets)
            {
                // find all nets containing 'SCL'
                if (net.Name.Contains(SclBusName))
                {
                    // Supernets are collected so that nets joined under one supernet count as one
                    // bus; duplicates are allowed here and removed by the HashSet below.
                    sclSupernets.Add(net.SuperNet);
                }

                //find all nets containing 'SDA'
                if (net.Name.Contains(SdaBusName))
                {
                    // A net whose name contains both "SCL" and "SDA" lands in both lists; such
                    // nets are dropped per device later by removing pins found on both buses.
                    sdaSupernets.Add(net.SuperNet);
                }
                
            }

            // Get all devices in the project that are not in the list of devices to be excluded. Convert them to potential I2C devices.
            IEnumerable<TestDevice> allProjectDevices = m_project.TestDevices.Where(td => !devicesToExclude.Select(d => d.Key).Contains(td.ToDescriptor().Key));
            // Devices without one IIC.xje include and both SCL and SDA buses come back null and
            // are filtered out here.
            IEnumerable<I2CDevice> potentialI2cs = allProjectDevices.Select(ConvertTestDeviceToI2CDevice).Where(i2c => i2c != null);

            // Prepare two lists that will contain all nets found connected to any potential I2C 
            List<NCNetBase> sclNetsConnectedToDevices = new List<NCNetBase>();
            List<NCNetBase> sdaNetsConnectedToDevices = new List<NCNetBase>();


            // Find all busses that are connected to I2C devices (filter out the supernets only)
            foreach (var i2CDevice in potentialI2cs)
            {
                // Calculate all connections and add the supernets that are also in the devices to the list of all potential nets
                // Note: If a custom configuration is in use, it is possible that some pins will be null... Hence the Where.
                sclNetsConnectedToDevices.AddRange(i2CDevice.SclBus.AllPins.Where(pin => pin != null).Select(pin => pin.Net.SuperNet));
                // Device-defined buses add nets whose names need not contain "SCL" or "SDA", so a
                // bus configured in a device file is found even with other net names.
                sdaNetsConnectedToDevices.AddRange(i2CDevice.SdaBus.AllPins.Where(pin => pin != null).Select(pin => pin.Net.SuperNet));
            }

            // Convert lists to HashSets to increase search performance (for large projects, searching a List can become a major bottleneck).
            HashSet<NCNetBase> allSclNetsHashSet = new HashSet<NCNetBase>(sclSupernets.Concat(sclNetsConnectedToDevices));
            // Both sources are merged per bus; a net found by name and by device bus appears once.
            HashSet<NCNetBase> allSdaNetsHashSet = new HashSet<NCNetBase>(sdaSupernets.Concat(sdaNetsConnectedToDevices));
            
            // Get all pins that are connected to any of the nets containing a potential SCL bus
            // Then convert all pins to a hash set to improve search performance later on.
            HashSet<NCPin> allSclPins = new HashSet<NCPin>(allSclNetsHashSet.SelectMany(n => n.AllConnectedPins));

            // Select all components connected to a potential SCL bus
            IEnumerable<NCComponent> components = allSclPins.Select(p => p.Component).Distinct();

            // Get all pins that are connected to any of the nets containing a potential SDA bus
            HashSet<NCPin> allSdaPins = new HashSet<NCPin>(allSdaNetsHashSet.SelectMany(n => n.AllConnectedPins));

            // Get all components that also have a pin on a potential SDA bus
            IEnumerable<NCComponent> potentialI2CComponents = components.Where(d => d.Pins.Any(p => allSdaPins.Contains(p)));

            // Create a list that will contain all resulting devices
            List<I2CDeviceDescriptor> result = new List<I2CDeviceDescriptor>();
            
            // Now loop through all potential I2C devices found and find out on which pins its SDA and SCL pins are connected to
            foreach (var device in potentialI2CComponents)
            {
                // Find all potential devices that are connected to an I2C bus that has been found earlier:
                IEnumerable<NCPin> sclPins = device.Pins.Intersect(allSclPins);
                // Intersect keeps each pin once, so a component with two pins on the same SCL
                // supernet gives a count of two and is not reported.
                IEnumerable<NCPin> sdaPins = device.Pins.Intersect(allSdaPins);

                // Find all pins that are connected to both SCL and SDA
                IEnumerable<NCPin> sclAndSdaPins = sclPins.Intersect(sdaPins);

                // Make sure each pin is on a single net
                sclPins = sclPins.Except(sclAndSdaPins).ToList();
                // ToList fixes the result so the Count and First calls below do not run the set
                // operations again.
                sdaPins = sdaPins.Except(sclAndSdaPins).ToList();

                // If both SCL and SDA pins are connected to one pin each, then this is an IC connected to an I2C bus
                if (sclPins.Count() == 1 && sdaPins.Count() == 1)
                {
                    // Exactly one SCL pin and one SDA pin are required; for example, 2 SCL pins
                    // and 1 SDA pin yields no descriptor for that component.
                    result.Add(new I2CDeviceDescriptor(device.ToDescriptor(), sclPins.First(), sdaPins.First()));
                }
            }

            return result;
        }

        /// <summary>
        /// Converts a device to an I2C device by finding two busses named SCL and SDA
        /// </summary>
        /// <param name="device">The test device to convert to an I2C device</param>
        private I2CDevice? ConvertTestDeviceToI2CDevice(TestDevice device)
        {
            // Make sure that files I2C defintion is included exactly once
            if (device.DeviceFile.IncludeFiles.Where(inc => Path.GetFileName(inc.ProjectFileName) == I2CFileName).Count() == 1)
            {
                // Make sure there are busses named SCL and SDA
                var sclBus = device.Busses.FirstOrDefault(b => b.Name == SclBusName);
                // Bus names are compared exactly, unlike net names, which only need to contain the
                // text.
                if (sclBus != null)
                {
                    var sdaBus = device.Busses.FirstOrDefault(b => b.Name == SdaBusName);
                    if (sdaBus != null)
                    {
                        return new I2CDevice(device, sclBus, sdaBus);
                    }
                }
            }

            // No potential I2C bus, return null, which can later be filtered out
            return null;
        }

        /// <summary>
        /// Stores a potential I2C device along with a list of pins its SCL and SDA busses are connected to
        /// </summary>
        /// <param name="Device">The expected I2C device</param>
        /// <param name="SclBus">The expected SCL bus of this I2C device</param>
        /// <param name="SdaBus">The expected SDA bus of this I2C device</param>
        private record I2CDevice(TestDevice Device, DeviceBus SclBus, DeviceBus SdaBus);

        /// <summary>
        /// The name of the I2C preamble file. This should be a file named IIC.xje in a preamble
        /// </summary>
        public static string I2CFileName { get; } = "IIC.xje";

        /// <summary>
        /// The name of the SCL busses.
        /// </summary>
        public static string SclBusName { get; } = "SCL";

        /// <summary>
        /// The name of the SDA bus.
        /// </summary>
        public static string SdaBusName { get; } = "SDA";
    }
}
