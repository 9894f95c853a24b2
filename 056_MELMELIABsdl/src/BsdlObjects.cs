/*
 * Defines the pin-usage flags, a clock-port spec with a read-only frequency, and the kinds of
 * register definition.
 */
using System;
using MELMELIA.Common;

namespace MELMELIA.Bsdl
{
    /// <summary>
    /// Specifies what a package pin is used for.
    /// </summary>
    [Flags]
    internal enum PortUsage
    {
        /// <summary>
        /// Zero means no flag is set; compare with equality, since HasFlag(Unused) is true for
        /// every value.
        /// </summary>
        Unused = 0b00000,
        Boundary = 0b00001,
        Grouped = 0b00010,
        ScanPort = 0b00100,
        Compliance = 0b01000
    }

    internal class TckPortSpec : ScanPortSpec
    {
        public readonly double Frequency;
    }

    internal enum RegisterDefType
    {
        Boundary,
        Bypass,
        DeviceId,
        User
    }
}
