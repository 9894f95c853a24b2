/*
 * Feeds a netlist element controller with device, pin and net lists pushed in from outside, and
 * sets it to display all three kinds. SetLists replaces all three sequences and then invalidates
 * the base so it reads them again through the overridden getters. Before the first SetLists call
 * the getters return null.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.Controls.NetlistElement;
using NetlistElementDisplay = MELMELIA.Controls.Controllers.NetlistElementDisplay;
namespace MELMELIA.LayoutViewer.Controllers
{
    /// <summary>
    /// One instance per form scope, the same one LayoutFormLauncher wires to the form's netlist
    /// item.
    /// </summary>
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Form)]
    class LayoutViewerNetlistController : NetlistElementController
    {
        private IEnumerable<NetDescriptor> m_nets;
        private IEnumerable<PinDescriptor> m_pins;
        private IEnumerable<DeviceDescriptor> m_components;

        public LayoutViewerNetlistController() => base.Display = NetlistElementDisplay.Devices | NetlistElementDisplay.Pins | NetlistElementDisplay.Nets;

        public void SetLists(IEnumerable<NetDescriptor> nets, IEnumerable<DeviceDescriptor> devices, IEnumerable<PinDescriptor> pins)
        {
            this.m_nets = nets;
            this.m_pins = pins;
            this.m_components = devices;
            // Invalidate comes after all three fields are set, so the base never reads a
            // half-updated set.
            base.Invalidate();
        }

        protected override IEnumerable<DeviceDescriptor> GetDevices() => this.m_components;
        
        protected override IEnumerable<PinDescriptor> GetPins() => this.m_pins;
        
        protected override IEnumerable<NetDescriptor> GetNets() => this.m_nets;
    }
}
