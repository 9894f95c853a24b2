/*
 * Declares the base COM lens contract that IDxInsightLens and IGDIInsightLens repeat slot for
 * slot, so reordering these seven members requires the same change in both.
 */
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("BF2D08FF-B71A-4F02-8DD7-CD4DB5788ACF")]
	public interface IInsightLens
	{
		IntPtr SetupLocation();

		void PaintToDC(IntPtr argDC, int argPCBCursorX, int argPCBCursorY);

		void Notify_Invisible();

		void Notify_UpdateLayerTabs();

		void OnIdle();

		void DoViewConfigurationChanged();

		void OnResize([MarshalAs(UnmanagedType.Interface)] IInsightForm argSender);
	}
}
