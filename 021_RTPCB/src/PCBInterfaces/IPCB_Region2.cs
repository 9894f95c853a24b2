/*
 * Declares COM interop interfaces through which managed code reaches native PCB objects: a region
 * primitive, room-alignment parameters, a selection filter with its selectable object kinds, and
 * the columns of a custom table with their collection. Each interface is IUnknown-based, so the
 * runtime binds every method to a vtable slot by its position in the declaration, not by its name.
 * Reordering, inserting or deleting a member therefore shifts every later slot and calls land on
 * the wrong native method. The interfaces hold no managed state: each getter and setter crosses
 * into the native object, and interface-typed results come back as runtime callable wrappers that
 * other calls here can take as arguments.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
using RT_PCB;
using RT_ThreeStatesSettingStorage;

namespace PCBInterfaces
{

	/// <summary>
	/// The Guid is the interface ID the runtime passes to QueryInterface when code casts a wrapper
	/// to this type. Because .NET leaves base-interface members out of a derived COM interface's
	/// vtable, every inherited member is redeclared with new, in native slot order, before the
	/// region-specific ones.
	/// </summary>
	[ComVisible(true)]
	[Guid("8EB65243-7340-4F59-9A82-328CE7249B69")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_Region2 : IPCB_Region, IPCB_Primitive
	{
		/// <summary>
		/// Interface-typed returns arrive as COM pointers wrapped in runtime callable wrappers; a
		/// null native pointer surfaces as null.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Board GetState_Board();
		new TObjectId GetState_ObjectID();
		new TV6_Layer GetState_Layer();
		/// <summary>
		/// I1 makes the bool a single byte; without it the default bool marshaling is a four-byte
		/// Win32 BOOL, and the sizes would not match.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Selected();

		/// <summary>
		/// Setters take the same one-byte encoding as the getters, so a value read and written back
		/// keeps its native form.
		/// </summary>
		new void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsPreRoute();

		new void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
		/// <summary>
		/// The int index travels as a plain 32-bit value; this code places no limit on its range.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InSelectionMemory(int argIndex);

		new void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_PadCacheRobotFlag();

		new void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled();

		new void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// The Enabled getter and setter pairs from here on each take their own vtable slots, so
		/// each one is declared in the order its slot comes.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_Direct();

		new void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vNet();

		new void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vPolygon();

		new void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vComponent();

		new void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vCoordinate();

		new void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Enabled_vDimension();

		new void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Used();

		new void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_DRCError();

		new void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag1();

		new void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag2();

		new void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_MiscFlag3();

		new void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_EnableDraw();

		new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_Moveable();

		new void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_UserRouted();

		new void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_TearDrop();

		new void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting();

		new void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting_Top();

		new void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTenting_Bottom();

		new void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTestPoint_Top();

		new void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsTestPoint_Bottom();

		new void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsAssyTestPoint_Top();

		new void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsAssyTestPoint_Bottom();

		new void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsKeepout();

		new void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_AllowGlobalEdit();

		new void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_PolygonOutline();

		new void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// The blank line above has no effect on slot order; only the order of declarations counts.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InBoard();

		new void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InPolygon();

		new void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InComponent();

		new void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InNet();

		new void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InCoordinate();

		new void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_InDimension();

		new void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_DrawAsPreview();

		new void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool GetState_IsElectricalPrim();

		/// <summary>
		/// The board and layer setters sit here, apart from their getters near the top, because
		/// each member's slot follows the native order and is not grouped by name.
		/// </summary>
		new void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
		new void SetState_Layer(TV6_Layer argLayer);
		/// <summary>
		/// BStr returns are length-prefixed COM strings; the marshaler copies each into a managed
		/// string and frees the native one.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetState_ObjectIDString();
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetState_Identifier();
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetState_DescriptorString();
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetState_DetailString();
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetState_UniqueId();
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetState_Handle();

		/// <summary>
		/// In with BStr means the marshaler builds a temporary BSTR from the string for the call
		/// and sends back no changes.
		/// </summary>
		new void SetState_UniqueID([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
		/// <summary>
		/// ushort matches an unsigned 16-bit native value; a wider type would read bits the native
		/// side never set.
		/// </summary>
		new ushort GetState_Index();

		new void SetState_Index(ushort argIndex);
		new int GetState_UnionIndex();

		new void SetState_UnionIndex(int argValue);
		/// <summary>
		/// The relief, expansion and clearance getters return 32-bit ints in whatever coordinate
		/// units the native side uses; no conversion is done here.
		/// </summary>
		new TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
		new int GetState_ReliefConductorWidth();
		new int GetState_ReliefEntries();
		new int GetState_ReliefAirGap();
		new int GetState_PasteMaskExpansion();
		new int GetState_SolderMaskExpansion();
		new int GetState_PowerPlaneClearance();
		new int GetState_PowerPlaneReliefExpansion();

		/// <summary>
		/// These getters return the owning net, component, polygon, coordinate or dimension as
		/// interface wrappers, and the matching setters below take the same types.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Net GetState_Net();
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Component GetState_Component();
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Polygon GetState_Polygon();
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Coordinate GetState_Coordinate();
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Dimension GetState_Dimension();
		new TViewableObjectID GetState_ViewableObjectID();

		new void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

		new void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

		new void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

		new void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

		new void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
		/// <summary>
		/// IntPtr is pointer-sized, so the returned address is 4 or 8 bytes to match the process
		/// bitness.
		/// </summary>
		new IntPtr I_ObjectAddress();
		/// <summary>
		/// Struct returns such as TCoordRect rely on that struct's managed layout matching the
		/// native one field for field.
		/// </summary>
		new TCoordRect BoundingRectangle();
		new TCoordRect BoundingRectangleForSelection();
		new TCoordRect BoundingRectangleForPainting();
		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsHidden();
		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsFreePrimitive();
		/// <summary>
		/// The format version enum travels by value as its underlying integer.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsSaveable(TAdvPCBFileFormatVersion argVer);

		/// <summary>
		/// Move, rotate, flip and mirror take int coordinates and a double angle exactly as
		/// declared; their units come from the native side.
		/// </summary>
		new void MoveByXY(int argX, int argY);

		new void MoveToXY(int argX, int argY);

		new void RotateBy(double argngle);

		new void FlipXY(int argxis, TMirrorOperation argMirrOp);

		new void Mirror(int argxis, TMirrorOperation argMirrOp);
		new void SwapLayerPairs();
		new void GraphicallyInvalidate();
		/// <summary>
		/// BeginModify, EndModify and CancelModify are separate slots with no arguments; any
		/// pairing between them is enforced natively, not here.
		/// </summary>
		new void BeginModify();
		new void EndModify();
		new void CancelModify();

		/// <summary>
		/// A StringBuilder marshaled as LPWStr hands the native side a UTF-16 buffer sized by the
		/// builder's capacity, and the text written into it is copied back after the call.
		/// </summary>
		new void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
		/// <summary>
		/// Returns a plain int; nothing here links it to the buffer size used above.
		/// </summary>
		new int RequiredParamterSpace();

		new void SetState_V7Layer(TV7_Layer argL);
		new TV7_Layer GetState_V7Layer();
		new TCoordRect BoundingRectangleChildren();
		/// <summary>
		/// Replicate's result is typed as the base primitive interface; casting it to IPCB_Region2
		/// runs QueryInterface on the wrapper.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Primitive Replicate();

		/// <summary>
		/// Eight parameters in a fixed order: a one-byte bool, an unsigned 32-bit value, two 4-byte
		/// floats around two ints, then three more floats; each is pushed at exactly these widths.
		/// </summary>
		new void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
		new TRegionKind GetState_Kind();

		new void SetState_Kind(TRegionKind argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		new string GetState_Name();

		new void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);
		/// <summary>
		/// The area comes back as a 64-bit long; declaring it as int would keep only the lower half
		/// of the native return value.
		/// </summary>
		new long GetState_Area();

		new void SetState_CavityHeight(int argValue);
		new int GetState_CavityHeight();

		/// <summary>
		/// Geometric polygon, main contour and hole accessors return interface wrappers that can be
		/// passed back through SetOutlineContour and SetGeometricPolygon.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_GeometricPolygon GetGeometricPolygon();
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Contour GetMainContour();
		/// <summary>
		/// GetHoleCount returns an int and GetHole takes an int index.
		/// </summary>
		new int GetHoleCount();
		[return: MarshalAs(UnmanagedType.Interface)]
		new IPCB_Contour GetHole(int argI);

		/// <summary>
		/// The contour goes to native code as an interface pointer; the wrapper stays usable on the
		/// managed side afterwards.
		/// </summary>
		new void SetOutlineContour([MarshalAs(UnmanagedType.Interface)] IPCB_Contour argContour);

		new void SetGeometricPolygon([MarshalAs(UnmanagedType.Interface)] IPCB_GeometricPolygon argGeometricPolygon);

		new void RotateAroundXY(int argX, int argY, double argngle);
		[return: MarshalAs(UnmanagedType.I1)]
		new bool IsSimpleRegion();

		new void CheckNonCopper();
		new int GetState_ArcApproximation();

		new void SetState_ArcApproximation(int argValue);
		/// <summary>
		/// The X and Y getters are the last slots of this interface, so any new member has to go
		/// after them.
		/// </summary>
		new int GetState_X();
		new int GetState_Y();
	}
	/// <summary>
	/// Has no base interface, so its first slot after the three IUnknown methods is
	/// I_ObjectAddress.
	/// </summary>
	[ComVisible(true)]
	[Guid("D7675D7F-814A-4720-B2F7-384203117FBD")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_RoomAlignParameters
	{

		IntPtr I_ObjectAddress();
		/// <summary>
		/// I4 only states the default 32-bit encoding of int outright; the getters and setters for
		/// rows, columns, origin and spacing all use it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_RowCount();
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_ColCount();
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_OriginX();
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_OriginY();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AutoSpacing();
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_SpacingX();
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_SpacingY();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_MoveToGrid();

		/// <summary>
		/// Declared with no parameters and a void return, it still takes its own vtable slot, which
		/// keeps every later method in its native position.
		/// </summary>
		void DoNotUse_GetState_SortName_9();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Ascending();

		void SetState_RowCount([MarshalAs(UnmanagedType.I4)] int argValue);

		void SetState_ColCount([MarshalAs(UnmanagedType.I4)] int argValue);

		void SetState_OriginX([MarshalAs(UnmanagedType.I4)] int argValue);

		void SetState_OriginY([MarshalAs(UnmanagedType.I4)] int argValue);

		void SetState_AutoSpacing([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_SpacingX([MarshalAs(UnmanagedType.I4)] int argValue);

		void SetState_SpacingY([MarshalAs(UnmanagedType.I4)] int argValue);

		void SetState_MoveToGrid([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Like the getter placeholder, this setter slot holds the place between
		/// SetState_MoveToGrid and SetState_Ascending.
		/// </summary>
		void DoNotUse_SetState_SortName_19();

		void SetState_Ascending([MarshalAs(UnmanagedType.I1)] bool argValue);
		/// <summary>
		/// Returned as a plain object; the caller must cast it to a COM interface, which runs
		/// QueryInterface on the native object.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		object Replicate();
	}
	/// <summary>
	/// Lists the selectable object kinds through a count and an indexed getter, and answers whether
	/// a given kind or a given primitive may be selected.
	/// </summary>
	[ComVisible(true)]
	[Guid("90813B5A-5A62-4C05-90FC-5284ECC28005")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_SelectionFilter
	{

		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_SelectionObjectsCount();

		/// <summary>
		/// Each entry comes back as an IPCB_SelectionObject wrapper; pairing it with
		/// GetState_SelectionObjectsCount gives the number of entries to ask for.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_SelectionObject GetState_SelectionObjects([MarshalAs(UnmanagedType.I4)] int argIndex);

		/// <summary>
		/// The object id is a 32-bit int, the same type
		/// IPCB_SelectionObject.GetState_SelectionObjectId returns.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsSelectable([MarshalAs(UnmanagedType.I4)] int argSelectionObjectId);

		void SetIsSelectable([MarshalAs(UnmanagedType.I4)] int argSelectionObjectId, [MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Takes one bool and no id, so a single call covers every object kind rather than one.
		/// </summary>
		void SetIsSelectableForAll([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// In marks the primitive as input only: the interface pointer is passed in and nothing
		/// comes back through the argument.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsSelectionAllowed([MarshalAs(UnmanagedType.Interface)][In] IPCB_Primitive argPrimitive);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();

		void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

		/// <summary>
		/// Returns the filter's three-state settings store from the RT_ThreeStatesSettingStorage
		/// namespace as an interface wrapper.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IUserThreeStatesSettingStorage GetState_ThreeStatesSettings();
	}
	/// <summary>
	/// Each selection object pairs an int id and a BStr name with an enabled flag that can be read
	/// and written.
	/// </summary>
	[ComVisible(true)]
	[Guid("8892FCA9-7E4F-4CA1-933E-3178EFB1EC95")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_SelectionObject
	{

		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_SelectionObjectId();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Name();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Enabled();

		void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
	/// <summary>
	/// Describes one column of a custom table: its caption, name, alignment, width, visibility and
	/// position, along with queries on whether it can be moved, hidden or shown.
	/// </summary>
	[ComVisible(true)]
	[Guid("011464E3-AA8A-4C13-AC47-222EE1001FC8")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_SmartUnionCustomTableColumn : IPCB_AbstractObject
	{
		/// <summary>
		/// Declared without new even though IPCB_AbstractObject is its base; its slot still follows
		/// the order written in this interface.
		/// </summary>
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
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Caption();
		TTextAlignment GetState_CellAlignment();
		TTextAlignment GetState_HeaderAlignment();
		/// <summary>
		/// The index, minimum width and width getters return 32-bit ints; only the minimum width
		/// and width have matching setters, so the index has no setter here.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_Index();
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_MinWidth();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_Name();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Visible();
		[return: MarshalAs(UnmanagedType.I4)]
		int GetState_Width();

		/// <summary>
		/// MoveDown, MoveUp and Reset take no arguments and return nothing, so they report no
		/// outcome back to the caller.
		/// </summary>
		void MoveDown();

		void MoveUp();

		void Reset();

		void SetState_Autosize([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_Caption([In] [MarshalAs(UnmanagedType.BStr)] string argValue);

		void SetState_CellAlignment(TTextAlignment argValue);

		void SetState_HeaderAlignment(TTextAlignment argValue);

		void SetState_MinWidth([MarshalAs(UnmanagedType.I4)] int argValue);

		void SetState_Visible([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_Width([MarshalAs(UnmanagedType.I4)] int argValue);
	}
	/// <summary>
	/// Holds the column objects; columns go in as interface pointers and come out through
	/// GetColumnByIndex.
	/// </summary>
	[ComVisible(true)]
	[Guid("84A3358F-5A39-4FFE-AA39-4384407A4906")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IPCB_SmartUnionCustomTableColumns : IPCB_AbstractObject
	{
		IntPtr I_ObjectAddress();
		/// <summary>
		/// Add returns an int; the CanAdd and CanRemove queries take the same column type as Add
		/// and Remove.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I4)]
		int Add([In] [MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CanAdd([In] [MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn);
		[return: MarshalAs(UnmanagedType.I1)]
		bool CanRemove([In] [MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn);

		void Clear();

		/// <summary>
		/// Extract and Remove both take a column pointer and return nothing; Extract marks its
		/// argument In and Remove does not.
		/// </summary>
		void Extract([In] [MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn);
		/// <summary>
		/// The index is a 32-bit int; GetCount and GetVisibleColumnCount return counts of the same
		/// type.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IPCB_SmartUnionCustomTableColumn GetColumnByIndex([MarshalAs(UnmanagedType.I4)] int argIndex);
		[return: MarshalAs(UnmanagedType.I4)]
		int GetCount();
		[return: MarshalAs(UnmanagedType.I4)]
		int GetVisibleColumnCount();

		/// <summary>
		/// The index comes before the column, matching the native argument order; swapping them
		/// would break the call.
		/// </summary>
		void Insert([MarshalAs(UnmanagedType.I4)] int argIndex, [In] [MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn);

		void Remove([MarshalAs(UnmanagedType.Interface)] IPCB_SmartUnionCustomTableColumn argColumn);
	}
}
