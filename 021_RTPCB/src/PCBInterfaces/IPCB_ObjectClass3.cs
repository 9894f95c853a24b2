/*
 * Declares a COM-visible, IUnknown-based interface for an object-class primitive. It also
 * re-declares the getters, setters and operations of the primitive, object-class and
 * object-class-2 interfaces it extends. A caller on the other side of the COM boundary reaches
 * each method through its vtable slot, and the slots follow the order of declaration after the
 * three IUnknown slots. Inserting, removing or reordering members therefore shifts every later
 * slot. Booleans cross as single bytes and object references as COM interface pointers.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using rt_basic;
using Basic;

using RT_PCB;
using Metadata;
namespace PCBInterfaces
{
    /// <summary>
    /// The Guid is the interface identifier that QueryInterface is asked for, so it must stay fixed
    /// while the member layout stays fixed. InterfaceIsIUnknown gives no IDispatch, so members can
    /// only be called early-bound through the vtable, not late-bound by name.
    /// </summary>
    [ComVisible(true),
     InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown),
     Guid("7af3a228-1962-4d49-9189-4f7a2efe5a11")]
    public interface IPCB_ObjectClass3 : RT_PCB.IPCB_ObjectClass2, RT_PCB.IPCB_ObjectClass, RT_PCB.IPCB_Primitive
    {
        /// <summary>
        /// Returned as a COM interface pointer, so the caller gets a reference to the
        /// implementation's own board object rather than a marshalled copy of its data.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Board GetState_Board();
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();

        /// <summary>
        /// Every bool in this interface is marshalled as a one-byte value instead of the two-byte
        /// VARIANT_BOOL that COM interface methods default to. Dropping an attribute would change
        /// how many bytes the other side reads or writes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// Unlike the flags around it, this pair also takes an Int32 index, so a getter call and a
        /// setter call must pass the same index to refer to the same stored value.
        /// </summary>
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
        /// <summary>
        /// No setter follows this getter, so this value is read-only through this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary>
        /// These setters sit after the flag block instead of beside their getters near the top, and
        /// their slots depend on that position.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// Strings returned without a MarshalAs attribute use the interop default for COM interface
        /// members.
        /// </summary>
        String GetState_ObjectIDString();
        string GetState_Identifier();
        String GetState_DescriptorString();
        String GetState_DetailString();

        String GetState_UniqueId();
        String GetState_Handle();

        /// <summary>
        /// The [In] attribute marshals the string one way only, so nothing the implementation does
        /// to it is copied back to the caller.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is 16 bits wide while the union index is 32 bits. Changing either type would
        /// change the argument size the other side expects.
        /// </summary>
        UInt16 GetState_Index();
        void SetState_Index(UInt16 argIndex);
        Int32 GetState_UnionIndex();
        void SetState_UnionIndex(Int32 argValue);
        /// <summary>
        /// The plane, relief and mask values from here down to the expansion getters have no
        /// setters in this interface.
        /// </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        Int32 GetState_ReliefConductorWidth();
        Int32 GetState_ReliefEntries();
        Int32 GetState_ReliefAirGap();
        Int32 GetState_PasteMaskExpansion();
        Int32 GetState_SolderMaskExpansion();
        Int32 GetState_PowerPlaneClearance();
        Int32 GetState_PowerPlaneReliefExpansion();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Net GetState_Net();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Component GetState_Component();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Polygon GetState_Polygon();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Coordinate GetState_Coordinate();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Dimension GetState_Dimension();
        TViewableObjectID GetState_ViewableObjectID();

        /// <summary>
        /// Each setter passes an interface pointer to an existing object, so the caller keeps its
        /// own reference to the object after the call.
        /// </summary>
        void SetState_Net([MarshalAs(UnmanagedType.Interface)]RT_PCB.IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);
        /// <summary>
        /// Returned as a raw pointer-sized value with no marshalling, so the caller gets an
        /// address, not a managed object or COM reference.
        /// </summary>
        IntPtr I_ObjectAddress();
        TCoordRect BoundingRectangle();
        TCoordRect BoundingRectangleForSelection();
        TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        /// <summary>
        /// The answer depends on the file-format version passed in, so the same object can give
        /// different results for different versions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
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
        /// The StringBuilder is marshalled as a caller-allocated wide-character buffer that the
        /// implementation writes into. Its capacity sets the buffer size, so the caller must
        /// allocate enough room before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        Int32 RequiredParamterSpace();
        /// <summary>
        /// The V7 layer accessors come after the V6 ones declared near the top. Both sets stay in
        /// the vtable at their own slots.
        /// </summary>
        void SetState_V7Layer(TV7_Layer argL);
        TV7_Layer GetState_V7Layer();
        TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// The copy comes back as a new interface pointer of the primitive type, not of this
        /// interface, so the caller has to query it for any richer interface it needs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive Replicate ();
        /// <summary>
        /// Only the enable flag carries a MarshalAs attribute and crosses as one byte. The colour
        /// goes as an unsigned 32-bit value, the Single arguments as 4-byte floats and the Int32
        /// arguments as 4-byte integers, all by value.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] System.Boolean argEnable,uint argColor,System.Single argOpacity,Int32 argz,Int32 argHeight,System.Single argsx,System.Single argsy,System.Single argSZ);

        /// <summary>
        /// From here the members manage class membership. Members can be named by string, given as
        /// primitives, or given as layers.
        /// </summary>
        TClassMemberKind GetState_MemberKind();
        String GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SuperClass();
        string GetState_MemberName(Int32 argI);

        void SetState_MemberKind(TClassMemberKind argValue);
        void SetState_Name(String argValue);
        void SetState_SuperClass([MarshalAs(UnmanagedType.I1)] bool argValue);
        void AddMemberByName(String argName);
        /// <summary>
        /// Add and remove take the primitive as an interface pointer, so the implementation works
        /// with the caller's object itself rather than with a name.
        /// </summary>
        void AddMember([MarshalAs(UnmanagedType.Interface)]RT_PCB.IPCB_Primitive argP);
        void RemoveMember([MarshalAs(UnmanagedType.Interface)]RT_PCB.IPCB_Primitive argP);
        void RemoveAllMembers();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsMember(string argS);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsLayerMember(TV6_Layer argL);
        void AddLayerMember(TV6_Layer argL);
        void RemoveLayerMember(TV6_Layer argL);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsValidObjectKind([MarshalAs(UnmanagedType.Interface)]RT_PCB.IPCB_Primitive argP);

        String GetState_DisplayName();
        Int32 GetState_MembersCount();
        /// <summary>
        /// These members carry a suffix instead of reusing the names IsMember and
        /// GetState_MemberName declared above. Each therefore keeps its own name and slot, and the
        /// other side cannot confuse it with the string-based or index-only member.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsMember_IPCB_ObjectClass2([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argP);

        String GetState_MemberName_IPCB_ObjectClass2(TClassMemberKind argKind, Int32 argI);

        Int32 GetState_MembersCountByKind(TClassMemberKind argKind);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SchAutoGenerated();
        void SetState_SchAutoGenerated([MarshalAs(UnmanagedType.I1)] System.Boolean argSchAutoGenerated);
        /// <summary>
        /// The list goes across as an interface pointer to the caller's own list object. Whatever
        /// the implementation adds is therefore visible in that same list after the call, with no
        /// copy-back step.
        /// </summary>
        void AddMemberPrimitivesToContainer_Predicate_IsClassClusterMember([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argPrimsList);

        void AddMemberPrimitivesToContainer([MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argPrimsList);

        /// <summary>
        /// Returned as a single byte, like the other booleans here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        System.Boolean Modified();

        Int32 Container_Count();
        /// <summary>
        /// The string comes back as a BSTR. The interop marshaller converts it to a managed string
        /// and frees the BSTR, so the caller must not free it again.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string Container_At(Int32 argI);
        /// <summary>
        /// Takes the primitive itself, not a name, and returns a one-byte boolean.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsClusterMember([MarshalAs(UnmanagedType.Interface)]RT_PCB.IPCB_Primitive argP);
    }
}
