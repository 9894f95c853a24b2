/*
 * Turns each device settings type into the label shown to users, through one extension method with
 * a switch and no shared state.
 */
namespace MELMELIA.AppsCommon
{
    public static class DeviceSettingsTypeExtensions
    {
        public static string DisplayName(this DeviceSettingsType type)
        {
            switch (type)
            {
                // Connect is shown as "Passive", not by its enum name.
                case DeviceSettingsType.Connect:
                    return "Passive";
                case DeviceSettingsType.Excluded:
                    return "Excluded";
                case DeviceSettingsType.Ignored:
                    return "Ignored";
                case DeviceSettingsType.JTAG:
                    return "JTAG";
                case DeviceSettingsType.JTAGTest:
                    return "JTAG Test";
                case DeviceSettingsType.Logic:
                    return "Logic";
                case DeviceSettingsType.Test:
                    return "Test";
                case DeviceSettingsType.Unfitted:
                    return "Unfitted";
                case DeviceSettingsType.Unknown:
                    return "Unknown";
                // Any value without a case, such as an out-of-range cast, gives an empty label
                // rather than throwing.
                default:
                    return string.Empty;
            }
        }
    }
}
