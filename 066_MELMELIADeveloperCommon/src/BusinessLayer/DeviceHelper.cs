/*
 * Static helpers for device lists: trimming a note to one line and pulling device settings
 * descriptors out of selected list view items or drag-and-drop data. They also check whether a set
 * of descriptors is all one kind.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon;
using MELMELIA.Collections;

namespace MELMELIA.DeveloperCommon.BusinessLayer
{
	static public class DeviceHelper
	{
		/// <summary>
		/// Truncates a device note to cut off at any control character. This is to stop
		/// a device note spanning multiple lines. It also adds "..." to the end.
		/// </summary>
		/// <returns>The truncated device note</returns>
		static public string TruncateDeviceNote(string note)
		{
			// For "ab\ncd", the result is "ab...". A note with no control character is returned
			// unchanged without "...", and an empty note returns empty.
			for (int i = 0; i < note.Length; i++)
			{
				if (char.IsControl(note[i]))
				{
					return (note.Substring(0, i) + "...");
				}
			}

			return note;
		}

		static public StringKeyCollection<DeviceSettingsDescriptor> ExtractDataFromSelectedListViewItems(ListView.SelectedListViewItemCollection itemCol)
		{
			var devices = new StringKeyCollection<DeviceSettingsDescriptor>();
			foreach (ListViewItem item in itemCol)
			{
				// Items whose Tag is not a device settings descriptor are skipped.
				if (item.Tag is DeviceSettingsDescriptor desc)
				{
					devices.Add(item.Tag as DeviceSettingsDescriptor);
				}
			}

			return devices;
		}

		static public IEnumerable<DeviceSettingsDescriptor> ExtractDroppedDevices(DragEventArgs e)
		{
			// Only the first format on the data object is read. The result is null if its data is
			// not an enumerable of descriptors.
			string format = e.Data.GetFormats()[0];
			return e.Data.GetData(format) as IEnumerable<DeviceSettingsDescriptor>;
		}

		static public bool AllSameType(IEnumerable<DeviceSettingsDescriptor> devices)
		{
			int typesInCollection = 0;
			typesInCollection += devices.OfType<TestDeviceDescriptor>().Any() ? 1 : 0;
			typesInCollection += devices.OfType<ConnectPDDDeviceDescriptor>().Any() ? 1 : 0;
			typesInCollection += devices.OfType<LogicDeviceDescriptor>().Any() ? 1 : 0;
			typesInCollection += devices.OfType<IgnoredDeviceDescriptor>().Any() ? 1 : 0;
			typesInCollection += devices.OfType<ExcludedDeviceDescriptor>().Any() ? 1 : 0;
			typesInCollection += devices.OfType<UnfittedDeviceDescriptor>().Any() ? 1 : 0;
			// The method counts how many of the six descriptor kinds are present. An empty
			// collection gives 0 and returns false.
			return typesInCollection == 1;
		}
	}
}
