/*
 * Shared, repointable handle to a WNet, so one merge redirects every holder.
 */
namespace MELMELIA.NetList.Edif.Flatten
{
    internal class WNetPtr
    {
        public WNetPtr(WNet net)
        {
            Net = net;
        }

        public WNet Net { get; set; }

        public static implicit operator WNet(WNetPtr ptr) => ptr.Net;
    }
}
