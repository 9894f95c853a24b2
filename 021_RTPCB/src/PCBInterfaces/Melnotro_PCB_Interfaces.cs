/*
 * Declares COM interop contracts for a layer stack table primitive, the collection of its columns,
 * one column, and an extended PCB library interface. No code runs here. The runtime turns each
 * call into a native call at a fixed vtable slot, found through the interface GUID, and marshals
 * every argument and result as its attributes say. The table reaches its columns through
 * GetState_Columns. The collection returns a column either as the generic smart-union column type
 * or as the layer-stack column type. The library interface hands out a board, library components,
 * an iterator and a loader-saver; each of the last two has a Create method and a Destroy method
 * that takes the object by ref.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using RT_PCB;
using Basic;
using PCB;

namespace PCBInterfaces
{
	/// <summary>
	/// The GUID is the interface ID used when the runtime asks the native object for this
	/// interface, so it must match the native one exactly. Because the interface is IUnknown-based,
	/// calls are bound by vtable slot in declaration order. Inserting, removing or reordering a
	/// member below shifts every later slot and sends calls to the wrong native method.
	/// </summary>
	[Guid("9B510D8D-DD33-42AB-AB2C-4E43EB24EF35")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPCB_LayerStackTable: RT_PCB.IPCB_Primitive
	{
		/// <summary>
		/// The C# base interface adds no slots to this interface's COM vtable. The runtime lays out
		/// only the members declared here, after IUnknown's three. That is why primitive-level
		/// getters and setters are listed again, in the order the native object exposes them.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		TObjectId GetState_ObjectID();

		TV6_Layer GetState_Layer();

		/// <summary>
		/// I1 marshals the bool as a single byte, nonzero meaning true, in place of the two-byte
		/// VARIANT_BOOL used by default for COM interface methods. A size mismatch would read stray
		/// bytes as the result.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Selected();

		void SetState_Selected( [MarshalAs(UnmanagedType.I1)] bool argb );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsPreRoute();

		void SetState_IsPreRoute( [MarshalAs(UnmanagedType.I1)] bool argb );

		/// <summary>
		/// argIndex crosses the interop boundary unchecked; its valid range is whatever the native
		/// object accepts.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InSelectionMemory( int argIndex );

		void SetState_InSelectionMemory( int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PadCacheRobotFlag();

		void SetState_PadCacheRobotFlag( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();

		void SetState_Enabled( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_Direct();

		void SetState_Enabled_Direct( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vNet();

		void SetState_Enabled_vNet( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vPolygon();

		void SetState_Enabled_vPolygon( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vComponent();

		void SetState_Enabled_vComponent( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vCoordinate();

		void SetState_Enabled_vCoordinate( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled_vDimension();

		void SetState_Enabled_vDimension( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Used();

		void SetState_Used( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DRCError();

		void SetState_DRCError( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag1();

		void SetState_MiscFlag1( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag2();

		void SetState_MiscFlag2( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MiscFlag3();

		void SetState_MiscFlag3( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EnableDraw();

		void SetState_EnableDraw( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Moveable();

		void SetState_Moveable( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UserRouted();

		void SetState_UserRouted( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_TearDrop();

		void SetState_TearDrop( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting();

		void SetState_IsTenting( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Top();

		void SetState_IsTenting_Top( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTenting_Bottom();

		void SetState_IsTenting_Bottom( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Top();

		void SetState_IsTestPoint_Top( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsTestPoint_Bottom();

		void SetState_IsTestPoint_Bottom( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Top();

		void SetState_IsAssyTestPoint_Top( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsAssyTestPoint_Bottom();

		void SetState_IsAssyTestPoint_Bottom( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsKeepout();

		void SetState_IsKeepout( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AllowGlobalEdit();

		void SetState_AllowGlobalEdit( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PolygonOutline();

		void SetState_PolygonOutline( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InBoard();

		void SetState_InBoard( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InPolygon();

		void SetState_InPolygon( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InComponent();

		void SetState_InComponent( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InNet();

		void SetState_InNet( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InCoordinate();

		void SetState_InCoordinate( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_InDimension();

		void SetState_InDimension( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_DrawAsPreview();

		void SetState_DrawAsPreview( [MarshalAs(UnmanagedType.I1)] bool argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsElectricalPrim();

		/// <summary>
		/// A null argBoard reaches the native side as a null interface pointer.
		/// </summary>
		void SetState_Board( [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard );

		void SetState_Layer( TV6_Layer argLayer );

		/// <summary>
		/// A string with no MarshalAs on a COM interface method is marshaled as a BSTR. The runtime
		/// copies the returned BSTR into a managed string and frees the native copy.
		/// </summary>
		string GetState_ObjectIDString();

		string GetState_Identifier();

		string GetState_DescriptorString();

		string GetState_DetailString();

		string GetState_UniqueId();

		string GetState_Handle();

		/// <summary>
		/// [In] limits marshaling to the inbound direction, so changes the callee makes to the
		/// buffer are not copied back.
		/// </summary>
		void SetState_UniqueID( [In] string argValue );

		/// <summary>
		/// The index is 16 bits, 0 to 65535. An int cast down unchecked wraps before the call:
		/// 65536 arrives as 0 and 70000 as 4464.
		/// </summary>
		UInt16 GetState_Index();

		void SetState_Index( UInt16 argIndex );

		int GetState_UnionIndex();

		void SetState_UnionIndex( int argValue );

		TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

		int GetState_ReliefConductorWidth();

		int GetState_ReliefEntries();

		int GetState_ReliefAirGap();

		int GetState_PasteMaskExpansion();

		int GetState_SolderMaskExpansion();

		int GetState_PowerPlaneClearance();

		int GetState_PowerPlaneReliefExpansion();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Net GetState_Net();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Component GetState_Component();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Polygon GetState_Polygon();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Coordinate GetState_Coordinate();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Dimension GetState_Dimension();

		TViewableObjectID GetState_ViewableObjectID();

		void SetState_Net( [MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue );

		void SetState_Component( [MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue );

		void SetState_Polygon( [MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue );

		void SetState_Coordinate( [MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue );

		void SetState_Dimension( [MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue );

		/// <summary>
		/// The address comes back as a bare IntPtr, so the runtime applies no reference counting or
		/// lifetime tracking to it.
		/// </summary>
		IntPtr I_ObjectAddress();

		/// <summary>
		/// TCoordRect is returned by value, so its managed field layout has to match the native
		/// rectangle for the coordinates to come back intact.
		/// </summary>
		TCoordRect BoundingRectangle();

		TCoordRect BoundingRectangleForSelection();

		TCoordRect BoundingRectangleForPainting();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsHidden();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsFreePrimitive();

		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSaveable( TAdvPCBFileFormatVersion argVer );

		void MoveByXY( int argX, int argY );

		void MoveToXY( int argX, int argY );

		void RotateBy( double argngle );

		void FlipXY( int argxis, TMirrorOperation argMirrOp );

		void Mirror( int argxis, TMirrorOperation argMirrOp );

		void SwapLayerPairs();

		void GraphicallyInvalidate();

		void BeginModify();

		void EndModify();

		void CancelModify();

		/// <summary>
		/// A StringBuilder marshaled as LPWStr is passed as a fixed wide-character buffer sized
		/// from its Capacity. The callee writes into it in place, and anything beyond that capacity
		/// cannot be returned.
		/// </summary>
		void Export_ToParameters( [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams );

		int RequiredParamterSpace();

		void SetState_V7Layer( TV7_Layer argL );

		TV7_Layer GetState_V7Layer();

		TCoordRect BoundingRectangleChildren();

		/// <summary>
		/// The copy arrives typed as the generic primitive. Casting it to IPCB_LayerStackTable
		/// makes the runtime query the native object for this interface's GUID, and the cast fails
		/// if that query is refused.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Primitive Replicate();

		/// <summary>
		/// All eight values are passed by position: the bool as one byte, the colour as an unsigned
		/// 32-bit value and the float arguments as 4-byte singles. Swapping two floats or two ints
		/// compiles but hands the native side the wrong values.
		/// </summary>
		void SetState_Preview( [MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ );

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Text GetState_UseFont();

		int GetState_LineWidth();

		void SetState_LineWidth( int argValue );

		int GetState_X1Location();

		void SetState_X1Location( int argValue );

		int GetState_Y1Location();

		void SetState_Y1Location( int argValue );

		double GetState_Rotation();

		void SetState_Rotation( double argValue );

		TUnit GetState_Units();

		void SetState_Units( TUnit argValue );

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsDrawMap();

		void SetState_IsDrawMap( [MarshalAs(UnmanagedType.I1)] bool argValue );

		TSmartUnionAlignmentType GetState_Alignment();

		void SetState_Alignment( TSmartUnionAlignmentType argValue );

		int GetState_BoardMapScale();

		void SetState_BoardMapScale( int argValue );

		void Invalidate();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ShowTotalThickness();

		void SetState_ShowTotalThickness( [MarshalAs(UnmanagedType.I1)] bool argValue );

		/// <summary>
		/// The returned collection is typed as IPCB_LayerStackTableColumns, so its layer-stack
		/// specific getter can be called without a cast.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerStackTableColumns GetState_Columns();

		void Reset();

	}


	/// <summary>
	/// Same binding rules as the table interface. The two C# bases add no vtable slots, so only the
	/// members declared here occupy slots, in this order.
	/// </summary>
	[Guid("F8EF23B1-C377-4DA7-B29B-86793BD6ABBE")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPCB_LayerStackTableColumn: IPCB_SmartUnionCustomTableColumn, IPCB_AbstractObject
	{
		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanHide();

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanMoveDown();

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanMoveUp();

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanShow();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Autosize();

		/// <summary>
		/// The caption comes back as an explicit BSTR, and the runtime frees it after copying it
		/// into the managed string.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Caption();

		TTextAlignment GetState_CellAlignment();

		TTextAlignment GetState_HeaderAlignment();

		int GetState_Index();

		int GetState_MinWidth();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Name();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Visible();

		int GetState_Width();

		void MoveDown();

		void MoveUp();

		void Reset();

		void SetState_Autosize( [MarshalAs(UnmanagedType.I1)] bool argValue );

		void SetState_Caption( [In, MarshalAs(UnmanagedType.BStr)] string argValue );

		void SetState_CellAlignment( TTextAlignment argValue );

		void SetState_HeaderAlignment( TTextAlignment argValue );

		void SetState_MinWidth( int argValue );

		void SetState_Visible( [MarshalAs(UnmanagedType.I1)] bool argValue );

		void SetState_Width( int argValue );

	}


	[Guid("778395BA-D733-4847-87D9-8611CED0FFC6")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPCB_LayerStackTableColumns: IPCB_SmartUnionCustomTableColumns, IPCB_AbstractObject
	{
		IntPtr I_ObjectAddress();

		/// <summary>
		/// The parameter is typed as the generic smart-union column. Any object implementing that
		/// interface can be passed, and the runtime supplies its pointer for that interface ID.
		/// </summary>
		int Add( [In, MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn );

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanAdd( [In, MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn );

		[return: MarshalAs(UnmanagedType.I1)]
		bool CanRemove( [In, MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn );

		void Clear();

		void Extract( [In, MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn );

		/// <summary>
		/// This and GetColumnByIndex_IPCB_LayerStackTableColumns both take an int index and occupy
		/// separate slots. This one returns the base column type, so reaching layer-stack column
		/// members from its result needs a cast.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_SmartUnionCustomTableColumn GetColumnByIndex( int argIndex );

		int GetCount();

		int GetVisibleColumnCount();

		/// <summary>
		/// argIndex gives the insert position within the collection. The interop layer does not
		/// check it against GetCount.
		/// </summary>
		void Insert( int argIndex, [In, MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn );

		void Remove( [MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn );

		/// <summary>
		/// Returns the column typed as IPCB_LayerStackTableColumn, so callers get Caption, Width
		/// and the other members declared above without a cast.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LayerStackTableColumn GetColumnByIndex_IPCB_LayerStackTableColumns( int argIndex );

	}


	/// <summary>
	/// The GUID and slot-order rules above apply here too. Only members declared in this interface
	/// form its vtable, so the library and board accessors are listed even though it derives from
	/// RT_PCB.IPCB_Library.
	/// </summary>
	[Guid("36FA9A3F-0CF8-4829-9A2B-103F643A9E9A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IPCB_Library2: RT_PCB.IPCB_Library
	{
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LibComponent GetState_CurrentComponent();

		void SetState_CurrentComponent( [In, MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent );

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_Board GetState_Board();

		[return: MarshalAs(UnmanagedType.I1)]
		bool RegisterComponent( [MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent );

		[return: MarshalAs(UnmanagedType.I1)]
		bool DeRegisterComponent( [MarshalAs(UnmanagedType.Interface)] IPCB_LibComponent argComponent );

		string GetUniqueCompName( [In] string argTestCompName );

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LibComponent CreateNewComponent();

		/// <summary>
		/// The component is passed by ref as a pointer to the interface pointer, so the callee may
		/// change what the caller's variable refers to after the call.
		/// </summary>
		void RemoveComponent( [MarshalAs(UnmanagedType.Interface)] ref IPCB_LibComponent argComponent );

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LibComponent GetComponentByName( [In] string argCompName );

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetBoardToComponentByName( [In] string argCompName );

		void Navigate_FirstComponent();

		void SetCurrentComponentReference( int argX, int argY );

		/// <summary>
		/// Pairs with LibraryIterator_Destroy below, which takes the iterator variable by ref.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LibraryIterator LibraryIterator_Create();

		void LibraryIterator_Destroy( [MarshalAs(UnmanagedType.Interface)] ref IPCB_LibraryIterator argIterator );

		/// <summary>
		/// The output path travels as a BSTR and the two options as one-byte bools, in the order
		/// overwrite, then remove bad characters.
		/// </summary>
		void SplitIntoComponents( [In, MarshalAs(UnmanagedType.BStr)] string argOutputDirectoryPath, [MarshalAs(UnmanagedType.I1)] bool argOverwriteExistingFile, [MarshalAs(UnmanagedType.I1)] bool argRemoveBadCharactersFromName );

		/// <summary>
		/// argErrorMsg is an in/out BSTR. The callee may replace it, and after the call the runtime
		/// copies the new string back into the caller's variable. The bool result is marshaled as a
		/// single byte.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool LinkDocumentToReleaseVault( [MarshalAs(UnmanagedType.BStr)] string argParameters, [MarshalAs(UnmanagedType.BStr)] ref string argErrorMsg );

		[return: MarshalAs(UnmanagedType.I1)]
		bool ReleaseDocument( [MarshalAs(UnmanagedType.BStr)] string argParameters, [MarshalAs(UnmanagedType.BStr)] ref string argErrorMsg );

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LibraryLoaderSaver LibraryLoaderSaver_Create();

		/// <summary>
		/// Like LibraryIterator_Destroy, it takes the object by ref, so the caller's variable may
		/// change on return.
		/// </summary>
		void LibraryLoaderSaver_Destroy( [MarshalAs(UnmanagedType.Interface)] ref IPCB_LibraryLoaderSaver argLoaderSaver );

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LibComponent GetComponent( int argI );

		int ComponentCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_LibComponent AddComponent( [In, MarshalAs(UnmanagedType.BStr)] string argName );

		void RefreshView();

		string GetState_VaultGUID();

		void SetState_VaultGUID( string argValue );

		string GetState_FolderGUID();

		void SetState_FolderGUID( string argValue );

		string GetState_LifeCycleDefinitionGUID();

		void SetState_LifeCycleDefinitionGUID( string argValue );

		string GetState_RevisionNamingSchemeGUID();

		void SetState_RevisionNamingSchemeGUID( string argValue );

		/// <summary>
		/// This I_ObjectAddress and I_ObjectAddress_IPCB_Library2 at the end each hold their own
		/// vtable slot, and the runtime gives neither pointer any lifetime tracking.
		/// </summary>
		IntPtr I_ObjectAddress();

		[return: MarshalAs(UnmanagedType.I1)]
		bool HasServerDocument();

		int GetState_LibraryID();

		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_ComponentUpdateOptions GlobalComponentUpdateOptions();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsSingleComponentMode();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_IsSimpleDesignMode();

		void Navigate_Component( [MarshalAs(UnmanagedType.BStr)] string argComponentName );

		void ClearAllCompGuidesNGrids();

		/// <summary>
		/// The component parameter is typed with the RT_PCB namespace spelled out, which fixes it
		/// to the RT_PCB.IPCB_LibComponent interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_BoardToComponent( [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_LibComponent argLibComponent );

		IntPtr I_ObjectAddress_IPCB_Library2();

	}


}
