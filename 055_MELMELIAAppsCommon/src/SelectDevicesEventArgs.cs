using System;
using System.Collections.Generic;

namespace MELMELIA.AppsCommon
{
	/// <summary>
	/// Carries the board a SELECTDEVICE command targets and the devices it selects.
	/// </summary>
	public class SelectDevicesEventArgs : EventArgs
	{
		/// <summary>
		/// Gets or sets the board name on which the SELECTDEVICE command should have an effect
		/// </summary>
		public string BoardName { get; set; }

		/// <summary>
		/// This list is created empty and cannot be replaced, only filled.
		/// </summary>
		public List<string> SelectedDevices { get; } = new List<string>(0);
	}
}
