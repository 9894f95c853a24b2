/*
 * Presents one device bus in the explorer: its name, prefixed with the owning device when seen
 * from another device, a summary row, and a listing of its pins. Pins queries the bus controller
 * and the netlist classes again on every enumeration, and BriefProperties enumerates it in full to
 * fill the pin-name column. Pins that are missing from the netlist are still listed, with names
 * taken from the device file.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls.TreeList;
using MELMELIA.Controls.Utilities;
using MELMELIA.NetClasses;
using MELMELIA.TestCoverage.AccessLayer;

namespace MELMELIA.AppsCommon.BusinessLayer.Explorer
{
	[Lifetime(Lifetime.InstancePerLifetimeScope)]
	public class ExplorerBus
	{
		private readonly IQueryDeviceController m_queryDevice;
		private readonly IQueryBusController m_queryBus;
		private readonly INetClassesController m_netClasses;
		private readonly PinAccessCollection m_accessCollection;

		public ExplorerBus(DeviceBusDescriptor descriptor, PinAccessCollection accessCollection, IQueryDeviceController queryDevice, INetClassesController netClasses, IQueryBusController queryBus)
		{
			Descriptor = descriptor;
			m_accessCollection = accessCollection;
			m_queryDevice = queryDevice;
			m_queryBus = queryBus;
			m_netClasses = netClasses;
		}

		public DeviceBusDescriptor Descriptor { get; }

		public string GetBusDisplayName(DeviceDescriptor device)
		{
			// Example: bus DATA owned by U1 and viewed from U2 reads as U1's display name, a dot,
			// then DATA; viewed from U1 it is just DATA.
			if (!Descriptor.ParentDevice.Equals(device))
			{
				return $"{m_queryDevice.DisplayName(Descriptor.ParentDevice)}.{Descriptor.BusName}";
			}
			return Descriptor.BusName;
		}

		public TreeListComboRow BriefProperties(PinDescriptor pin)
		{
			return new TreeListComboRow(new string[]
			{
				GetBusDisplayName(pin.Device),
				EnumStringAttribute.ToString(m_queryBus.GetBusDisableValue(pin, Descriptor)),
				Pins.Select(p => p.Name).StringJoin(",")
			});
		}

		public IEnumerable<ExplorerBusPin> Pins
		{
			get
			{
				var pins = m_queryBus.GetPinsOnBus(Descriptor).ToList();
				var component = m_netClasses.GetNCComponent(Descriptor.ParentDevice);
				var deviceFilePinNames = m_queryBus.GetPinNamesFromDeviceFile(Descriptor);

				// Walks the bus list from last to first, so the entry with the highest index is
				// yielded first.
				for (int i = pins.Count - 1; i >= 0; i--)
				{
					PinDescriptor desc = pins[i];
					NCPin netPin = desc == null ? null : m_netClasses.GetNCPin(desc);
					if (netPin != null)
					{
						// A pin on the bus's own component shows only its pin number; a pin on
						// another component shows its full display name.
						yield return new ExplorerBusPin
						{
							Descriptor = desc,
							Name = netPin.Component == component ? netPin.PinNum : netPin.DisplayName,
							PinAccess = m_accessCollection[netPin].GetDescription(),
							ExistsInCircuit = true,
						};
					}
					else
					{
						// Maps i onto the device-file name order: with 8 pins, i = 7 gives
						// busIndex 0, so the pin is named from the first device-file entry and
						// reported as Bit[7].
						int busIndex = (pins.Count - 1) - i;
						yield return new ExplorerBusPin
						{
							Descriptor = null,
							Name = deviceFilePinNames.ElementAt(busIndex),
							PinAccess = $"Bit[{i}] not found in netlist",
							ExistsInCircuit = false,
						};
					}
				}
			}
		}
	}

	public struct ExplorerBusPin
	{
		public PinDescriptor Descriptor { get; set; }
		public string Name { get; set; }
		public string PinAccess { get; set; }
		public bool ExistsInCircuit { get; set; }
	}
}
