/*
 * Declares the managed view of a native COM object reached through an IUnknown-based vtable, for
 * reading and changing one board item's flags, layer, links to board, net, component, polygon,
 * coordinate and dimension objects, its geometry, and a set of X1/Y1/X2/Y2 values with two layers
 * and a mode. Each call goes straight to native code by slot position, so the order of members
 * fixes which native function each name invokes. Most state is exposed as get/set pairs. The
 * declaration itself enforces no order among calls; any such rule lives on the native side.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// The Guid must equal the identifier the native object answers to in QueryInterface, or
    /// casting a runtime-callable wrapper to this interface fails. InterfaceIsIUnknown puts
    /// QueryInterface, AddRef and Release in slots 0 to 2, so GetState_Board is slot 3 and
    /// GetState_ObjectID slot 4.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("C9E31552-6F28-41A3-B942-0CAF96C5F897")]
    public interface IPCB_Connection : IPCB_Primitive
    {
        /// <summary>
        /// Naming IPCB_Primitive as a base adds none of its members to this vtable in .NET COM
        /// interop; only members declared in this body get slots, so primitive-level accessors must
        /// appear here for their slots to exist. Interface returns arrive as wrapped native
        /// pointers, and a null pointer comes back as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// Every bool in this interface carries I1, so it crosses as one byte rather than the
        /// two-byte VARIANT_BOOL that COM interface methods use by default; dropping the attribute
        /// would read or write the wrong width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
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
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// Strings with no MarshalAs use the COM interface default of BSTR; the marshaller copies
        /// each returned BSTR into a managed string and frees the native one.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// The [In] string is sent as a BSTR made for the call and freed after it; changes made by
        /// native code are not copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// Index is a 16-bit unsigned value while UnionIndex is a 32-bit int; each type has to keep
        /// the native width, since a vtable call has no runtime signature check.
        /// </summary>
        ushort GetState_Index();
        void SetState_Index(ushort argIndex);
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
        /// <summary>
        /// The address comes back as a raw IntPtr that the marshaller neither wraps nor frees.
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// Basic.TCoordRect is returned by value, so its field layout must match the native record
        /// exactly.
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
        /// The angle is an eight-byte double, unlike the four-byte floats taken by
        /// SetState_Preview.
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
        /// With LPWStr the marshaller hands native code a UTF-16 buffer sized from the
        /// StringBuilder's capacity and copies the text back afterwards, so the caller must set a
        /// capacity large enough for whatever the native side writes.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        /// <summary>
        /// Renaming a member, this one included, changes only managed callers; the slot it occupies
        /// stays the same.
        /// </summary>
        int RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// The copy is typed as IPCB_Primitive, so reaching the members of this interface on it
        /// needs a cast, which performs a QueryInterface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// Order and widths here, a one-byte bool, a 32-bit uint, 32-bit floats and ints, must
        /// match the native signature exactly.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        /// <summary>
        /// These accessors follow all primitive-level members, so inserting anything above them
        /// shifts their slots.
        /// </summary>
        int GetState_X1();
        int GetState_Y1();
        int GetState_X2();
        int GetState_Y2();
        TV6_Layer GetState_Layer1();
        TV6_Layer GetState_Layer2();
        TConnectionMode GetState_Mode();
        void SetState_X1(int argValue);
        void SetState_Y1(int argValue);
        void SetState_X2(int argValue);
        void SetState_Y2(int argValue);
        void SetState_Layer1(TV6_Layer argValue);
        void SetState_Layer2(TV6_Layer argValue);
        void SetState_Mode(TConnectionMode argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsRedundant();
        /// <summary>
        /// As the final slot, this is the only place new members can be added without moving
        /// existing ones.
        /// </summary>
        void RotateAroundXY(int argX, int argY, double argngle);
    }
}
