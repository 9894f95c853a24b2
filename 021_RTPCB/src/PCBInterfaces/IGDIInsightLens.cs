/*
 * Mirrors IInsightLens member for member under a separate IID; the new redeclarations put the base
 * methods into this interface's own vtable, so their order must match IInsightLens exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("6207333B-FF1A-4EFF-A62F-150344BF848E")]
	public interface IGDIInsightLens : IInsightLens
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
