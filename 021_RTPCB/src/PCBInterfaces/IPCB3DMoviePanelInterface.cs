/*
 * Declares a two-method COM interface; UpdateFromBoard takes an inbound int key-frame ID, and
 * EnableDisableControls takes a one-byte boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("3A3F2813-C239-4E18-8E5E-499E18E4B949")]
	public interface IPCB3DMoviePanelInterface
	{
		void UpdateFromBoard([In] int argToFocusKeyFrameID);

		void EnableDisableControls([In][MarshalAs(UnmanagedType.I1)] bool argEnable);
	}
}
