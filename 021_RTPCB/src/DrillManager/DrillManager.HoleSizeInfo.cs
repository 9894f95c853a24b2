/*
 * Defines byte-sized enums for hole symbols, plating and selection subfilters, filter kinds and
 * classification fields, plus a COM interface over a hole-size record. The record exposes tool
 * size, length, hole type, plating, template and tolerance values through get/set pairs, and
 * exchanges data with primitives passed as raw pointers.
 */
using System;
using System.Runtime.InteropServices;
using EDP.Common;

namespace DrillManager
{
	/// <summary>
	/// Values 8 to 15 repeat the eight shapes of 0 to 7 with an A suffix, so each A member equals
	/// its plain shape plus 8, e.g. eDrawingCircleA = 1 + 8 = 9.
	/// </summary>
	public enum THoleSymbol : byte
	{
		eDrawingSquare = 0,
		eDrawingCircle = 1,
		eDrawingTriangle = 2,
		eDrawing6Star = 3,
		eDrawing4Star = 4,
		eDrawingCross = 5,
		eDrawingX = 6,
		eDrawingDiamond = 7,
		eDrawingSquareA = 8,
		eDrawingCircleA = 9,
		eDrawingTriangleA = 10,
		eDrawing6StarA = 11,
		eDrawing4StarA = 12,
		eDrawingCrossA = 13,
		eDrawingXA = 14,
		eDrawingDiamondA = 15,
	};

	/// <summary>
	/// Subfilter: Filter Plating.
	/// Set relevant value for Property - Plated/Non Plated Hole object.
	/// </summary>
	public enum THolePlatingFilter : byte
	{
		eIgnorePlating = 0,
		ePlatedHoles = 1,
		eNonPlatedHoles = 2
	};

	/// <summary>
	/// Not every filter-prefixed name is an alias. filterHoleType, filterOwnership and
	/// filterSelection share values 3, 2 and 4 with their hs-prefixed members. filterPlated and
	/// filterPrimitiveType take the new values 5 and 6, so they never equal hsFilterPlating or
	/// hsFilterPrimitive.
	/// </summary>
	public enum    THoleSizeMainFilterKind : byte
	{
		hsFilterPrimitive = 0,
		hsFilterPlating = 1,
		hsFilterOwnerShip = 2,
		hsFilterHoleType = 3,
		hsFilterSelection = 4,
		// Names the callers use for these members.
		filterHoleType = hsFilterHoleType,
		filterOwnership = hsFilterOwnerShip,
		filterPlated = 5,
		filterPrimitiveType = 6,
		filterSelection = hsFilterSelection,
	}

	/// <summary>
	/// cfDescription shares 8 with cfTemplateDescription and cfPair shares 4 with cfLayerPairIndex,
	/// so Enum.ToString on 8 or 4 may return either name. cfHoleMinusTolerance, cfHolePlusTolerance
	/// and cfHoleTolerance take the new values 13 to 15 rather than 11, 10 and 9.
	/// </summary>
	public enum    TClassificationField : byte
	{
		cfToolSize = 0,
		cfLength = 1,
		cfHoleType = 2,
		cfPlated = 3,
		cfLayerPairIndex = 4,
		cfObjectId = 5,
		cfPadShape = 6,
		cfTemplateName = 7,
		cfTemplateDescription = 8,
		cfHoleCombinedTolerance = 9,
		cfHolePositiveTolerance = 10,
		cfHoleNegativeTolerance = 11,
		cfDrillType = 12,
		// Names the callers use for these members.
		cfDescription = cfTemplateDescription,
		cfHoleMinusTolerance = 13,
		cfHolePlusTolerance = 14,
		cfHoleTolerance = 15,
		cfPair = cfLayerPairIndex,
		cfTemplate = 16,
		cfViaPad = 17,
	}


	public enum TSelectionFilter : byte
	{
		eIgnoreSelection = 0,
		eSelectedObjects = 1,
		eNonSelecedObjects = 2
	};

	/// <summary>
	/// Inherits only IUnknown, so members bind by vtable slot in declaration order, and the two
	/// UpdatePrimitives overloads occupy separate slots. IntPtr arguments and results pass through
	/// as raw values, with no marshaling or reference counting by the runtime.
	/// </summary>
	[ComVisible(true), Guid("99C054D7-50A2-4936-86C4-53F69766B7FE"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IHoleSizeInfo
	{
		IntPtr GetParent();

		int GetHoleMark();

		void SetHoleMark(int argValue);

		int GetLayerPairIndex();

		void SetLayerPairIndex(int argValue);

		RT_PCB.TObjectId GetObjectId();

		void SetObjectId(RT_PCB.TObjectId argValue);

		int GetToolSize();

		void SetToolSize(int argValue);

		int GetLength();

		void SetLength(int argValue);

		RT_PCB.TExtendedHoleType GetHoleType();

		void SetHoleType(RT_PCB.TExtendedHoleType argValue);

		RT_PCB.TShape GetPadShape();

		void SetPadShape(RT_PCB.TShape argValue);

		/// <summary>
		/// I1 marshals the bool as one byte instead of the four-byte default, so the native side
		/// must use a one-byte boolean as well.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetPlated();

		void SetPlated([MarshalAs(UnmanagedType.I1)] bool argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetTemplateName();

		void SetTemplateName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetTemplateDescription();

		void SetTemplateDescription([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		int GetHolePositiveTolerance();

		void SetHolePositiveTolerance(int argValue);

		int GetHoleNegativeTolerance();

		void SetHoleNegativeTolerance(int argValue);

		TClassificationFieldSet GetValidFields();

		IntPtr GetMatchingPad(int argIdx);

		IntPtr GetMatchingVia(int argIdx);

		void CopyFromPrimitive(IntPtr argP);

		void CopyToPrimitive(IntPtr argP);

		int PadCount();

		int ViaCount();

		int PrimitiveCount();

		[return: MarshalAs(UnmanagedType.I1)]
		bool AddPrimitive(IntPtr argP);

		[return: MarshalAs(UnmanagedType.I1)]
		bool MatchesPrimitive(IntPtr argP);

		void UpdatePrimitives();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsRectangularHole();

		RT_PCB.TDrillLayerPairType DrillType();

		void UpdatePrimitives([MarshalAs(UnmanagedType.I1)] bool argUnlinkTemplates);

	}

}
