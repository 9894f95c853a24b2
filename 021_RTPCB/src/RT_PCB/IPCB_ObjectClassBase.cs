/*
 * Declares the managed COM view of a native object-class interface, so .NET code can call into the
 * native PCB object model through an IUnknown-based vtable. Each method takes one vtable slot in
 * declaration order, so this order must match the native layout exactly or calls land in the wrong
 * function. Boolean values are forced to one byte and object references travel as raw COM
 * interface pointers. The members mix generic primitive state (board, layer, many flags, strings,
 * bounding rectangles, transforms) with class-specific state: a member kind, a name, a display
 * name, a super-class flag, a member count and a member list edited through add, remove and
 * membership tests.
 */
namespace RT_PCB
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;
    
    
    /// <summary>
    /// This Interface represents the CAPI IPCB_ObjectClassBase Interface
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("5CA213A2-AF3F-4ACD-9A5B-7E976B7122B8")]
    public interface IPCB_ObjectClassBase : IPCB_Primitive
    {
        
        /// <summary>
        /// Without PreserveSig the runtime treats each native method as returning an HRESULT and
        /// receives this interface through a hidden out parameter; a failing HRESULT is thrown as
        /// an exception, and a null native pointer comes back as null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        
        /// <summary>
        /// TObjectId and the other T-prefixed value types are passed by value, so their size and
        /// field order must match the native definitions for the call to read the right bytes.
        /// </summary>
        TObjectId GetState_ObjectID();
        
        TV6_Layer GetState_Layer();
        
        /// <summary>
        /// I1 makes the runtime read a single byte, zero as false and any nonzero value as true;
        /// the default four-byte Win32 BOOL marshalling would read three extra bytes the native
        /// side never wrote.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();
        
        /// <summary>
        /// The setter uses the same one-byte form as the getter, so a true written here is read
        /// back as true by GetState_Selected.
        /// </summary>
        void SetState_Selected([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        
        void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        
        /// <summary>
        /// Takes the same index as GetState_InSelectionMemory followed by the one-byte value to
        /// store at that index.
        /// </summary>
        void SetState_InSelectionMemory(int argIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        
        void SetState_PadCacheRobotFlag([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// From here on, most flags come as a one-byte getter followed by its matching setter, and
        /// each of these pairs has to stay adjacent and in order because every method occupies its
        /// own vtable slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();
        
        void SetState_Enabled([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The _Direct and _v-suffixed variants below are separate slots with their own getter and
        /// setter, not overloads of GetState_Enabled, so calling one never reaches another's native
        /// entry point.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        
        void SetState_Enabled_Direct([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        
        void SetState_Enabled_vNet([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        
        void SetState_Enabled_vPolygon([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        
        void SetState_Enabled_vComponent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        
        void SetState_Enabled_vCoordinate([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        
        void SetState_Enabled_vDimension([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Used();
        
        void SetState_Used([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCError();
        
        void SetState_DRCError([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        
        void SetState_MiscFlag1([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        
        void SetState_MiscFlag2([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        
        void SetState_MiscFlag3([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        
        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Moveable();
        
        void SetState_Moveable([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UserRouted();
        
        void SetState_UserRouted([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_TearDrop();
        
        void SetState_TearDrop([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The three tenting flags and the test-point flags that follow are independent slots;
        /// setting IsTenting here does not call the _Top or _Bottom setters on the managed side.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting();
        
        void SetState_IsTenting([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        
        void SetState_IsTenting_Top([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        
        void SetState_IsTenting_Bottom([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        
        void SetState_IsTestPoint_Top([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        
        void SetState_IsTestPoint_Bottom([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        
        void SetState_IsAssyTestPoint_Top([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        
        void SetState_IsAssyTestPoint_Bottom([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsKeepout();
        
        void SetState_IsKeepout([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        
        void SetState_AllowGlobalEdit([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        
        void SetState_PolygonOutline([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InBoard();
        
        void SetState_InBoard([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InPolygon();
        
        void SetState_InPolygon([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InComponent();
        
        void SetState_InComponent([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InNet();
        
        void SetState_InNet([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InCoordinate();
        
        void SetState_InCoordinate([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InDimension();
        
        void SetState_InDimension([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        
        void SetState_DrawAsPreview([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// This flag has a getter only; no setter slot follows it in this interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        
        /// <summary>
        /// Passing null marshals as a null interface pointer; a managed object is handed over
        /// through the runtime's COM wrapper for it.
        /// </summary>
        void SetState_Board([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);
        
        /// <summary>
        /// TV6_Layer travels by value; SetState_V7Layer further down is a separate slot taking a
        /// different layer type.
        /// </summary>
        void SetState_Layer(TV6_Layer argLayer);
        
        /// <summary>
        /// String returns without MarshalAs use the default COM form, a BSTR, which the runtime
        /// copies into a managed string and then frees.
        /// </summary>
        string GetState_ObjectIDString();
        
        string GetState_Identifier();
        
        string GetState_DescriptorString();
        
        string GetState_DetailString();
        
        string GetState_UniqueId();
        
        string GetState_Handle();
        
        /// <summary>
        /// In-only marshalling sends the string to native code without copying anything back.
        /// </summary>
        void SetState_UniqueID([System.Runtime.InteropServices.InAttribute()] string argValue);
        
        /// <summary>
        /// An unsigned 16-bit index, so only 0 through 65535 can be expressed; SetState_Index takes
        /// the same type.
        /// </summary>
        ushort GetState_Index();
        
        void SetState_Index(ushort argIndex);
        
        /// <summary>
        /// UnionIndex is a signed 32-bit value, unlike the unsigned 16-bit Index above.
        /// </summary>
        int GetState_UnionIndex();
        
        void SetState_UnionIndex(int argValue);
        
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        
        /// <summary>
        /// These plane and mask values are plain 32-bit ints with getters only in this interface.
        /// </summary>
        int GetState_ReliefConductorWidth();
        
        int GetState_ReliefEntries();
        
        int GetState_ReliefAirGap();
        
        int GetState_PasteMaskExpansion();
        
        int GetState_SolderMaskExpansion();
        
        int GetState_PowerPlaneClearance();
        
        int GetState_PowerPlaneReliefExpansion();
        
        /// <summary>
        /// Net, component, polygon, coordinate and dimension getters each return a COM interface
        /// pointer; their setters come later, after GetState_ViewableObjectID, and that order is
        /// part of the vtable layout.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Net GetState_Net();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Component GetState_Component();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();
        
        TViewableObjectID GetState_ViewableObjectID();
        
        /// <summary>
        /// A null argument marshals as a null interface pointer.
        /// </summary>
        void SetState_Net([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);
        
        void SetState_Component([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Component argValue);
        
        void SetState_Polygon([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Polygon argValue);
        
        void SetState_Coordinate([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Coordinate argValue);
        
        void SetState_Dimension([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Dimension argValue);
        
        /// <summary>
        /// The raw address is a plain number, not a reference-counted pointer, so it stays
        /// meaningful only while the native object itself lives.
        /// </summary>
        System.IntPtr I_ObjectAddress();
        
        /// <summary>
        /// TCoordRect is returned by value, so its managed layout must match the native rectangle
        /// field for field.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        
        Basic.TCoordRect BoundingRectangleForSelection();
        
        Basic.TCoordRect BoundingRectangleForPainting();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHidden();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsFreePrimitive();
        
        /// <summary>
        /// The file-format version is passed as an enum value, so its underlying size must match
        /// the native parameter.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        
        void MoveByXY(int argX, int argY);
        
        void MoveToXY(int argX, int argY);
        
        /// <summary>
        /// The angle travels as an 8-byte double.
        /// </summary>
        void RotateBy(double argngle);
        
        /// <summary>
        /// FlipXY and Mirror share the same signature but are distinct slots, so swapping their
        /// declarations would silently swap their behaviour.
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        
        void SwapLayerPairs();
        
        void GraphicallyInvalidate();
        
        /// <summary>
        /// BeginModify, EndModify and CancelModify are three consecutive slots with no arguments;
        /// only their declaration order ties them to the native functions.
        /// </summary>
        void BeginModify();
        
        void EndModify();
        
        void CancelModify();
        
        /// <summary>
        /// The StringBuilder is marshalled as a UTF-16 buffer: the caller sets its Capacity before
        /// the call, the native side writes a null-terminated string into it, and the runtime
        /// copies the text back up to the terminator.
        /// </summary>
        void Export_ToParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPWStr)] StringBuilder argParams);
        
        /// <summary>
        /// The name stands as spelled; renaming it would not move its vtable slot but would break
        /// managed callers.
        /// </summary>
        int RequiredParamterSpace();
        
        /// <summary>
        /// The V7 layer setter and getter use Basic.TV7_Layer, a different type from the TV6_Layer
        /// used by GetState_Layer and SetState_Layer.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);
        
        Basic.TV7_Layer GetState_V7Layer();
        
        Basic.TCoordRect BoundingRectangleChildren();
        
        /// <summary>
        /// The copy comes back as an IPCB_Primitive interface pointer and must be cast to reach
        /// IPCB_ObjectClassBase members.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        
        /// <summary>
        /// Eight arguments in fixed native order: a one-byte enable flag, a 32-bit unsigned colour,
        /// a 4-byte float opacity, two ints, then three 4-byte floats.
        /// </summary>
        void SetState_Preview([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        
        /// <summary>
        /// The members from here on carry the class-specific state: a member kind, naming, a
        /// super-class flag and the member list.
        /// </summary>
        TClassMemberKind GetState_MemberKind();
        
        string GetState_Name();
        
        string GetState_DisplayName();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_SuperClass();
        
        /// <summary>
        /// A signed 32-bit count with no setter; the count can only be read here, while membership
        /// itself is changed through AddMember, RemoveMember and RemoveAllMembers.
        /// </summary>
        int GetState_MembersCount();
        
        void SetState_MemberKind(TClassMemberKind argValue);
        
        /// <summary>
        /// Without InAttribute or MarshalAs the string still goes in by the default COM form, a
        /// BSTR.
        /// </summary>
        void SetState_Name(string argValue);
        
        void SetState_DisplayName(string argValue);
        
        void SetState_SuperClass([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// The primitive is passed as an interface pointer; nothing in this signature rejects a
        /// primitive whose kind IsValidObjectKind would refuse.
        /// </summary>
        void AddMember([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        
        void RemoveMember([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        
        /// <summary>
        /// Takes no argument and empties the member list in one native call instead of one
        /// RemoveMember per primitive.
        /// </summary>
        void RemoveAllMembers();
        
        /// <summary>
        /// Membership is tested through the interface pointer that the runtime passes for the given
        /// managed object.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsMember([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
        
        /// <summary>
        /// Returns its answer as a one-byte boolean like the other tests, and has no side effect
        /// shown in this interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsValidObjectKind([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argP);
    }
}
