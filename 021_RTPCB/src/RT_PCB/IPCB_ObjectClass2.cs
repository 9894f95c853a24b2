/*
 * Declares a COM-visible, IUnknown-based interface that managed code uses to call a native PCB
 * object class. Such a class is a named set of member primitives and layers, and it is also a
 * primitive itself. Calls go straight through the vtable, so the order of the methods below fixes
 * each slot number. Moving, adding or removing one method shifts every later slot. The first part
 * of the body reads and sets primitive state: flags, owners, layer, bounds, moves and modify
 * calls. The rest manages class membership by name, by primitive, by layer and by member kind.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

using Basic;

namespace RT_PCB
{
    /// <summary>
    /// The Guid is the IID that QueryInterface asks for when a COM object is cast to this type, so
    /// changing it makes that cast fail. InterfaceIsIUnknown means no IDispatch slots come before
    /// these methods. .NET does not place members inherited from the listed base interfaces into
    /// this vtable, so the slots are exactly the methods declared below, in order.
    /// </summary>
    [Guid("4E0E21E4-F41B-4ED6-9032-7BCD04078F97"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_ObjectClass2 : RT_PCB.IPCB_ObjectClass, RT_PCB.IPCB_Primitive
    {
        /// <summary>
        /// An interface return value is marshaled as a COM interface pointer and wrapped in a
        /// runtime callable wrapper. A null pointer from the native side comes back as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface) ]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 marshals the bool as a single byte, where zero is false and any nonzero
        /// value is true. Without it, COM interop would use a wider boolean type, and the size
        /// would no longer match the native side. Every bool in this interface carries the same
        /// attribute.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Selected();

        /// <summary>
        /// Bool parameters use the same one-byte form as bool return values.
        /// </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1) ] bool argb);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1) ] bool argb);

        /// <summary>
        /// argIndex selects which selection-memory slot is read; the setter below takes the same
        /// index plus the new value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_InSelectionMemory(int argIndex);

        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Enabled();

        void SetState_Enabled([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Enabled_Direct();

        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Enabled_vNet();

        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Enabled_vPolygon();

        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Enabled_vComponent();

        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Enabled_vCoordinate();

        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Enabled_vDimension();

        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Used();

        void SetState_Used([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_DRCError();

        void SetState_DRCError([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_MiscFlag1();

        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_MiscFlag2();

        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_MiscFlag3();

        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_EnableDraw();

        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_Moveable();

        void SetState_Moveable([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_UserRouted();

        void SetState_UserRouted([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_TearDrop();

        void SetState_TearDrop([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsTenting();

        void SetState_IsTenting([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsTenting_Top();

        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsTenting_Bottom();

        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsTestPoint_Top();

        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsTestPoint_Bottom();

        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsAssyTestPoint_Top();

        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsAssyTestPoint_Bottom();

        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsKeepout();

        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_AllowGlobalEdit();

        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_PolygonOutline();

        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_InBoard();

        void SetState_InBoard([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_InPolygon();

        void SetState_InPolygon([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_InComponent();

        void SetState_InComponent([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_InNet();

        void SetState_InNet([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_InCoordinate();

        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_InDimension();

        void SetState_InDimension([MarshalAs(UnmanagedType.I1) ] bool argValue);

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_DrawAsPreview();

        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1) ] bool argValue);

        /// <summary>
        /// This flag is read-only through this interface, because no matching setter is declared.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// A null IPCB_Board reference is marshaled as a null interface pointer.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface) ] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// A string returned without MarshalAs uses the COM default, BSTR. The marshaler copies it
        /// into a managed string and frees the native one.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] passes the string into the call only, as a BSTR, and nothing is copied back to the
        /// caller.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// Index is a 16-bit unsigned value, so it holds at most 65535, while UnionIndex below is a
        /// full 32-bit int.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index(ushort argIndex);

        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);

        /// <summary>
        /// This getter and the relief, mask and plane getters after it have no setters declared in
        /// this interface.
        /// </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        int GetState_ReliefConductorWidth();

        int GetState_ReliefEntries();

        int GetState_ReliefAirGap();

        int GetState_PasteMaskExpansion();

        int GetState_SolderMaskExpansion();

        int GetState_PowerPlaneClearance();

        int GetState_PowerPlaneReliefExpansion();

        /// <summary>
        /// Each owner getter returns an interface reference, or null when the native side returns a
        /// null pointer. The setters for the same five owners follow after
        /// GetState_ViewableObjectID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface) ]
        IPCB_Net GetState_Net();

        [return: MarshalAs(UnmanagedType.Interface) ]
        IPCB_Component GetState_Component();

        [return: MarshalAs(UnmanagedType.Interface) ]
        IPCB_Polygon GetState_Polygon();

        [return: MarshalAs(UnmanagedType.Interface) ]
        IPCB_Coordinate GetState_Coordinate();

        [return: MarshalAs(UnmanagedType.Interface) ]
        IPCB_Dimension GetState_Dimension();

        TViewableObjectID GetState_ViewableObjectID();

        void SetState_Net([MarshalAs(UnmanagedType.Interface) ] IPCB_Net argValue);

        void SetState_Component([MarshalAs(UnmanagedType.Interface) ] IPCB_Component argValue);

        void SetState_Polygon([MarshalAs(UnmanagedType.Interface) ] IPCB_Polygon argValue);

        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface) ] IPCB_Coordinate argValue);

        void SetState_Dimension([MarshalAs(UnmanagedType.Interface) ] IPCB_Dimension argValue);

        /// <summary>
        /// The IntPtr is returned unmarshaled, so the runtime neither wraps it nor manages its
        /// lifetime.
        /// </summary>
        IntPtr I_ObjectAddress();

        /// <summary>
        /// TCoordRect is returned by value as a struct, so its managed layout must match the native
        /// one field for field.
        /// </summary>
        TCoordRect BoundingRectangle();

        TCoordRect BoundingRectangleForSelection();

        TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1) ]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1) ]
        bool IsFreePrimitive();

        [return: MarshalAs(UnmanagedType.I1) ]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void RotateBy(double argngle);

        /// <summary>
        /// FlipXY and Mirror take the same two arguments in the same order: an int and a
        /// TMirrorOperation.
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// The StringBuilder is marshaled as a caller-owned UTF-16 buffer that the native side
        /// writes into. Its Capacity must already be large enough before the call, because only
        /// that much space is passed.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr) ] StringBuilder argParams);

        int RequiredParamterSpace();

        /// <summary>
        /// These accessors use Basic.TV7_Layer and are separate from the TV6_Layer GetState_Layer
        /// and SetState_Layer declared earlier.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// Replicate returns the copy typed as IPCB_Primitive. To reach the class-membership
        /// methods on the copy, cast it to this interface, which performs a QueryInterface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface) ]
        RT_PCB.IPCB_Primitive Replicate();

        /// <summary>
        /// The eight arguments are passed by value in this order. The bool is one byte, uint and
        /// int are 32-bit, and the float values are 4-byte singles; reordering them would scramble
        /// the native call.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1) ] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        /// <summary>
        /// From here on, the methods deal with the class itself: its member kind, name and
        /// super-class flag, followed by its membership.
        /// </summary>
        TClassMemberKind GetState_MemberKind();

        string GetState_Name();

        [return: MarshalAs(UnmanagedType.I1) ]
        bool GetState_SuperClass();

        /// <summary>
        /// argI picks a member name by position.
        /// </summary>
        string GetState_MemberName(int argI);

        void SetState_MemberKind(TClassMemberKind argValue);

        void SetState_Name(string argValue);

        void SetState_SuperClass([MarshalAs(UnmanagedType.I1) ] bool argValue);

        /// <summary>
        /// Members can be added by name, or by primitive reference with AddMember. The
        /// string-taking IsMember checks membership by name.
        /// </summary>
        void AddMemberByName(string argName);

        void AddMember([MarshalAs(UnmanagedType.Interface) ] RT_PCB.IPCB_Primitive argP);

        void RemoveMember([MarshalAs(UnmanagedType.Interface) ] RT_PCB.IPCB_Primitive argP);

        void RemoveAllMembers();

        /// <summary>
        /// This overload matches by name string; the primitive-based check is a separate method,
        /// IsMember_IPCB_ObjectClass2.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1) ]
        bool IsMember(string argS);

        /// <summary>
        /// Layer membership has its own query, add and remove methods, each taking a TV6_Layer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1) ]
        bool IsLayerMember(TV6_Layer argL);

        void AddLayerMember(TV6_Layer argL);

        void RemoveLayerMember(TV6_Layer argL);

        /// <summary>
        /// Takes a primitive reference and returns a one-byte bool, like the other primitive-taking
        /// checks in this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1) ]
        bool IsValidObjectKind([MarshalAs(UnmanagedType.Interface) ] RT_PCB.IPCB_Primitive argP);

        string GetState_DisplayName();

        int GetState_MembersCount();

        /// <summary>
        /// Its distinct name keeps it apart from the string-taking IsMember, and it occupies its
        /// own vtable slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1) ]
        bool IsMember_IPCB_ObjectClass2([MarshalAs(UnmanagedType.Interface) ] RT_PCB.IPCB_Primitive argP);

        /// <summary>
        /// Unlike GetState_MemberName, this lookup takes a TClassMemberKind as well as the position
        /// argI.
        /// </summary>
        string GetState_MemberName_IPCB_ObjectClass2(TClassMemberKind argKind, int argI);

        /// <summary>
        /// Takes a TClassMemberKind, as GetState_MemberName_IPCB_ObjectClass2 does;
        /// GetState_MembersCount takes no kind.
        /// </summary>
        int GetState_MembersCountByKind(TClassMemberKind argKind);
    } // interface IPCB_ObjectClass2
} // Namespace
