/*
 * Supplies the netlist element with nets, devices, pins and pin-to-net pairs taken live from the
 * project query controllers, and calls Invalidate whenever the project reports a major change. The
 * constructor subscribes to ProjectChanged, so Dispose must run to drop that subscription; until
 * it does, the project-changed controller's event keeps this instance reachable. The
 * ExternalBoardDevicesOnTop display flag switches both devices and pins to the external-hardware
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Controls.NetlistElement;

namespace MELMELIA.AppsCommon.BusinessLayer.Controllers
{
    [Lifetime(Lifetimes.DebugConnectionTestScope)]
    public class UpdatableNetlistElementController : NetlistElementController, IDisposable
    {
        public UpdatableNetlistElementController(
            IProjectChangedController projectChanged,
            IQueryNetController netCtrl,
            IQueryDeviceController deviceCtrl,
            IQueryPinController pinCtrl)
        {
            m_projectChanged = projectChanged;
            m_projectChanged.ProjectChanged += m_projectChanged_ProjectChanged;
            m_netCtrl = netCtrl;
            m_deviceCtrl = deviceCtrl;
            m_pinCtrl = pinCtrl;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The m_isDisposed guard stops a second Dispose from unsubscribing again. The flag is set
        /// even when disposing is false.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_projectChanged.ProjectChanged -= m_projectChanged_ProjectChanged;
            }
            m_isDisposed = true;
        }

        private void m_projectChanged_ProjectChanged(object sender, PendingChangesEventArgs e)
        {
            // Only Major dirtiness triggers a refresh; lesser pending changes leave the element's
            // data as it is.
            if (e.PendingChanges.IsSet(ProjectDirtiness.Major))
            {
                Invalidate();
            }
        }

        protected override IEnumerable<NetDescriptor> GetNets()
        {
            return m_netCtrl.GetNetsInCircuit();
        }

        protected override IEnumerable<DeviceDescriptor> GetDevices()
        {
            // With ExternalBoardDevicesOnTop set, this returns only the devices on external
            // hardware, not the ones in the circuit. GetPins follows the same rule, so devices and
            // pins stay consistent.
            if (Display.HasFlag(NetlistDisplayOption.ExternalBoardDevicesOnTop))
            {
                return m_deviceCtrl.GetDevicesOnExternalHardware();
            }

            return m_deviceCtrl.GetDevicesInCircuit();
        }

        protected override IEnumerable<PinDescriptor> GetPins()
        {
            if (Display.HasFlag(NetlistDisplayOption.ExternalBoardDevicesOnTop))
            {
                return m_pinCtrl.GetPinsOnExternalHardware();
            }

            return m_pinCtrl.GetPinsInCircuit();
        }

        protected override IEnumerable<(PinDescriptor pin, NetDescriptor net)> GetPinsOnNets()
        {
            // The pins are the ones GetPins lists, so they follow the same display flag.
            IEnumerable<PinDescriptor> pins = GetPins();

            // Pins with no net are dropped, so three pins where one gets null from GetNet give two
            // pairs. The query is lazy, so GetNet runs again each time the result is enumerated.
            return pins.Select(p => (p, net: m_pinCtrl.GetNet(p))).Where(x => x.net != null);
        }

        private readonly IProjectChangedController m_projectChanged;
        private readonly IQueryNetController m_netCtrl;
        private readonly IQueryDeviceController m_deviceCtrl;
        private readonly IQueryPinController m_pinCtrl;
        /// <summary>
        /// Set once Dispose has run, so the handler is not removed twice.
        /// </summary>
        private bool m_isDisposed;
    }
}
