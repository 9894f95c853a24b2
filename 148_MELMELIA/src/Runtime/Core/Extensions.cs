using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.Runtime
{
    public static class ActivePinAccessExtensions
    {
        /// <summary>True if the pin can be driven or read now (its device is in the current chain, or its hardware is ready).</summary>
        public static bool CanAccess(this IActivePin pin) => pin.IsOutputReady || pin.IsInputReady || pin.IsAcInputReady;
    }
}

namespace MELMELIA.Runtime
{
    using MELMELIA.Runtime.ExternalHardware;

    /// <summary>The external test hardware of each external board type.</summary>
    public static class ExternalHardwareExtensions
    {
        /// <summary>
        /// The machine that drives an external board. The XJLink2-pin and SPEA machines are not
        /// in this build (see the project file), so every external board type is refused.
        /// </summary>
        public static IExternalHardware CreateExternalMachine(this BoardType type, RTCircuit circuit, RTBoard board, HardwareHandle hwif) =>
            throw new CircuitException($"External hardware of type {type} on board {board.Name} is not supported.");

        /// <summary>The pin of an external board for a netlist pin; null where the board type has no such pin.</summary>
        public static IActivePin GetActivePin(this BoardType type, RTComponent component, RTSimpleNet net, NCPin pin) => null;
    }
}
