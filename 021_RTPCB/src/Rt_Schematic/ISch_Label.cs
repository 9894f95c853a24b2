/*
 * Declares the COM contract through which managed code drives a native schematic label object.
 * Strings cross as BSTRs and most flags as one-byte booleans. The members cover the label's text
 * and IDs, its container of child objects and iterators, position, colours and error state, and
 * font, orientation and justification. Callers work only through these slots; the implementation
 * lives on the native side.
 */
using System;
using System.Runtime.InteropServices;


namespace Rt_Schematic
{
/// <summary>
/// The Guid is the interface ID that the native side answers in QueryInterface. With
/// InterfaceIsIUnknown, the methods follow the three IUnknown slots in the order they are declared
/// here. Reordering, inserting or removing a member shifts every later slot, so calls land on the
/// wrong native method.
/// </summary>
[Guid("8244E83D-FC57-4C3E-8612-F2AB672B1149"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface ISch_Label : ISch_GraphicalObject, ISch_BasicContainer
{
	/// <summary>
	/// "In" makes the BSTR flow only from caller to callee, so changes made by the callee are not
	/// copied back.
	/// </summary>
	void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);
	void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argValue);
	TObjectId GetState_ObjectId();
	[return: MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer GetState_SchBasicContainer();
	[return: MarshalAs(UnmanagedType.Interface)] ISch_Document GetState_OwnerSchDocument();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_Text();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_Handle();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_UniqueId();
	void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
	void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
	void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
	/// <summary>
	/// The returned iterator is meant to be released with SchIterator_Destroy on the same label.
	/// </summary>
	[return: MarshalAs(UnmanagedType.Interface)] ISch_Iterator SchIterator_Create();
	/// <summary>
	/// The iterator is passed by ref, so the native side can overwrite the caller's variable when
	/// it destroys the iterator.
	/// </summary>
	void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
	void DeleteAll();
	void FreeAllContainedObjects();
	void SetState_Default(TUnitSystem argUnit);
	/// <summary>
	/// UnmanagedType.I1 marshals the bool as a single byte, matching the other one-byte flags in
	/// this interface.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser();
	void PreProcess_Import_FromUser();
	void PostProcess_Import_FromUser();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_IdentifierString();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_DescriptionString();
	[return: MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer Replicate();
	[return: MarshalAs(UnmanagedType.BStr)] string ExportToParameters();
	rt_basic.TLocation GetState_Location();
	uint GetState_Color();
	uint GetState_AreaColor();
	[return: MarshalAs(UnmanagedType.I1)] bool GetState_Selection();
	[return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableDraw();
	[return: MarshalAs(UnmanagedType.I1)] bool GetState_Disabled();
	[return: MarshalAs(UnmanagedType.I1)] bool GetState_Dimmed();
	int GetState_OwnerPartId();
	byte GetState_OwnerPartDisplayMode();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_LiveHighlightValue();
	RT_Workspace.TErrorKind GetState_ErrorKind();
	uint GetState_ErrorColor();
	[return: MarshalAs(UnmanagedType.I1)] bool GetState_DisplayError();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_ErrorString();
	[return: MarshalAs(UnmanagedType.I1)] bool GetState_CompilationMasked();
	[return: MarshalAs(UnmanagedType.I1)] bool GetState_GraphicallyLocked();
	void SetState_Location(rt_basic.TLocation argLocation);
	void SetState_Color(uint argColor);
	void SetState_AreaColor(uint argColor);
	/// <summary>
	/// The flag setters use the same one-byte layout as their getters, so the value crosses in the
	/// same size both ways.
	/// </summary>
	void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
	void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
	void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
	void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
	void SetState_OwnerPartId(int argValue);
	void SetState_OwnerPartDisplayMode(byte argValue);
	void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
	void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
	void SetState_ErrorColor(uint argValue);
	void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
	void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In] string argValue);
	void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
	void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
	/// <summary>
	/// TLocation is passed by value, so the native side gets its own copy of the rotation centre.
	/// </summary>
	void RotateBy90(rt_basic.TLocation argCenter, TRotationBy90 arg);
	void MoveByXY(int argx, int argy);
	void MoveToXY(int argx, int argy);
	void Mirror(rt_basic.TLocation argxis);
	void SetState_xSizeySize();
	void GraphicallyInvalidate();
	/// <summary>
	/// Returns the rectangle as a Basic.TCoordRect value. BoundingRectangle_Full is its separate
	/// slot on the next line.
	/// </summary>
	Basic.TCoordRect BoundingRectangle();
	Basic.TCoordRect BoundingRectangle_Full();
	/// <summary>
	/// argtEnd uses UnmanagedType.Bool, a four-byte value, unlike the one-byte I1 flags elsewhere.
	/// Changing it to I1 would change the argument size the native method reads.
	/// </summary>
	void AddErrorString([MarshalAs(UnmanagedType.BStr), In] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);
	void ResetErrorFields();
	[return: MarshalAs(UnmanagedType.BStr)] string GetHash();
	void SetState_FontId(int argFontId);
	void SetState_Orientation(TRotationBy90 argRotation);
	void SetState_Justification(TTextJustification argValue);
	/// <summary>
	/// This sets the value read back by GetState_OverrideDisplayString, which is separate from
	/// GetState_DisplayString.
	/// </summary>
	void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);
	void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);
	int GetState_FontId();
	TRotationBy90 GetState_Orientation();
	TTextJustification GetState_Justification();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_DisplayString();
	/// <summary>
	/// Formula and the two calculated-value getters are each separate BSTR-returning slots beside
	/// the plain text getter.
	/// </summary>
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_Formula();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_CalculatedValueString();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_SimpleCalculatedString();
	[return: MarshalAs(UnmanagedType.BStr)] string GetState_OverrideDisplayString();
	/// <summary>
	/// This returns the flag stored by SetState_IsMirrored, again as a one-byte boolean.
	/// </summary>
	[return: MarshalAs(UnmanagedType.I1)] bool GetState_IsMirrored();
}
}
