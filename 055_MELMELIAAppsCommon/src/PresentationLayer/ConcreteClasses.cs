using MELMELIA.AppsCommon;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    /// <summary>
    /// Non-abstract subclass so the designer can instantiate a device selector.
    /// </summary>
    class ConcreteDeviceSelector : DeviceSelector
    {
        public ConcreteDeviceSelector() { }
    }

    /// <summary>
    /// Non-abstract subclass so the designer can instantiate a net selector.
    /// </summary>
    class ConcreteNetSelector : NetSelector
    {
        public ConcreteNetSelector() { }
    }
}
