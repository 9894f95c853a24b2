/*
 * Lets C# code drive a COM sheet-editor object through its runtime-callable wrapper. Every member
 * is supplied by the runtime, not by a managed body. With no InterfaceType attribute the interface
 * is dual. Its declaration order fixes the vtable slots used for early-bound calls, and the
 * runtime does not fold base-interface members into these slots, so every slot must be declared
 * here. Adding, removing or reordering members shifts every later call to the wrong slot.
 * Late-bound callers reach the same members by DispId, so both the order and the numbers must
 * match the COM type.
 */
namespace Lordalia.LE
{
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System;
	using System.Runtime.InteropServices.CustomMarshalers;

	// Generated from typelib:
	// Interface: Lordalia.LE.IZDG_DEShtEditor
	// GUID: A0D6ABC1-B0F1-11D3-A787-00A0C96E4F98
	[ComImport]
	[TypeLibType((short) 4288)]
	[Guid("A0D6ABC1-B0F1-11D3-A787-00A0C96E4F98")]
	public interface IZDG_DEShtEditor : IZDG_Editor
	{
		#region Methods and Properties

		/// <summary>
		/// The BSTR result is copied into a managed string and then freed by the marshaler; a null
		/// BSTR reads as null.
		/// </summary>
		[DispId(1610743808)]
		System.String Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743808)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(1610743809)]
		System.String Caption
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743809)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		/// <summary>
		/// The result arrives as an IDispatch wrapper typed object, so callers cast it to a known
		/// interface. That cast calls QueryInterface and throws InvalidCastException if the object
		/// lacks the interface.
		/// </summary>
		[DispId(1610743810)]
		object Application
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743810)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		[DispId(1610743811)]
		object Parent
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743811)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		/// <summary>
		/// Getter and setter share one DispId but hold separate vtable slots, getter first, so
		/// their order here must not change. The bool crosses as VARIANT_BOOL by default.
		/// </summary>
		[DispId(1610743812)]
		bool Visible
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743812)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743812)]
			[param: In]
			set;
		}
		
		[DispId(1610809344)]
		int Type
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809344)]
			get;
		}
		
		[DispId(1610809345)]
		bool IsActive
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809345)]
			get;
		}
		
		[DispId(1610809346)]
		bool IsOpen
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809346)]
			get;
		}
		
		[DispId(1610809347)]
		object Object
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610809347)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		/// <summary>
		/// No member uses PreserveSig, so a failing HRESULT from any call here is thrown as an
		/// exception instead of being returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809348)]
		void Activate();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809349)]
		void Open([In] int opMode);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809350)]
		void Close();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809351)]
		void Save();
		
		[DispId(1610874880)]
		System.String CirName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874880)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(1610874881)]
		int SheetNum
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874881)]
			get;
		}
		
		[DispId(1610874882)]
		int SelectCount
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874882)]
			get;
		}
		
		/// <summary>
		/// pceltFetched is passed both ways: the caller must assign it before the call, and the
		/// callee's value is copied back. The BSTR in pbIDPath is copied to a managed string and
		/// freed.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874883)]
		void SelectNext(
			out int pType,
			out int pID,
			[MarshalAs(UnmanagedType.BStr)] out string pbIDPath,
			[In, Out] ref int pceltFetched);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874884)]
		void SelectSkip([In] int celt);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874885)]
		void SelectReset();
		
		/// <summary>
		/// pPart crosses as an IDispatch pointer, so the argument must be something the marshaler
		/// can expose through IDispatch; null goes across as a null pointer.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874886)]
		void PlaceComponent(
			[In, MarshalAs(UnmanagedType.IDispatch)] object pPart,
			[In, MarshalAs(UnmanagedType.BStr)] string bCompName,
			[In] int gateNo,
			[In] int pathNo,
			[In, MarshalAs(UnmanagedType.BStr)] string bSymbName,
			[In, MarshalAs(UnmanagedType.BStr)] string bOptArg);
		
		/// <summary>
		/// Takes the same six arguments as PlaceComponent, in the same order and with the same
		/// marshaling, so one argument set fits either call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874887)]
		void SwapComponent(
			[In, MarshalAs(UnmanagedType.IDispatch)] object pPart,
			[In, MarshalAs(UnmanagedType.BStr)] string bCompName,
			[In] int gateNo,
			[In] int pathNo,
			[In, MarshalAs(UnmanagedType.BStr)] string bSymbName,
			[In, MarshalAs(UnmanagedType.BStr)] string bOptArg);
		
		/// <summary>
		/// The returned BSTR becomes a managed string, and it is null if the callee returns a null
		/// BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874888)]
		[return: MarshalAs(UnmanagedType.BStr)]
		System.String AllocateReference(
			[In, MarshalAs(UnmanagedType.BStr)] string bPartID,
			[In, MarshalAs(UnmanagedType.BStr)] string bCompName,
			[In] int nCompType,
			[In] int nCompKind);
		
		/// <summary>
		/// Marshaled as the interface pointer itself rather than IDispatch, so the wrapper is
		/// already typed as IZDG_DESelectObjects and needs no cast.
		/// </summary>
		[DispId(1610874889)]
		Lordalia.LE.IZDG_DESelectObjects SelectObjects
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874889)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874890)]
		void MultiComponent(
			[In, MarshalAs(UnmanagedType.IDispatch)] object pPart,
			[In] int nPathNo);
		
		/// <summary>
		/// Repeats AllocateReference's parameters in the same order and adds nInitialValue at the
		/// end.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874891)]
		[return: MarshalAs(UnmanagedType.BStr)]
		System.String AllocateReferenceSpecifiedInitValue(
			[In, MarshalAs(UnmanagedType.BStr)] string bPartID,
			[In, MarshalAs(UnmanagedType.BStr)] string bCompName,
			[In] int nCompType,
			[In] int nCompKind,
			[In] int nInitialValue);
		
		/// <summary>
		/// Adds nRangeStep after the previous variant's five parameters, and keeps their order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874892)]
		[return: MarshalAs(UnmanagedType.BStr)]
		System.String AllocateReferenceSpecifiedInitValueAndRange(
			[In, MarshalAs(UnmanagedType.BStr)] string bPartID,
			[In, MarshalAs(UnmanagedType.BStr)] string bCompName,
			[In] int nCompType,
			[In] int nCompKind,
			[In] int nInitialValue,
			[In] int nRangeStep);
		
		/// <summary>
		/// The next member's DispId is two above this one. Early-bound calls follow slot order, not
		/// DispIds, so the gap does not shift any slot.
		/// </summary>
		[DispId(1610874893)]
		int ReferenceInitValue
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874893)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874893)]
			[param: In]
			set;
		}
		
		[DispId(1610874895)]
		bool ReadOnly
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874895)]
			get;
		}
		
		/// <summary>
		/// ComAliasName only records the type-library alias. The enum crosses as its underlying
		/// integer, so a value with no named member still comes back as a cast enum value.
		/// </summary>
		[DispId(1610874896)]
		[ComAliasName("Lordalia.LE.ZDG_DE_LOCK_STATUS")]
		Lordalia.LE.ZDG_DE_LOCK_STATUS CommandLockStatus
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874896)]
			[return: ComAliasName("Lordalia.LE.ZDG_DE_LOCK_STATUS")]
			get;
		}
		
		[DispId(1610874897)]
		bool IsInstance
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874897)]
			get;
		}
		
		/// <summary>
		/// All four edges come back in one call through out parameters, so the caller's variables
		/// need no initial value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874898)]
		void WindowArea(
			out int left,
			out int top,
			out int right,
			out int bottom);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874899)]
		void ViewArea(
			out int left,
			out int top,
			out int right,
			out int bottom);
		
		/// <summary>
		/// Two input points go in by value, and the resulting rectangle comes back through the four
		/// out parameters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874900)]
		void CorrectViewArea(
			[In] int pos1X,
			[In] int pos1Y,
			[In] int pos2X,
			[In] int pos2Y,
			out int left,
			out int top,
			out int right,
			out int bottom);
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874901)]
		void TrapArea(
			[In] int x,
			[In] int y,
			out int left,
			out int top,
			out int right,
			out int bottom);
		
		/// <summary>
		/// From C# this reads as editor[x1, y1, x2, y2]. IndexerName names the accessor
		/// get_IsSamePoint for reflection and other .NET languages. Without a setter, assigning
		/// through it does not compile.
		/// </summary>
		[IndexerName("IsSamePoint")]
		[DispId(1610874902)]
		bool this[[In] int pos1X, [In] int pos1Y, [In] int pos2X, [In] int pos2Y]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874902)]
			get;
		}
		
		/// <summary>
		/// Despite the get_ prefix this is an ordinary method. The VARIANT result arrives as
		/// whatever managed type its content maps to, and an empty VARIANT becomes null, so check
		/// the runtime type before casting.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874903)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object get_EmptyRefNumberArr([In, MarshalAs(UnmanagedType.BStr)] string bstrHeader, [In] int nFromNum, [In] int nToNum);
		
		/// <summary>
		/// The setter copies the managed string into a new BSTR for the call, and null is sent as a
		/// null BSTR.
		/// </summary>
		[DispId(1610874904)]
		string DestinationKey
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874904)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874904)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
		
		/// <summary>
		/// Each of the four string arguments becomes its own BSTR for the call, and a null argument
		/// is sent as a null BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874906)]
		void SendMsgToPanel(
			[In, MarshalAs(UnmanagedType.BStr)] string bstrWhoCall,
			[In] int nCmdNumber,
			[In, MarshalAs(UnmanagedType.BStr)] string bstrArgument1,
			[In, MarshalAs(UnmanagedType.BStr)] string bstrArgument2,
			[In, MarshalAs(UnmanagedType.BStr)] string bstrArgument3,
			[In, MarshalAs(UnmanagedType.BStr)] string bstrArgument4);
		
		/// <summary>
		/// Called as a plain method despite its get_ prefix. The bool result crosses as
		/// VARIANT_BOOL, and the last parameter brings back a string that is null if the callee
		/// leaves a null BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874907)]
		bool get_CheckBanCode(
			[In] int __MIDL__IZDG_DEShtEditor0000,
			[In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_DEShtEditor0001,
			[In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_DEShtEditor0002,
			[MarshalAs(UnmanagedType.BStr)] out string __MIDL__IZDG_DEShtEditor0003);
		
		/// <summary>
		/// Unlike the AllocateReference family, this adds SymbName after CompName plus three bools
		/// that cross as VARIANT_BOOL. With thirteen positional parameters, two ints or two strings
		/// can be swapped without a compile error, so pass them in the declared order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874908)]
		[return: MarshalAs(UnmanagedType.BStr)]
		System.String AllocateReference2(
			[In, MarshalAs(UnmanagedType.BStr)] string PartID,
			[In, MarshalAs(UnmanagedType.BStr)] string CompName,
			[In, MarshalAs(UnmanagedType.BStr)] string SymbName,
			[In] int nCompType,
			[In] int nCompKind,
			[In] int nInitialValue,
			[In] bool bManual,
			[In] int nRefRangeStep,
			[In] int nRefScope,
			[In] int nRefMode,
			[In] bool bIsvGate,
			[In] bool bIsPld,
			[In, MarshalAs(UnmanagedType.BStr)] string pldProgName);
		
		[DispId(1610874909)]
		int RefRangeStep
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874909)]
			get;
		}
		
		[DispId(1610874910)]
		int RefFigures
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610874910)]
			get;
		}
		
		/// <summary>
		/// Has the same parameter shape as get_CheckBanCode but its own DispId and slot, so the two
		/// are separate calls on the object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610874911)]
		bool CheckBanCodeEx(
			[In] int __MIDL__IZDG_DEShtEditor0005,
			[In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_DEShtEditor0006,
			[In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_DEShtEditor0007,
			[MarshalAs(UnmanagedType.BStr)] out string __MIDL__IZDG_DEShtEditor0008);

		#endregion
	}
}
