/*
 * Declares a COM interface whose calls pass a raw IntPtr handle inbound only; the
 * interactive-process flags cross as one-byte booleans rather than four-byte values.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("96BB2943-F231-420B-8C3B-18AA4424A64F")]
	public interface IDelayedProcessControl
	{
		void Increment([In] IntPtr argHandle, [MarshalAs(UnmanagedType.I1)] bool argIsInteractiveProcess);

		void Decrement([In] IntPtr argHandle);

		int PostProcessDataIndex([In] IntPtr argHandle, [MarshalAs(UnmanagedType.I1)] bool argIsInteractiveProcess);

		void PostProcessAll();
	}
}
