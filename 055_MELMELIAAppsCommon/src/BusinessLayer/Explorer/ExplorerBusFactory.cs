/*
 * Creates an ExplorerBus for a bus descriptor, passing along the three query controllers held by
 * the factory and a new PinAccessCollection.
 */
using Autofac;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	[Lifetime(Lifetime.InstancePerLifetimeScope)]
	public class ExplorerBusFactory : IExplorerBusFactory
	{
		private readonly IQueryDeviceController m_queryDevice;
		private readonly INetClassesController m_netClasses;
		private readonly IQueryBusController m_queryBus;

		public ExplorerBusFactory(IQueryDeviceController queryDevice, INetClassesController netClasses, IQueryBusController queryBus)
		{
			m_queryDevice = queryDevice;
			m_netClasses = netClasses;
			m_queryBus = queryBus;
		}

		public ExplorerBus Create(DeviceBusDescriptor device)
		{
			// Because each bus gets its own new PinAccessCollection instance, no bus shares that
			// collection with another.
			return new ExplorerBus(device, new PinAccessCollection(), m_queryDevice, m_netClasses, m_queryBus);
		}
	}
}
