/*
 * Holds the outcome of parsing device references: found devices, an error text, and
 * device/core-reference pairs whose core was unresolved; error results always carry no devices.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;

namespace MELMELIA.XJEase
{
    public record ReferenceParseResult(IEnumerable<DeviceDescriptor> Devices, string Error, IEnumerable<(JtagDeviceDescriptor, string CoreRef)> MissingCores)
    {
        /// <summary>
        /// Delegates with an empty missing-core sequence, so MissingCores is never null here.
        /// </summary>
        public static ReferenceParseResult CreateErrorResult(string error)
            => CreateErrorResult(error, Enumerable.Empty<(JtagDeviceDescriptor DeviceDescriptor, string CoreRef)>());

        public static ReferenceParseResult CreateErrorResult(string error, IEnumerable<(JtagDeviceDescriptor DeviceDescriptor, string CoreRef)> missingCores)
            => new(Enumerable.Empty<DeviceDescriptor>(), error, missingCores);

        /// <summary>
        /// Null when Devices is empty, as on every error result.
        /// </summary>
        public DeviceDescriptor? FirstDevice => Devices.FirstOrDefault();
    }
}
