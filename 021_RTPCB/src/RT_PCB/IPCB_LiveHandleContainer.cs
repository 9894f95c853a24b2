/*
 * Exposes a one-method IUnknown COM interface that returns a raw native handle as IntPtr.
 */
using System.Runtime.InteropServices;
using System;

namespace RT_PCB
{
	[ComVisible(true)]
	[Guid("4D610EC9-399B-487C-AD01-AEEA5C3061D2")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_LiveHandleContainer
	{
		IntPtr GetHandle();
	}
}
