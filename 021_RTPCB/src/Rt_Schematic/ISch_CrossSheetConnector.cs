/*
 * Declares a COM interface, bound by its fixed GUID and reached through IUnknown, for a native
 * cross-sheet connector object. Because inherited interface members get no slots in a derived COM
 * interface, the members of each base interface are repeated in vtable order. The shared container
 * and graphical-object calls come first, then the label's font, orientation, justification, text
 * and mirroring members. The power-object style and net-name members follow, and the connector's
 * own style and cross-reference calls close the list. Every string crosses as a BSTR and most
 * booleans as single bytes, so names, order and marshalling must match the native object.
 */
using System.Runtime.InteropServices;
using Melnotro.Interop;
using rt_basic;
using Basic;
using RT_Workspace;


namespace Rt_Schematic
{
	/// <summary>
	/// The GUID must match the one the native object answers for in QueryInterface, and IUnknown
	/// layout gives each member a slot by its position.
	/// </summary>
	[ComVisible(true)]
	[Guid("58C5A7F9-78FC-4421-AD82-D87206A5EE61")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISch_CrossSheetConnector : ISch_PowerObject, ISch_Label, ISch_GraphicalObject, ISch_BasicContainer
	{
		// Methods:
		void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);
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
		void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
		void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
		void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_Iterator SchIterator_Create();
		/// <summary>
		/// The ref parameter lets the native side overwrite the caller's iterator variable when
		/// destroying it.
		/// </summary>
		void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
		void DeleteAll();
		void FreeAllContainedObjects();
		void SetState_Default(TUnitSystem argUnit);
		/// <summary>
		/// new hides the base declaration of the same name so this interface keeps a slot for it at
		/// this position; the bool comes back as one byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool Import_FromUser();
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
		//////////////////////////// GraphicalObject functions;
		TLocation GetState_Location();
		uint GetState_Color(); // TColor 
		uint GetState_AreaColor(); // TColor 
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selection();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Disabled();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Dimmed();
		int GetState_OwnerPartId(); // TPartId 
		byte GetState_OwnerPartDisplayMode();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LiveHighlightValue();
		TErrorKind GetState_ErrorKind();
		uint GetState_ErrorColor(); // TColor 
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DisplayError();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ErrorString();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMasked();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_GraphicallyLocked();
		void SetState_Location(TLocation argLocation);
		void SetState_Color(uint argColor);
		void SetState_AreaColor(uint argColor);
		void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
		void SetState_OwnerPartId(int argValue);
		void SetState_OwnerPartDisplayMode(byte argValue);
		void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_ErrorKind(TErrorKind argValue);
		void SetState_ErrorColor(uint argValue);
		void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
		// Functions:
		void RotateBy90(TLocation argCenter, TRotationBy90 arg);
		void MoveByXY(int argx, int argy);
		void MoveToXY(int argx, int argy);
		void Mirror(TLocation argxis);
		void SetState_xSizeySize();
		void GraphicallyInvalidate();
		TCoordRect BoundingRectangle();
		TCoordRect BoundingRectangle_Full();
		/// <summary>
		/// Marshalled as a four-byte BOOL, unlike the I1 used for the other bools, so the native
		/// parameter must be four bytes wide.
		/// </summary>
		void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);
		void ResetErrorFields();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();
		/// <summary>
		/// The label setters sit before the getters that follow, mirroring the native slot order,
		/// so grouping each getter with its setter here would shift every later slot.
		/// </summary>
		void SetState_FontId(int argFontId);
		void SetState_Orientation(TRotationBy90 argRotation);
		void SetState_Justification(TTextJustification argValue);
		/// <summary>
		/// No [In] attribute is written here, unlike SetState_Text, but a by-value string is
		/// marshalled in only by default, so the call behaves the same.
		/// </summary>
		void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);
		void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);

		// Properties:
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
		/// Style and net-name members come from the power-object base and keep their native
		/// positions after the label members.
		/// </summary>
		void SetState_Style(TPowerObjectStyle argStyle);
		TPowerObjectStyle GetState_Style();
		void SetState_ShowNetName([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ShowNetName();
		/// <summary>
		/// These members lack the GetState_/SetState_ prefix but still occupy slots in declaration
		/// order; the [In] on the by-value enum parameter is the default direction anyway.
		/// </summary>
		TCrossSheetConnectorStyle GetCrossSheetConnectorStyle();
		void SetCrossSheetConnectorStyle([In] TCrossSheetConnectorStyle argValue);
		void SetState_CrossRef([MarshalAs(UnmanagedType.BStr)] string argValue);
		/// <summary>
		/// DeleteCrossRef sits between the cross-reference setter and getter, and that position,
		/// not its name, decides which native slot it calls.
		/// </summary>
		void DeleteCrossRef();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_CrossRef();
	}
}
