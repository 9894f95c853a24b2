/*
 * Declares the plugin contracts for the circuit view. IPlugin answers whether a net, device or pin
 * can be viewed and builds context-menu items for lists of each. Four derived interfaces add view
 * actions for the analyser, explorer, layout and schematic. The layout plugin works on collections
 * with an add flag, while the others view single items. The analyser plugin also lists a net's
 * viewable pins and has no action for viewing a net.
 */
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.AppsCommon.CircuitView
{
	internal interface IPlugin
	{
		bool IsNetViewable(NetDescriptor net);

		IEnumerable<System.Windows.Forms.ToolStripMenuItem> GetNetContextMenuItems(
			List<NetDescriptor> nets);

		bool IsDeviceViewable(DeviceDescriptor device);

		IEnumerable<System.Windows.Forms.ToolStripMenuItem> GetDeviceContextMenuItems(
			List<DeviceDescriptor> devices);

		bool IsPinViewable(PinDescriptor pin);

		IEnumerable<System.Windows.Forms.ToolStripMenuItem> GetPinContextMenuItems(
			List<PinDescriptor> pins);
	}

	internal interface IAnalyserPlugin : IPlugin
	{
		IEnumerable<PinDescriptor> GetViewablePins(NetDescriptor net);

		void ViewDevice(DeviceDescriptor device);

		void ViewPin(PinDescriptor pin);
	}

	internal interface IExplorerPlugin : IPlugin
	{
		void ViewNet(NetDescriptor net);

		void ViewDevice(DeviceDescriptor device);

		void ViewPin(PinDescriptor pin);
	}

	internal interface ILayoutPlugin : IPlugin
	{
		void ViewNets(IEnumerable<NetDescriptor> nets, bool add);

		void ViewDevices(IEnumerable<DeviceDescriptor> devices, bool add);

		void ViewPins(IEnumerable<PinDescriptor> pins, bool add);
	}

	internal interface ISchematicPlugin : IPlugin
	{
		void ViewNet(NetDescriptor net);

		void ViewDevice(DeviceDescriptor device);

		void ViewPin(PinDescriptor pin);
	}
}
