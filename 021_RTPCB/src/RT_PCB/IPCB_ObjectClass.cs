/*
 * Declares the managed view of a native COM interface for a PCB object class. It pairs per-object
 * state accessors (board, layer, flags, identifiers, clearances, owning net or component) with
 * methods that manage a named set of member primitives and layers. Nothing is implemented in C#.
 * Each call dispatches through the native object's vtable, so the order of the members, their
 * parameter types and their marshalling attributes together form the binary contract with the
 * native side.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The GUID is the interface ID requested through QueryInterface when a native object is cast
    /// to this type, so it must equal the native IID or the cast throws InvalidCastException.
    /// Because the interface is IUnknown-based rather than IDispatch, calls bind by slot position.
    /// Members inherited from IPCB_Primitive add no slots to this interface's vtable, so the
    /// declarations below alone must follow the native slot order, starting after IUnknown's three
    /// methods.
    /// </summary>
    [Guid("8E5DBB54-F3B8-4F63-9C6B-365BEE07B62F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ObjectClass : IPCB_Primitive
    {
        #region Getter Methods

        /// <summary>
        /// Marshalled as an interface pointer wrapped in a runtime callable wrapper; a null native
        /// pointer arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte. Without it the default is a four-byte
        /// BOOL, which would not match a one-byte native value; every bool return and parameter
        /// below carries the same attribute for that reason.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex picks one of several selection-memory entries; this declaration does no range
        /// check, so any bounds handling happens on the native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();

        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();

        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();

        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();

        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();

        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();

        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();

        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();

        void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();

        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();

        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();

        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();

        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();

        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();

        void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();

        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();

        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();

        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();

        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();

        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();

        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();

        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();

        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();

        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();

        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();

        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();

        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();

        void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();

        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();

        void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();

        void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();

        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();

        void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();

        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// A read-only flag: unlike most flags above it, no setter for it is declared in this
        /// interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// String returns with no MarshalAs attribute use the COM default of BSTR. The marshaller
        /// copies the text into a managed string and frees the native BSTR.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] makes the string one-way; it is passed as a BSTR and native changes are not copied
        /// back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is 16-bit unsigned (0 to 65535), while the union index below is a signed
        /// 32-bit int.
        /// </summary>
        UInt16 GetState_Index();

        void SetState_Index(UInt16 argIndex);

        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);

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

        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);

        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);

        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);

        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);

        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        #endregion

        #region Methods

        /// <summary>
        /// Returns a raw address as IntPtr. The runtime does not track it, and holding it does not
        /// keep the native object alive.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// The rectangle comes back by value, so Basic.TCoordRect's field layout must match the
        /// native struct exactly.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        /// <summary>
        /// The angle is passed as a 64-bit double, not as an int like the move coordinates.
        /// </summary>
        void RotateBy(double argngle);

        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// With LPWStr, the marshaller passes a wide-character buffer sized by the StringBuilder's
        /// Capacity and copies the text back up to the first null. The native code cannot enlarge
        /// it, so Capacity must be set large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The copy is returned as IPCB_Primitive. Casting it to IPCB_ObjectClass issues a
        /// QueryInterface with the GUID above.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// The eight arguments are passed in order as a one-byte bool, a 32-bit unsigned int,
        /// floats as 4-byte singles and 32-bit ints. Changing any type or position shifts every
        /// later argument on the native side.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        TClassMemberKind GetState_MemberKind();

        /// <summary>
        /// Returned as a BSTR by default, like the other strings here.
        /// </summary>
        string GetState_Name();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SuperClass();

        /// <summary>
        /// The member name is looked up by position argI; no bounds are enforced in this
        /// declaration.
        /// </summary>
        string GetState_MemberName(int argI);

        void SetState_MemberKind(TClassMemberKind argValue);

        /// <summary>
        /// The string argument is passed as a BSTR by the COM default. The caller keeps its managed
        /// string.
        /// </summary>
        void SetState_Name(string argValue);

        void SetState_SuperClass([MarshalAs(UnmanagedType.I1)] bool argValue);

        void AddMemberByName(string argName);

        /// <summary>
        /// Passes the primitive as a COM interface pointer. The caller's wrapper stays alive
        /// independently of whether the native side stores the pointer.
        /// </summary>
        void AddMember([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        void RemoveMember([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        void RemoveAllMembers();

        /// <summary>
        /// The test is by name string, which pairs with AddMemberByName rather than with the
        /// interface-based AddMember.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsMember(string argS);

        /// <summary>
        /// Layer membership uses TV6_Layer values, the same type as GetState_Layer, not the
        /// Basic.TV7_Layer type used by the V7 accessors.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsLayerMember(TV6_Layer argL);

        void AddLayerMember(TV6_Layer argL);

        void RemoveLayerMember(TV6_Layer argL);

        /// <summary>
        /// The primitive is passed as an interface pointer, and the bool result is one byte, as
        /// elsewhere.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsValidObjectKind([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);

        #endregion
    }
}
