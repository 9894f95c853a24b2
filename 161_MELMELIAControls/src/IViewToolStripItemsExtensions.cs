using MELMELIA.Common;

namespace MELMELIA.Controls
{
    /// <summary>Points the view menu items at a single device, net or pin.</summary>
    public static class IViewToolStripItemsExtensions
    {
        public static void SetDevice(this IViewToolStripItems items, DeviceDescriptor device) => items.SetDevices(new[] { device });

        public static void SetNet(this IViewToolStripItems items, NetDescriptor net) => items.SetNets(new[] { net });

        public static void SetPin(this IViewToolStripItems items, PinDescriptor pin) => items.SetPins(new[] { pin });
    }
}
