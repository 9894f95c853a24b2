/*
 * Declares the COM contract through which managed code reads and changes a PCB primitive held by
 * native code: its flags, layer, board, net, component, polygon, coordinate and dimension links,
 * identifiers, plane and mask sizes, geometry, violations and copies. The interface is
 * IUnknown-based, so callers reach each member by its position in the vtable. Declaration order is
 * therefore part of the contract: adding, removing or reordering a method shifts every later slot.
 * Every boolean crosses as a one-byte value, and object references cross as COM interface pointers
 * wrapped by the runtime. Most state is exposed as GetState_/SetState_ methods rather than
 * properties.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using Basic;
using RT_PCB;

namespace PCBInterfaces
{
    /// <summary>
    /// The fixed GUID is the interface identity used by QueryInterface; the native side must expose
    /// the same IID, or the cast from an object to this interface fails.
    /// </summary>
    [ComVisible(true)]
    [Guid("724CA3B9-749B-4C5E-8392-BE013AE17935")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Primitive3: IPCB_Primitive
    {
        /// <summary>
        /// MarshalAs Interface makes the runtime wrap the returned COM pointer in a
        /// runtime-callable wrapper; a null pointer comes back as null, so callers should check
        /// before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as a single byte; without it the interop default is a
        /// four-byte Win32 BOOL and the value would be read at the wrong width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(Int32 argIndex);
        void SetState_InSelectionMemory(Int32 argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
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
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// [In] makes the string travel to the callee only; nothing the callee does to it is copied
        /// back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is unsigned 16-bit, holding 0 to 65535; an unchecked cast from a wider integer
        /// wraps, so 65536 becomes 0.
        /// </summary>
        UInt16 GetState_Index();
        void SetState_Index(UInt16 argIndex);
        Int32 GetState_UnionIndex();
        void SetState_UnionIndex(Int32 argValue);
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        Int32 GetState_ReliefConductorWidth();
        Int32 GetState_ReliefEntries();
        Int32 GetState_ReliefAirGap();
        Int32 GetState_PasteMaskExpansion();
        Int32 GetState_SolderMaskExpansion();
        Int32 GetState_PowerPlaneClearance();
        Int32 GetState_PowerPlaneReliefExpansion();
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
        /// <summary>
        /// Returns a raw native pointer as IntPtr; the runtime neither tracks nor releases what it
        /// points to.
        /// </summary>
        IntPtr I_ObjectAddress();
        TCoordRect BoundingRectangle();
        TCoordRect BoundingRectangleForSelection();
        TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// Both moves take 32-bit integer coordinates, while RotateBy takes a double.
        /// </summary>
        void MoveByXY(Int32 argX, Int32 argY);
        void MoveToXY(Int32 argX, Int32 argY);
        void RotateBy(double argngle);
        void FlipXY(Int32 argxis, TMirrorOperation argMirrOp);
        void Mirror(Int32 argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// With LPWStr the marshaler gives the callee a wide-character buffer sized by the
        /// StringBuilder's capacity and copies the text back afterwards, so the capacity must be
        /// large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        void SetState_V7Layer(TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        TCoordRect BoundingRectangleChildren();
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// All preview settings go in one call: a one-byte enable flag, a 32-bit colour, a float
        /// opacity, two integers and three further floats.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, Int32 argz, Int32 argHeight, float argsx, float argsy, float argSZ);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsLogicalComponentAssigned();
        /// <summary>
        /// The BStr return means the native side allocates a COM BSTR, which the marshaler copies
        /// into a managed string and then frees.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string LogicalComponent_SourceDesignator();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsLogicalNetAssigned();
        [return: MarshalAs(UnmanagedType.BStr)]
        string LogicalNet_Name();
        /// <summary>
        /// Any managed object passed here reaches the native side as a COM interface pointer
        /// through a COM-callable wrapper.
        /// </summary>
        TChangeScope Import_FromUser([MarshalAs(UnmanagedType.Interface)] Object argGraphicalInterface);
        void Import_FromUser_PostProcess();
        /// <summary>
        /// The four bounds come back through ref parameters, which pass pointers to the caller's
        /// variables; the callee writes the low and high X and Y into them, so callers read them
        /// after the call.
        /// </summary>
        void GetState_BoundingRectangle_ForJumping(ref Int32 argLowX, ref Int32 argLowY, ref Int32 argHighX, ref Int32 argHighY);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSmartUnionObject();
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Violations_IsAssigned();
        Int32 Violations_Count();
        /// <summary>
        /// argI is a 32-bit position that this declaration does not bound; range checks fall to the
        /// native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation Violations_At(Int32 argI);
        [return: MarshalAs(UnmanagedType.I1)]
        bool RuleKindValidForPrimitive(TRuleKind argRuleKind);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate_FullCopy();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PrimitivesTouch([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsPrevAssigned();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsNextAssigned();
        /// <summary>
        /// Unlike Replicate, which returns the base IPCB_Primitive, this returns IPCB_Primitive3,
        /// so its result needs no further cast to reach these members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive3 LastState();
        UInt16 GetState_vIndex();
        void SetState_vIndex(UInt16 argValue);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Group GetLogicalNet();
        Int32 ViolationCount();
        Int32 GetState_X();
        Int32 GetState_Y();
        UInt32 GetLocalUniqueID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnPropertiesDialog();
        /// <summary>
        /// The three time stamps are unsigned 32-bit values; read as Int32, anything above
        /// 2147483647 turns negative.
        /// </summary>
        UInt32 GetCreationTimeStamp();
        UInt32 GetTouchTimeStamp();
        UInt32 GetDeletionTimeStamp();
        /// <summary>
        /// CopyTo writes into a primitive the caller supplies, with TCopyMode selecting the kind of
        /// copy, whereas Replicate and Replicate_FullCopy return an object instead of taking one.
        /// </summary>
        void CopyTo([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP, TCopyMode argCopyMode);
    }
}
