/*
 * Declares a COM interface through which managed code calls a native object that acts both as a
 * board primitive and as a class that holds member primitives and layers. The first block mirrors
 * the primitive's state accessors, geometry edits and modify calls. The later block reads and
 * edits the class's name, kind, members and member layers. Every call goes straight through the
 * native object's vtable, so the order of the declared methods decides which native routine runs,
 * not their names.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the interface identifier the runtime asks for through QueryInterface when a
    /// native object is cast to this type, so changing it makes that cast fail. InterfaceIsIUnknown
    /// gives a plain vtable with no IDispatch slots, so each method maps to a fixed slot by
    /// position.
    /// </summary>
    [ComVisible(true)]
    [Guid("2B98ECFC-3BDD-4B29-85DC-67356A1BB18B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]

    public interface IPCB_ObjectClass1 : IPCB_ObjectClassBase, IPCB_Primitive
    {
        // Methods:
        IPCB_Board GetState_Board();
        /// <summary>
        /// For an IUnknown-based interface, the runtime lays out only the members this interface
        /// declares, after the three IUnknown slots. Inherited interface members take no slots,
        /// which is why the primitive accessors are declared again here. Inserting, removing or
        /// reordering any line, starting with GetState_Board above, shifts every later slot and
        /// calls the wrong native routine.
        /// </summary>
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// I1 marshals the bool as a single byte. Without it the default four-byte BOOL would be
        /// used, and the result would be read with the wrong width. Every bool return and argument
        /// below carries the same attribute for that reason.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        /// <summary>
        /// The index selects one of several selection-memory flags, and the getter above takes the
        /// same index.
        /// </summary>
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
        /// <summary>
        /// The board and layer setters sit here, apart from their getters near the top, and that
        /// vtable position must be kept.
        /// </summary>
        void SetState_Board(IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// String returns without a MarshalAs use the COM default, a BSTR, which the marshaller
        /// copies into a managed string and then frees.
        /// </summary>
        string GetState_ObjectIDString();
        string  GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// [In] marshals the string one way only, so any change the native side makes to the buffer
        /// is not copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is a 16-bit unsigned value, matching the UInt16 the setter takes, so values
        /// above 65535 cannot pass through either call.
        /// </summary>
        ushort GetState_Index();
        void SetState_Index(UInt16 argIndex);
        int GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);
        RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        int GetState_ReliefConductorWidth();
        int GetState_ReliefEntries();
        int GetState_ReliefAirGap();
        int GetState_PasteMaskExpansion();
        int GetState_SolderMaskExpansion();
        int GetState_PowerPlaneClearance();
        int GetState_PowerPlaneReliefExpansion();
        IPCB_Net GetState_Net();
        IPCB_Component GetState_Component();
        IPCB_Polygon GetState_Polygon();
        IPCB_Coordinate GetState_Coordinate();
        IPCB_Dimension GetState_Dimension();
        TViewableObjectID GetState_ViewableObjectID();
        void SetState_Net(IPCB_Net argValue);
        void SetState_Component(IPCB_Component argValue);
        void SetState_Polygon(IPCB_Polygon argValue);
        void SetState_Coordinate(IPCB_Coordinate argValue);
        void SetState_Dimension(IPCB_Dimension argValue);
        /// <summary>
        /// Returns a raw pointer. The garbage collector and COM reference counting do not track it,
        /// so it is only meaningful while the native object stays alive.
        /// </summary>
        IntPtr I_ObjectAddress();
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// Coordinates are passed as plain ints, the same unit the TCoordRect bounds use elsewhere
        /// in these calls.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void RotateBy(double argngle);
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        /// <summary>
        /// BeginModify, EndModify and CancelModify take no arguments and return nothing. Any
        /// required pairing between them is kept by the native object, not by this declaration.
        /// </summary>
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// The StringBuilder is marshalled as a wide-character buffer that the native side writes
        /// into in place. Its capacity sets the buffer size, so the caller must give it enough room
        /// before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder argParams);
        int RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        IPCB_Primitive Replicate();
        /// <summary>
        /// Single is a four-byte float and UInt32 a four-byte unsigned value. The argument order
        /// and widths must match the native signature exactly, or every value after a mismatch is
        /// read from the wrong place.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, Single argOpacity, int argz, int argHeight, Single argsx, Single argsy, Single argSZ);

        /// <summary>
        /// From here the members cover the class side of the object: its kind, names, superclass
        /// flag and member count. The methods that follow add, remove and test members by
        /// primitive, by name and by layer.
        /// </summary>
        TClassMemberKind GetState_MemberKind();
        string GetState_Name();
        string GetState_DisplayName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SuperClass();
        int GetState_MembersCount();
        void SetState_MemberKind(TClassMemberKind argValue);
        void SetState_Name(string argValue);
        void SetState_DisplayName(string argValue);
        /// <summary>
        /// Boolean is the same type as bool, and the I1 attribute keeps it one byte like the other
        /// flags.
        /// </summary>
        void SetState_SuperClass([MarshalAs(UnmanagedType.I1)] Boolean argValue);
        /// <summary>
        /// Primitives cross the boundary as interface pointers, so the native side receives the COM
        /// object behind each IPCB_Primitive reference.
        /// </summary>
        void AddMember(RT_PCB.IPCB_Primitive argP);
        void RemoveMember(RT_PCB.IPCB_Primitive argP);
        void RemoveAllMembers();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsMember(RT_PCB.IPCB_Primitive argP);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsValidObjectKind(RT_PCB.IPCB_Primitive argP);
        void AddMemberByName(String argName);
        /// <summary>
        /// This takes a name string rather than a primitive, so it matches on name as
        /// AddMemberByName does.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        Boolean IsMember_IPCB_ObjectClass1(String argS);
        /// <summary>
        /// Layer membership is tested and edited with TV6_Layer values, the same type
        /// GetState_Layer returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsLayerMember(RT_PCB.TV6_Layer argL);
        void AddLayerMember(RT_PCB.TV6_Layer argL);
        void RemoveLayerMember(RT_PCB.TV6_Layer argL);
    }
}
