/*
 * Maps device, pin and net descriptors to their NetClasses component, pin and net objects.
 */
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
    public interface INetClassesController
    {
        NCComponent GetNCComponent(DeviceDescriptor descriptor);
        NCPin GetNCPin(PinDescriptor desc);
        NCNet GetNCNet(NetDescriptor net);
    }
}
