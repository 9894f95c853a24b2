/*
 * Turns a circuit test function's comma-separated tagged device list into DeviceRef objects.
 */
namespace MELMELIA.ProjectClasses
{
    using System.Collections.Generic;
    using System.Linq;

    public static class CircuitTestFunctionExtensions
    {
        public static IEnumerable<DeviceRef> GetTaggedDeviceReferences(this CircuitTestFunction circuitTestFunction, Project preamble)
        {
            List<DeviceRef> deviceRefs = new List<DeviceRef>();
            // A null tag list gives an empty result. Otherwise empty entries between commas are
            // dropped and each entry is trimmed.
            var deviceString = circuitTestFunction.GetTaggedProperties(preamble).TaggedDevices;
            if (deviceString != null)
            {
                var deviceList =
                    deviceString.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries)
                        .Select(d => d.Trim());
                foreach (var device in deviceList)
                {
                    // An entry with a dot is split into device and pin parts: "U1.PINS" gives
                    // DeviceRef("U1", "PINS"). Text after a second dot is ignored. An entry with
                    // no dot uses the single-argument constructor.
                    if (device.Contains('.'))
                    {
                        var refString = device.Split('.');
                        deviceRefs.Add(new DeviceRef(refString[0], refString[1]));
                    }
                    else
                    {
                        deviceRefs.Add(new DeviceRef(device));
                    }
                }
            }
            return deviceRefs;
        }
    }

}
