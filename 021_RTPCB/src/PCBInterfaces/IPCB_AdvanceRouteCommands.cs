/*
 * Declares an IUnknown-based COM interface of routing operations on board primitives. It adds,
 * removes and replaces primitives, returns a routed path, reads router state and target points,
 * and sets or reads back- and forward-connected links per primitive, with slots in declaration
 * order.
 */
namespace PCBInterfaces
{

	using RT_PCB;
	using System.Runtime.InteropServices;

	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("F0831499-190D-4429-8B4A-6803D583FC7E")]
	public interface IPCB_AdvanceRouteCommands
	{
		/// <summary>
		/// The primitive being added is the middle argument, between the back- and
		/// forward-connected ones. All three share one type, so swapping them compiles but passes
		/// the wrong objects.
		/// </summary>
		void AddPrimitiveToBoard(
			[In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argBackConnectedPrim,
			[In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimToAdd,
			[In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argForwardConnectedPrim);
		void RemovePrimitiveFromBoard(
			[In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		void ReplaceConnectedPrimitivesInBoard(
			[In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Group argPrimitivesToRemove,
			[In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Group argPrimitivesToAdd);
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Group GetRoutedPath();
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsPushablePrimitive(
			[In, MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);
		/// <summary>
		/// The link setters take the primitive first and the linked primitive second, and the
		/// matching getters are looked up by that same primitive.
		/// </summary>
		void SetState_BackConnectedPrim(
			[MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive,
			[MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argBackPrimitive);
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive GetState_BackConnectedPrim(
			[MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
		void SetState_ForwardConnectedPrim(
			[MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive,
			[MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argForwardPrimitive);
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_PCB.IPCB_Primitive GetState_ForwardConnectedPrim(
			[MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
		int GetWidthFromRouter(
			[MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsUsingAlternativeTargets();
		RT_PCB.TV6_Layer GetCurrentLayerFromRouter();
		/// <summary>
		/// argTargetPoint is passed by reference, so the struct goes in and whatever the callee
		/// writes comes back, next to a one-byte bool result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetTargetPointForRoute(
			int argRouteIndex,
			ref RT_PCB.TCoordPoint argTargetPoint);
	}
}
