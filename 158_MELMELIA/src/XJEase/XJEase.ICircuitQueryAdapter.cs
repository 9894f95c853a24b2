namespace MELMELIA.XJEase
{
    using System.Collections.Generic;
    using MELMELIA.Common;
    using MELMELIA.NetClasses;

    /// <summary> Represents an object that can be used to query XJEase components.</summary>
    internal interface ICircuitQueryAdapter
    {
        /// <summary> Gets a flag indicating whether the JTAG chain is complete (no JTAG test errors). </summary>
        /// <returns>
        /// <c>true</c> if the JTAG chain is complete otherwise, <c>false</c>.
        /// </returns>
        bool IsChainComplete();

        /// <summary> Gets the JTAG devices in the order in which they are chained. </summary>
        /// <returns> An enumeration of JTAG devices. </returns>
        IEnumerable<JtagDeviceDescriptor> GetChainDevices();

        /// <summary>   Determines whether a board exists. </summary>
        /// <param name="name"> The name. </param>
        /// <returns>   true if the board exists, false if not. </returns>
        bool BoardExists(string name);

        /// <summary> Finds a device similar to XJEase's FIND_DEVICE() instruction. </summary>
        /// <param name="board">    The name of the board on which the device is located. This is a PATTERN_STRING. </param>
        /// <param name="device">   The name of the device. This is a PATTERN_STRING. </param>
        /// <returns> The device or null, if the device could not be found. </returns>
        DeviceDescriptor FindDevice(string board, string device);

        /// <summary> Finds devices similar to XJEase's FIND_DEVICE() or FIND_DEVICES() instructions. </summary>
        /// <param name="deviceRef">A string that refers to the device or devices.
        ///                         Either of their form "BOARD-DEVICE" or just "DEVICE".
        ///                         The board and device component is a PATTERN_STRING. </param>
        /// <returns>
        /// An enumeration of matching devices.
        /// </returns>
        IEnumerable<DeviceDescriptor> FindDevices(string deviceRef);

        /// <summary> Finds a specified embedded core that is attached to this device.</summary>
        /// <param name="device">   The device whose core to find. </param>
        /// <param name="coreName"> Name of the core to find. This is a PATTERN_STRING. </param>
        /// <returns>   The found core or null. </returns>
        JtagDeviceDescriptor FindCore(JtagDeviceDescriptor device, string coreName);

        /// <summary> Query if 'device' is multicore device. </summary>
        /// <param name="device">   The device to test.. </param>
        /// <returns>   True if multicore device, false if not. </returns>
        bool IsMulticoreDevice(DeviceDescriptor device);

        /// <summary> Finds a network. </summary>
        /// <param name="board">    The board that the network exists on. This is a PATTERN_STRING.</param>
        /// <param name="netName">  Name of the net. This is a PATTERN_STRING.</param>
        /// <returns>
        /// A <see cref="NetDescriptor"/> that represents a network.
        /// </returns>
        NetDescriptor FindNet(string board, string netName);

        /// <summary> Finds a pin. </summary>
        /// <remarks>
        /// Either board, device or pin will be null. If device is not null, pin <em>can</em> be null.
        /// If device is known, and pin is not null or "", then it is pin name that should be searched for.
        /// If device is known, and pin is "", then a JTAG devices should be searched for.
        /// If device is null, and pin is not null, then it will be board - device form.
        /// </remarks>
        /// <param name="board">   The board that this pin exists on. This is a PATTERN_STRING and could be null. </param>
        /// <param name="device">  The device that this pin exists on. This is a PATTERN_STRING and could be null. </param>
        /// <param name="pinNum">  Name of the pin. This is a PATTERN_STRING and could be null. </param> 
        /// <param name="suppressMissingError">Whether to suppress the "Pin Missing" error if the pin cannot be found.</param>
        /// <returns>
        /// A <see cref="PinDescriptor"/> that represents a pin or <c>null</c> if no <see cref="JtagDeviceDescriptor"/> could be found.
        /// </returns>
        PinDescriptor FindPin(string board, string device, string pinNum, out bool suppressMissingError);

        /// <summary>   Gets the device pin count. </summary>
        /// <param name="device">   The device. </param>
        /// <returns>   The device pin count. </returns>
        int GetDevicePinCount(DeviceDescriptor device);


        /// <summary>   Gets the net pin count. </summary>
        /// <param name="net">  The net. </param>
        /// <returns>   The net pin count. </returns>
        int GetNetPinCount(NetDescriptor net);
        /// <summary>
        /// Returns BSDL information for a JTAG device.
        /// </summary>
        ComponentBsdlInfo GetBsdlInfo(JtagDeviceDescriptor device);
        /// <summary>
        /// Each suppression query reports whether a missing-item error should be left unreported
        /// for the given item.
        /// </summary>
        bool ShouldSuppressMissingJtagErrors(DeviceDescriptor device);
        bool ShouldSuppressMissingPinErrors(PinDescriptor pin);
        bool ShouldSuppressMissingPinErrors(DeviceDescriptor pin);
        bool ShouldSuppressMissingJtagCoreErrors(JtagDeviceDescriptor device, string coreName);
    }
}
