using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Target
{
    /// <summary>
    /// Circuit lookups that write their results through ref parameters.
    /// </summary>
    public interface ITargetCircuitQuery
    {
        /// <summary>
        /// Gets the device type of the device with the downloaded device file,
        /// or empty string if no such device file.
        /// </summary>
        /// <param name="deviceRef">[in] The devicename.</param>
        /// <param name="result">[out] Empty string if the device has no
        /// downloaded device file, otherwise the file's devicetype.</param>
        void GetDeviceType(StringValue deviceRef, ref StringValue result);

        /// <summary>
        /// Returns the Net that a pin is attached to, in the format DEVICE.PIN
        /// </summary>
        /// <param name="bus">[in] The bus, which should contain one pin.</param>
        /// <param name="netName">[out] The net attached to the device pin, in the format DEVICE.PIN</param>
        void GetNetFromPin(BusRef bus, ref StringValue netName);

        /// <summary>
        /// Returns the Net that a pin is attached to, in the format DEVICE.PIN
        /// </summary>
        /// <param name="pinRef">[in] The bus, which should contain one pin.</param>
        /// <param name="netName">[out] The net attached to the device pin, in the format DEVICE.PIN</param>
        void GetNetFromPin(StringValue pinRef, ref StringValue netName);

        /// <summary>
        /// Pin counts reported for a device or net.
        /// </summary>
        void GetPinCountOnDevice(StringValue deviceRef, ref IntValue count);
        void GetPinCountOnNet(StringValue netRef, ref IntValue count);
        void GetPinFromBus(BusRef bus, ref StringValue pin);

        /// <summary>
        /// Breaks a pin down into its board, device and pin number.
        /// </summary>
        void GetPinInfo(BusRef bus, ref StringValue board, ref StringValue device, ref StringValue pinNum);
        void GetPinInfo(StringValue pinRef, ref StringValue board, ref StringValue device, ref StringValue pinNum);

        /// <summary>
        /// Find the pin corresponding to a pinlist index
        /// </summary>
        /// <param name="deviceRef">
        /// 
        /// The device on which the pin is located.</param>
        /// <param name="index"></param>
        /// <param name="pin"></param>
        void GetPinOnDevice (StringValue deviceRef, IntValue index, ref StringValue pin);

        /// <summary>
        /// Find the pin corresponding to a netlist index
        /// </summary>
        /// <param name="netRef">The net on which the pin is located.</param>
        /// <param name="index"></param>
        /// <param name="pin"></param>
        void GetPinOnNet(StringValue netRef, IntValue index, ref StringValue pin);
        void Pinnum(BusRef bus, ref StringValue pinNum);      
        /// <summary>
        /// Result is written as an IntValue, not a bool.
        /// </summary>
        void Readable (BusRef bus, ref IntValue result);
        void Writeable (BusRef bus, ref IntValue result);
        /// <summary>
        /// These overloads check whether the given value could be written to the pins.
        /// </summary>
        void Writeable(BusRef bus, IntValue proposedValue, ref IntValue result);
        void Writeable(BusRef bus, InputWriteValue proposedValue, ref IntValue result);
    }
}
