/*
 * Extends IGridManager with a get/set pair for a per-guide flag. COM interop builds an IUnknown
 * interface's vtable only from the members it declares itself, so every IGridManager member is
 * redeclared with new in the base order. This puts those members in the first slots, where a
 * native caller holding this interface reaches them at the same offsets as on IGridManager.
 * Reordering, adding or removing any redeclared member would shift the slots of
 * GetIsLibComponentGridnGuide and SetIsLibComponentGridnGuide.
 */
using RT_PCB;
using System;
using System.Runtime.InteropServices;

namespace PCBInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("5DD6CBCF-8BA8-4BB6-9567-640992B06A68")]
	public interface IGridManagerPcbLib : IGridManager
	{
		/// <summary>
		/// Each redeclaration must repeat the base signature together with its MarshalAs and In
		/// attributes, because a mismatch would change how arguments cross the COM boundary for
		/// that slot.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new ICartesianGrid AddCartesianGrid();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPolarGrid AddPolarGrid();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPlacementGuideLine AddHorizontalGuide([In] int argY, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPlacementGuideLine AddVerticalGuide([In] int argX, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPlacementGuideLine AddPlus45DegreeGuide([In] int argX, [In] int argY, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPlacementGuideLine AddMinus45DegreeGuide([In] int argX, [In] int argY, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [In][MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPlacementGuideSnapPoint AddSnapPoint([In] int argX, [In] int argY, [MarshalAs(UnmanagedType.I1)] bool argStaticGuide, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argSource);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool DeleteGrid([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool DeleteGuide([In][MarshalAs(UnmanagedType.Interface)] IPlacementGuide argGuide);

		new void DeleteAllGuides();

		new void DeleteAllGrids();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IPlacementGridIterator CreatePlacementGridIterator();

		[return: MarshalAs(UnmanagedType.Interface)]
		new IRealPlacementGuideIterator CreateRealPlacementGuideIterator();

		[return: MarshalAs(UnmanagedType.I1)]
		new bool RunGridEditor([In][MarshalAs(UnmanagedType.Interface)] IPCB_Board2 argBoard, [In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		new void NextStateID();

		new void ResolveGridPriorities();

		[return: MarshalAs(UnmanagedType.I1)]
		new bool CanIncrementGridPriority([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool IncrementGridPriority([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool CanDecrementGridPriority([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		[return: MarshalAs(UnmanagedType.I1)]
		new bool DecrementGridPriority([In][MarshalAs(UnmanagedType.Interface)] IPlacementGrid argGrid);

		/// <summary>
		/// The two added members sit after every redeclared slot, so any further members belong at
		/// the end; the getter returns the flag for the given IPlacementGuide as a one-byte
		/// boolean.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsLibComponentGridnGuide([In][MarshalAs(UnmanagedType.Interface)] IPlacementGuide argGrid);

		/// <summary>
		/// Setter counterpart: argValue is marshaled as a one-byte boolean, matching the value
		/// GetIsLibComponentGridnGuide returns.
		/// </summary>
		void SetIsLibComponentGridnGuide([In][MarshalAs(UnmanagedType.Interface)] IPlacementGuide argGrid, [MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}
