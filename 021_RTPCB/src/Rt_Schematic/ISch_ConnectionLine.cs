/*
 * Declares a COM interface, bound by its fixed GUID and reached through IUnknown, through which
 * managed code calls a native connection-line object. .NET COM interop does not put inherited
 * interface members into a derived interface's vtable, so the base members are declared again
 * here, in slot order. The order runs from container and identity calls, through the shared
 * graphical state and transforms, to the line's own corner, width, style and inferred flag.
 * Strings cross as BSTRs and most booleans as single bytes, so each signature must match the
 * native side exactly.
 */
using System.Runtime.InteropServices;
using Melnotro.Interop;
using rt_basic;
using Basic;
using RT_Workspace;


namespace Rt_Schematic
{
	/// <summary>
	/// The GUID is the identity asked for through QueryInterface, so changing it makes the cast
	/// from the native object fail; IUnknown layout means slots follow declaration order with no
	/// IDispatch entries.
	/// </summary>
	[ComVisible(true)]
	[Guid("2BA73187-8DB6-452D-B6B1-4E3F96099FFC")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISch_ConnectionLine : ISch_BusEntry, ISch_Line, ISch_GraphicalObject, ISch_BasicContainer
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
		/// <summary>
		/// Adding, removing and iterating child objects go through the native container, and each
		/// call passes the interface pointer rather than a managed copy.
		/// </summary>
		void AddSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
		void AddAndPositionSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
		void RemoveSchObject([MarshalAs(UnmanagedType.Interface)] ISch_BasicContainer argObject);
		[return: MarshalAs(UnmanagedType.Interface)]
		ISch_Iterator SchIterator_Create();
		/// <summary>
		/// Passed by ref, so whatever the native side writes back to the iterator argument replaces
		/// the caller's variable after the call.
		/// </summary>
		void SchIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref ISch_Iterator argIterator);
		void DeleteAll();
		void FreeAllContainedObjects();
		void SetState_Default(TUnitSystem argUnit);
		/// <summary>
		/// new hides the same-named base member so that this declaration holds its own slot here,
		/// and I1 makes the returned bool a single byte rather than a four-byte BOOL.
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
		/// <summary>
		/// A colour travels as a plain uint and is passed through unchanged, with no conversion on
		/// the managed side.
		/// </summary>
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
		/// argtEnd is marshalled as a four-byte Win32 BOOL, unlike the single-byte I1 used by the
		/// other bool parameters here, and the native signature has to agree.
		/// </summary>
		void AddErrorString([In, MarshalAs(UnmanagedType.BStr)] string argErrorString, [MarshalAs(UnmanagedType.Bool)] bool argtEnd);
		void ResetErrorFields();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetHash();

		// Properties:
		TLocation GetState_Corner();
		/// <summary>
		/// The line-specific members come after every inherited one, so inserting a member anywhere
		/// above shifts the slot each later call is sent through.
		/// </summary>
		TSize GetState_LineWidth();
		TLineStyle GetState_LineStyle();
		void SetState_Corner(TLocation argLocation);
		void SetState_LineWidth(TSize argSize);
		void SetState_LineStyle(TLineStyle argStyle);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsInferred();
		void SetState_IsInferred([MarshalAs(UnmanagedType.I1)] bool argB);
	}
}
