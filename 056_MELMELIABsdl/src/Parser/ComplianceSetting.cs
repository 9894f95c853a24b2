using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.Bsdl.Parser
{
    /// <summary>
    /// Represents the drive levels on the list of compliance enable ports.
    /// </summary>
    internal readonly struct ComplianceSetting
    {
        public List<PortRef> Ports { get; }

        public Pattern CompliancePattern { get; }

        public ComplianceSetting(List<PortRef> ports, Pattern pattern)
        {
            // Copies the list so reversing it leaves the caller's list untouched.
            Ports = ports.ToList();
            Ports.Reverse();        // The defined order of the ports matches the reverse IR and Boundary Scan Register
            CompliancePattern = pattern;
        }

        public DriveValue GetValue(PortId port)
        {
            // Throws for a port that is not in the compliance list instead of returning a default
            // drive.
            var index = Ports.FindIndex(p => p.Id.Equals(port));
            if (index < 0)
                throw new ArgumentException($"Port {port} is not a compliance port");
            var mask = CompliancePattern.Mask[index];
            var value = CompliancePattern.Value[index];
            // A masked-out bit means no fixed level, so the port is driven opposite its initial
            // value.
            var result = mask ? (value ? DriveValue.one : DriveValue.zero) : DriveValue.driveToOppositeInitialValue;
            return result;
        }
    }
}
