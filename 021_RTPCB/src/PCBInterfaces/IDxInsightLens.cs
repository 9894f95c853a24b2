/*
 * Redeclares every IInsightLens member with new, in the same order, because COM interop builds an
 * IUnknown interface's vtable only from the members it declares itself.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("3F85E533-70E3-4AFD-B771-51229C350AB8")]
	public interface IDxInsightLens : IInsightLens
	{
		new IntPtr SetupLocation();

		new void PaintToDC(IntPtr argDC, int argPCBCursorX, int argPCBCursorY);

		new void Notify_Invisible();

		new void Notify_UpdateLayerTabs();

		new void OnIdle();

		new void DoViewConfigurationChanged();

		new void OnResize([MarshalAs(UnmanagedType.Interface)] IInsightForm argSender);
	}
}
