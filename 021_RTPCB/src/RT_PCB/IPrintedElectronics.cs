/*
 * Declares native services for checking primitives in printed electronics: producing the pair of
 * primitives to compare, querying electrical and dielectric layer sets, and reporting clearance,
 * arc approximation and via size values. Each boolean result is marshalled as one byte, and Clear
 * and RemovePrimitive return nothing.
 */
using Melnotro;
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
	[Guid("F07FFCB6-C217-4418-B493-AE808980E313")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPrintedElectronics
	{
		/// <summary>
		/// Both Produce methods take two primitives in and pass two more by ref, so the callee can
		/// replace argUpperPrimitive and argLowerPrimitive with new interface pointers that the
		/// caller reads after the call.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool ProducePrimitiveToCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive2, [MarshalAs(UnmanagedType.Interface)] ref IPCB_Primitive argUpperPrimitive, [MarshalAs(UnmanagedType.Interface)] ref IPCB_Primitive argLowerPrimitive);

		[return: MarshalAs(UnmanagedType.I1)]
		bool ProducePrimitiveToCheckOnTopLayerInGroup([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive2, [MarshalAs(UnmanagedType.Interface)] ref IPCB_Primitive argUpperPrimitive, [MarshalAs(UnmanagedType.Interface)] ref IPCB_Primitive argLowerPrimitive);

		void Clear();

		void RemovePrimitive([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerSet GetElectricalLayers();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerSet GetDielectricalLayers();

		/// <summary>
		/// GetLowerDielectricBetweenTwoLayers returns one IPCB_LayerObject, while
		/// GetDielectricBetweenTwoLayers below returns an IPCB_LayerSet for the same two layer
		/// arguments.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerObject GetLowerDielectricBetweenTwoLayers(Basic.TV7_Layer argUpperLayer, Basic.TV7_Layer argLowerLayer);

		int GetMaxClearance();

		int GetState_ArcApproximation();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerSet GetDielectricBetweenTwoLayers(Basic.TV7_Layer argUpperLayer, Basic.TV7_Layer argLowerLayer);

		int GetMaxViaSizeOnElectricalLayers([In] [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
	}
}
