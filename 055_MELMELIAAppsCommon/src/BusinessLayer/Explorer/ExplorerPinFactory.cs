/*
 * Creates the explorer pin object for a pin descriptor. It returns a McdExplorerPin when the pin's
 * net-classes component is a multicore JTAG component, and a plain ExplorerPin otherwise, passing
 * each the shared query, net-class and factory dependencies.
 */
using MELMELIA.AppsCommon.BusinessLayer.Explorer.Components;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Injection;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
    [Lifetime(Lifetime.Singleton, LifetimeScope.Project)]
    internal class ExplorerPinFactory : IExplorerPinFactory
    {
        private readonly INetClassesController m_netClasses;
        private readonly IQueryPinController m_queryPin;
        private readonly IQueryNetController m_queryNet;
        private readonly IQueryDeviceController m_queryDevice;
        private readonly ExplorerComponentFactory m_componentFactory;
        private readonly IExplorerNetFactory m_netFactory;


        public ExplorerPinFactory(
            INetClassesController netClasses, 
            IQueryPinController queryPin, 
            IQueryNetController queryNet, 
            IQueryDeviceController queryDevice, 
            ExplorerComponentFactory componentFactory,
            IExplorerNetFactory netFactory)
        {
            m_netClasses = netClasses;
            m_queryPin = queryPin;
            m_queryNet = queryNet;
            m_queryDevice = queryDevice;
            m_componentFactory = componentFactory;
            m_netFactory = netFactory;
        }

        public ExplorerPin Create(PinDescriptor pin)
        {
            // A null pin is rejected by the guard before any lookup.
            Guard.AgainstNull(pin, "pin");
            var ncPin = m_netClasses.GetNCPin(pin);
            // A pin with no net-classes record falls through to a plain ExplorerPin.
            if (ncPin != null && ncPin.Component.IsMulticoreJtagComponent)
            {
                // The factory passes itself in so the multicore pin can create the explorer pin
                // for its mapped core pin.
                return new McdExplorerPin(pin, m_queryPin, m_netClasses, m_queryNet, m_queryDevice, m_componentFactory, m_netFactory, this);
            }
            return new ExplorerPin(pin, m_queryPin, m_netClasses, m_queryNet, m_queryDevice, m_componentFactory, m_netFactory);
        }
    }
}
