/*
 * Declares the COM binding through which managed code calls a native schematic power object. It
 * covers text and identity, containment and iteration of child objects, graphical and error state,
 * text layout, and power-object style and net-name visibility. Calls go straight through the
 * interface's vtable, whose slots follow the declaration order below. Reordering, inserting or
 * removing a member therefore shifts every later slot and makes calls reach the wrong native
 * method.
 */
using System;
using System.Runtime.InteropServices;

namespace Rt_Schematic
{
	/// <summary>
	/// This fixed interface ID is what a cast to this interface asks the native object for through
	/// QueryInterface. If it changed, that cast would fail at run time.
	/// </summary>
	[Guid("0153229B-2CB2-41E2-90DF-C99A747B4279")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISch_PowerObject : ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
	{
		/// <summary>
		/// The managed string is turned into a BSTR that is passed in for this call only; changes
		/// made on the native side are not copied back.
		/// </summary>
		void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argValue);

		TObjectId GetState_ObjectId();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer GetState_SchBasicContainer();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_Document GetState_OwnerSchDocument();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Text();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Handle();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_UniqueId();

		/// <summary>
		/// Children cross as interface pointers, so the native container receives the same COM
		/// object the caller holds.
		/// </summary>
		void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

		void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

		void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);

		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_Iterator SchIterator_Create();

		/// <summary>
		/// Passed by reference so the native side can write back to the caller's iterator variable,
		/// for example to clear it once the iterator from SchIterator_Create is released.
		/// </summary>
		void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);

		void DeleteAll();

		void FreeAllContainedObjects();

		void SetState_Default(TUnitSystem argUnit);
		
		/// <summary>
		/// I1 marshals the result as a single byte: zero maps to false and any other value to true.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool Import_FromUser();

		void PreProcess_Import_FromUser();
		
		void PostProcess_Import_FromUser();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_IdentifierString();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DescriptionString();
		
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_BasicContainer Replicate();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string ExportToParameters();

		rt_basic.TLocation GetState_Location();
		
		/// <summary>
		/// Colours cross as raw unsigned 32-bit values with no conversion on the managed side.
		/// </summary>
		uint GetState_Color();
		
		uint GetState_AreaColor();
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selection();
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Disabled();
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Dimmed();
		
		int GetState_OwnerPartId();
		
		/// <summary>
		/// One unsigned byte is passed as is, with no range check here.
		/// </summary>
		Byte GetState_OwnerPartDisplayMode();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LiveHighlightValue();
		
		RT_Workspace.TErrorKind GetState_ErrorKind();
		
		uint GetState_ErrorColor();
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DisplayError();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ErrorString();
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMasked();
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();
		
		void SetState_Location(rt_basic.TLocation argLocation);
		
		void SetState_Color(uint argColor);
		
		void SetState_AreaColor(uint argColor);

		void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
		
		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
		
		void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
		
		void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
		
		void SetState_OwnerPartId(int argValue);
		
		void SetState_OwnerPartDisplayMode(Byte argValue);
		
		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
		
		void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
		
		void SetState_ErrorColor(uint argValue);
		
		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
		
		void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
		
		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
		
		void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
		
		void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);
		
		void MoveByXY(int argx, int argy);
		
		void MoveToXY(int argx, int argy);
		
		void Mirror(rt_basic.TLocation argxis);
		
		void SetState_xSizeySize();
		
		void GraphicallyInvalidate();
		
		Basic.TCoordRect BoundingRectangle();
		
		Basic.TCoordRect BoundingRectangle_Full();
		
		/// <summary>
		/// Unlike the one-byte I1 flags elsewhere in this interface, argtEnd uses
		/// UnmanagedType.Bool, a four-byte Win32 BOOL.
		/// </summary>
		void AddErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);
		
		void ResetErrorFields();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();

		void SetState_FontId(int argFontId);
		
		void SetState_Orientation(TRotationBy90 argRotation);
		
		void SetState_Justification(TTextJustification argValue);
		
		void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);
		
		void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);
		
		int GetState_FontId();
		
		TRotationBy90 GetState_Orientation();
		
		TTextJustification GetState_Justification();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DisplayString();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Formula();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_CalculatedValueString();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_SimpleCalculatedString();
		
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_OverrideDisplayString();
		
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsMirrored();

		/// <summary>
		/// Style is passed as the enum's underlying integer, so the managed and native enum values
		/// must line up.
		/// </summary>
		void SetState_Style(TPowerObjectStyle argStyle);

		TPowerObjectStyle GetState_Style();

		void SetState_ShowNetName([MarshalAs(UnmanagedType.I1)] bool argValue);
		
		/// <summary>
		/// Like the other one-byte flags, the native return value is read as a single byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ShowNetName();

	}
}
