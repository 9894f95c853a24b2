using MELMELIA.Runtime;
using MELMELIA.Runtime.Circuit;


namespace MELMELIA.XJEase.Runtime
{
    /// <summary>
    /// Retrieve parts of the circuit and related information
    /// </summary>
    /// <remarks>
    /// If additional functions are added to this interface, ensure that ISimulationServer gets new
    /// corresponding functions added to send & receive appropriate values.
    /// </remarks>
    internal interface IRuntimeCircuitQuery
    {
        /// <summary>
        /// Get a symbol for a bus containing pins
        /// </summary>
        /// <param name="bus">bus</param>
        /// <param name="index">index</param>
        /// <returns>the active pin</returns>
        IActivePin FindBusPin(RuntimeBus bus, int index);

        /// <summary>
        /// Find a circuit device in the current circuit given the device reference;
        /// </summary>
        /// <param name="deviceRef">device ref or alias</param>
        /// <param name="wantJtagDevice">if true the device should have a device file describing its pins</param>
        /// <returns>a valid circuit device or null</returns>
        RTComponent FindDevice(string deviceRef, bool wantJtagDevice = false);

        /// <summary>
        /// Find a circuit net in the current circuit
        /// </summary>
        /// <param name="netRef">the net ref or alias</param>
        /// <returns>the circuit net or null</returns>
        RTNetLink FindNet(string netRef);

        /// <summary>
        /// Find a pin instance according to a ref string (bga ref or device + pin)
        /// </summary>
        /// <param name="pinRef">the abstract ref string, possibly an alias</param>
        /// <returns>the found pin</returns>
        /// <remarks>
        /// Include boundary pins but not external pins 
        /// </remarks>
        IActivePin FindPin(string pinRef);

        /// <summary>
        /// Each call creates a new parser for device range expressions bound to this circuit.
        /// </summary>
        DeviceRangeParser CreateDeviceRangeParser();
    }
}
