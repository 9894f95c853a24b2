using System;

using MELMELIA.Common;
using MELMELIA.ProjectClasses;

using MELMELIA.XJEase.Compilation;

namespace MELMELIA.XJEase.Symbols
{
    /// <summary>
    /// Represents a XJEase variable symbol, optionally bound to a test device
    /// </summary>
    public partial class DeviceVariableSymbol
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceVariableSymbol"/> class.
        /// </summary>
        /// <param name="symbol">XJEase variable symbol</param>
        /// <param name="device">Device the symbol belongs to, if any</param>
        public DeviceVariableSymbol(VariableSymbol symbol, TestDevice device = null)
        {
            Device = device;
            VariableSymbol = symbol;
        }

        public TestDevice Device { get; set; }

        public bool IsForDevice(TestDevice checkDevice)
        {
            // A symbol with no device matches only a null check device, never a device-bound
            // request.
            if (Device == null)
            {
                return checkDevice == null;
            }
            // A non-null device is matched with its own Equals, so a null checkDevice gives
            // whatever that Equals returns for null.
            return Device.Equals(checkDevice);
        }

        /// <summary>
        /// Builds the qualified name used to tell apart same-named variables on different devices,
        /// e.g. board "B1", reference "U3", name "x" gives "B1.U3.x", with no board "U3.x", with no
        /// device just "x".
        /// </summary>
        public static string MakeName(string name, TestDevice device = null)
        {
            if (device == null)
            {
                return name;
            }
            if (device.Board != null)
            {
                return $"{device.Board.Name}.{device.Reference}.{name}";
            }
            return $"{device.Reference}.{name}";
        }

        public static string MakeName(VariableSymbol symbol, TestDevice device = null) =>
            MakeName(symbol.Name, device);

        /// <summary>
        /// Symbol string represention.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return MakeName(VariableSymbol, Device);
        }
    }
}
