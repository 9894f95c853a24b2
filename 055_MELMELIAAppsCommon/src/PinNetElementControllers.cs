/*
 * Defines netlist element controllers that keep themselves current with the project. The abstract
 * base subscribes to the project-changed event when it is constructed, invalidates itself on each
 * change, and removes the subscription when disposed. Each concrete controller fills the four
 * PopulateCore outputs from the query controllers it was given and sets to null whichever of nets,
 * devices, pins and pin-to-net pairs it does not show. The devices view supplies only devices, the
 * explorer view supplies nets, devices and pins, and the pins view supplies devices plus
 * pin-to-net pairs.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.Controls.Controllers;

namespace MELMELIA.AppsCommon {
	/// <summary>
	/// Base for disposable netlist element controllers (PinsNetlistElementController,
	/// ExplorerNetlistElementController, DevicesNetlistElementController) that automatically update themselves
	/// when the project gets changed.
	/// </summary>
	public abstract class UpdatableNetlistElementController : NetlistElementController, IDisposable {
		private readonly IProjectChangedController m_projectChanged;
		private bool m_isDisposed;

		public UpdatableNetlistElementController(IProjectChangedController projectChanged) {
			m_projectChanged = projectChanged;
			// Subscribing in the constructor means the event source holds a reference to this
			// controller until Dispose removes the handler.
			m_projectChanged.ProjectChanged += ProjectChanged;
		}

		void ProjectChanged(object sender, EventArgs e) {
			Invalidate();
		}
		
		public void Dispose() {
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing) {
			// Only the first call unsubscribes, because later calls find m_isDisposed already set.
			if (!m_isDisposed) {
				if (disposing) {
					m_projectChanged.ProjectChanged -= ProjectChanged;
				}
			}
			m_isDisposed = true;
		}
	}

	/// <summary>
	/// Pin net controller to show devices in boundary scan circuit
	/// </summary>
	public class DevicesNetlistElementController : UpdatableNetlistElementController {
		private readonly IQueryDeviceController m_deviceCtrl;
		
		public DevicesNetlistElementController(IProjectChangedController projectChanged, IQueryDeviceController deviceCtrl)
			: base(projectChanged) {
			m_deviceCtrl = deviceCtrl;
		}
		
		protected override void PopulateCore(out IEnumerable<NetDescriptor> nets, out IEnumerable<DeviceDescriptor> devices,
			out IEnumerable<PinDescriptor> pins, out IEnumerable<Tuple<PinDescriptor, NetDescriptor>> pinNets) {
			nets = null;
			devices = m_deviceCtrl.GetDevicesInCircuit();
			pins = null;
			pinNets = null;
		}
	}

	/// <summary>
	/// Pin net controller to show the netlist as displayed in the explorer
	/// </summary>
	[LifetimeAttribute(Lifetime.PerDependency)]
	public class ExplorerNetlistElementController : UpdatableNetlistElementController {
		private readonly IQueryDeviceController m_deviceCtrl;
		private readonly IQueryPinController m_pinCtrl;
		private readonly IQueryNetController m_netCtrl;
		
		public ExplorerNetlistElementController(IProjectChangedController projectChanged, IQueryDeviceController deviceCtrl,
			IQueryPinController pinCtrl, IQueryNetController netCtrl)
			: base(projectChanged) {
			m_deviceCtrl = deviceCtrl;
			m_pinCtrl = pinCtrl;
			m_netCtrl = netCtrl;
		}
		
		protected override void PopulateCore(out IEnumerable<NetDescriptor> nets, out IEnumerable<DeviceDescriptor> devices,
			out IEnumerable<PinDescriptor> pins, out IEnumerable<Tuple<PinDescriptor, NetDescriptor>> pinNets) {
			nets = m_netCtrl.GetNetsInCircuit();
			devices = m_deviceCtrl.GetDevicesInCircuit();
			pins = m_pinCtrl.GetPinsInCircuit();
			pinNets = null;
		}
	}

	/// <summary>
	/// Pin net controller to show all the pins in the netlist
	/// </summary>
	/// <seealso cref="MELMELIA.Controls.Controllers.NetlistElementController" />
	[LifetimeAttribute(Lifetime.PerDependency)]
	public class PinsNetlistElementController : UpdatableNetlistElementController {
		private readonly IQueryDeviceController m_deviceCtrl;
		private readonly IQueryPinController m_pinCtrl;
		private readonly bool m_selectingExternalBoards;

		public PinsNetlistElementController(IProjectChangedController projectChanged, IQueryDeviceController deviceCtrl,
			IQueryPinController pinCtrl, bool selectExternalBoards = false)
			: base(projectChanged) {
			m_deviceCtrl = deviceCtrl;
			m_pinCtrl = pinCtrl;
			m_selectingExternalBoards = selectExternalBoards;
		}
		
		protected override void PopulateCore(out IEnumerable<NetDescriptor> nets, out IEnumerable<DeviceDescriptor> devices,
			out IEnumerable<PinDescriptor> pins, out IEnumerable<Tuple<PinDescriptor, NetDescriptor>> pinNets) {
			nets = null;
			// The flag picks devices and pins on external hardware instead of those in the
			// circuit, and both sources switch together.
			devices = m_selectingExternalBoards ? m_deviceCtrl.GetDevicesOnExternalHardware() : m_deviceCtrl.GetDevicesInCircuit();
			pins = null;
			var ps = m_selectingExternalBoards ? m_pinCtrl.GetPinsOnExternalHardware() : m_pinCtrl.GetPinsInCircuit();
			// Select is lazy, so GetNet runs for each pin only when the pairs are enumerated, not
			// when PopulateCore returns.
			pinNets = ps.Select(p => new Tuple<PinDescriptor, NetDescriptor>(p, m_pinCtrl.GetNet(p)));
		}
	}
}
