/*
 * Declares the COM contract for managing placement grids and guides. Factory methods create
 * cartesian and polar grids, guide lines and snap points; delete methods remove them singly or all
 * at once; iterator factories enumerate them; and a set of priority calls reorders grids. Every
 * bool crosses the boundary as a one-byte value, and every grid, guide and primitive crosses as an
 * interface pointer. IGridManagerPcbLib repeats these members in this exact order, so any change
 * here must be mirrored there.
 */
using RT_PCB;
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("8F3B8889-1B65-42D7-A6AC-C368FE5B8EB2")]
	public interface IGridManager
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		ICartesianGrid AddCartesianGrid();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPolarGrid AddPolarGrid();

		/// <summary>
		/// Each guide factory takes coordinates, a static flag and an IPCB_Primitive source, and
		/// returns the created guide as an interface pointer. The horizontal guide takes only argY,
		/// the vertical guide only argX, and the diagonal guides and the snap point take both.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPlacementGuideLine AddHorizontalGuide([In] int argY, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPlacementGuideLine AddVerticalGuide([In] int argX, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPlacementGuideLine AddPlus45DegreeGuide([In] int argX, [In] int argY, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPlacementGuideLine AddMinus45DegreeGuide([In] int argX, [In] int argY, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.Interface)]
		IPlacementGuideSnapPoint AddSnapPoint([In] int argX, [In] int argY, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.I1)]
		bool DeleteGrid([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		[return: MarshalAs(UnmanagedType.I1)]
		bool DeleteGuide([In][MarshalAs(UnmanagedType.Interface)] IPlacementGuide argGuide);

		void DeleteAllGuides();

		void DeleteAllGrids();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPlacementGridIterator CreatePlacementGridIterator();

		[return: MarshalAs(UnmanagedType.Interface)]
		IRealPlacementGuideIterator CreateRealPlacementGuideIterator();

		[return: MarshalAs(UnmanagedType.I1)]
		bool RunGridEditor([In][MarshalAs(UnmanagedType.Interface)] IPCB_Board2 argBoard, [In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		void NextStateID();

		void ResolveGridPriorities();

		/// <summary>
		/// Each Can* query pairs with the matching IncrementGridPriority or DecrementGridPriority
		/// call, which itself also returns a one-byte boolean result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool CanIncrementGridPriority([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		[return: MarshalAs(UnmanagedType.I1)]
		bool IncrementGridPriority([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanDecrementGridPriority([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		[return: MarshalAs(UnmanagedType.I1)]
		bool DecrementGridPriority([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);
	}
}
