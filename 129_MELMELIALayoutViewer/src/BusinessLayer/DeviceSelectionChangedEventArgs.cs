/*
 * Event data carrying the device descriptors of a changed device selection, as given by the
 * sender.
 */
using System;
using System.Collections.Generic;
using MELMELIA.Common;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
	class DeviceSelectionChangedEventArgs : EventArgs
	{
		public IEnumerable<DeviceDescriptor> DeviceDescriptors { get;}

		public DeviceSelectionChangedEventArgs(IEnumerable<DeviceDescriptor> descriptors)
		{
			DeviceDescriptors = descriptors;
		}
	}
}
