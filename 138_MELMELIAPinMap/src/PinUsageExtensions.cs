/*
 * Sorts PinUsage values into JTAG signal groups, each covering one signal and its three variants,
 * and reports XJ-Link 1 support from an attribute on the enum member.
 */
using MELMELIA.Preamble;
using MELMELIA.Collections;
using MELMELIA.Reflection;

namespace MELMELIA.PinMap
{
    public static class PinUsageExtensions
    {
        public static bool IsTdiPin(this PinUsage usage)
            => usage == PinUsage.TDI || usage == PinUsage.TDI2 || usage == PinUsage.TDI3 || usage == PinUsage.TDI4;

        public static bool IsTdoPin(this PinUsage usage)
            => usage == PinUsage.TDO || usage == PinUsage.TDO2 || usage == PinUsage.TDO3 || usage == PinUsage.TDO4;

        public static bool IsTmsPin(this PinUsage usage)
            => usage == PinUsage.TMS || usage == PinUsage.TMSb || usage == PinUsage.TMSc || usage == PinUsage.TMSd;

        public static bool IsTckPin(this PinUsage usage)
            => usage == PinUsage.TCK || usage == PinUsage.TCKb || usage == PinUsage.TCKc || usage == PinUsage.TCKd;

        /// <summary>
        /// RTCK has no variants, so it is tested on its own alongside the four groups.
        /// </summary>
        public static bool IsJtagPin(this PinUsage usage)
            => usage == PinUsage.RTCK || usage.IsTmsPin() || usage.IsTckPin() || usage.IsTdiPin() || usage.IsTdoPin();

        /// <summary>
        /// Support is marked by tagging the enum member with SupportsXJLink1Attribute.
        /// </summary>
        public static bool SupportsXJLink1(this PinUsage usage) => usage.HasAttribute<SupportsXJLink1Attribute>();
    }
}
