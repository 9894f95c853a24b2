/*
 * Passes the slot whose serial number changed to event handlers.
 */
using System;

namespace MELMELIA.XJLinkManager
{
	class SerialNumberChangedEventArgs : EventArgs
	{
		public readonly int Slot;

		public SerialNumberChangedEventArgs(int slot)
		{
			Slot = slot;
		}
	}
}
