/*
 * Answers bus questions about a pin or a net for the explorer. Buses on a pin come straight from
 * the bus query controller and are wrapped in new ExplorerBus objects on every call. Buses on a
 * net are looked up per supernet and kept for the life of this instance, so any later net in the
 * same supernet reuses the first result. The text for other buses leaves out those owned by the
 * current pin's device, sorts the rest with NumStringComparer and joins them with commas.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.Model;
using MELMELIA.NetClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	/// <summary>
	/// Application service managing functions related to <see cref="ExplorerBus"/>
	/// </summary>
	[Lifetime(Lifetime.InstancePerLifetimeScope)]
	public class ExplorerBusService
	{
		private readonly IQueryBusController m_queryBusController;
		private readonly INetClassesController m_netClassesController;
		private readonly IExplorerBusFactory m_busFactory;

		private readonly Dictionary<NCNetBase, DeviceBusDescriptor[]> m_bussesOnNetsCache = new Dictionary<NCNetBase, DeviceBusDescriptor[]>();

		public ExplorerBusService(IExplorerBusFactory busFactory, IQueryBusController queryBus, INetClassesController queryNet)
		{
			m_queryBusController = queryBus;
			m_netClassesController = queryNet;
			m_busFactory = busFactory;
		}

		public IEnumerable<ExplorerBus> GetBussesOnPin(PinDescriptor pin)
		{
			return m_queryBusController.GetBussesForPin(pin).Select(b => m_busFactory.Create(b));
		}

		public string GetBussesOnPinDisplayText(PinDescriptor pin)
		{
			return m_queryBusController.GetBussesForPin(pin).Select(b => GetBusDisplayName(b, pin.Device)).StringJoin(", ");
		}

		public string GetOtherBussesOnNetDisplayText(NetDescriptor netDescriptor, PinDescriptor currentPin)
		{
			return GetOtherBussesDisplayString(netDescriptor, currentPin);
		}

		/// <summary>
		/// Retrieves and caches busses on a supernet
		/// </summary>
		/// <remarks>This operation can be expensive hence the cache</remarks>
		private DeviceBusDescriptor[] GetBussesOnSuperNet(NetDescriptor netDescriptor)
		{
			NCNetBase key = GetKey(netDescriptor);

			// A net with no netlist counterpart, or one without a supernet, gets an empty array,
			// and that empty result is not cached.
			if (key == null)
			{
				return new DeviceBusDescriptor[0];
			}

			if (m_bussesOnNetsCache.TryGetValue(key, out DeviceBusDescriptor[] buses))
			{
				return buses;
			}

			// ToArray makes the cached value a fixed snapshot rather than a query that would run
			// again on every read.
			var allBusses = m_queryBusController.GetBussesOnSuperNet(netDescriptor).ToArray();

			m_bussesOnNetsCache.Add(key, allBusses);

			return allBusses;
		}

		/// <summary>
		/// Gets description of other busses on the same net
		/// </summary>
		private string GetOtherBussesDisplayString(NetDescriptor netDescriptor, PinDescriptor currentPin)
		{
			var allBusses = GetBussesOnSuperNet(netDescriptor);

			var a = allBusses
				.Where(b => !b.ParentDevice.Equals(currentPin.Device))
				.Select(r => GetBusDisplayName(r, currentPin.Device))
				.ToList();

			a.Sort(NumStringComparer.Instance);

			return a.StringJoin(", ");
		}

		private string GetBusDisplayName(DeviceBusDescriptor descriptor, DeviceDescriptor currentPinDevice)
		{
			// Builds a short-lived ExplorerBus only to reuse its device-relative naming.
			return m_busFactory.Create(descriptor).GetBusDisplayName(currentPinDevice);
		}

		private NCNetBase GetKey(NetDescriptor net)
		{
			return m_netClassesController.GetNCNet(net)?.SuperNet;
		}
	}
}
