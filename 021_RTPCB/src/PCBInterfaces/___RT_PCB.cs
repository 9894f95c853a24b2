/*
 * Declares COM interfaces that let managed code call native PCB objects: a group that also acts as
 * a primitive, a layer pair list, a per-layer callback, a forbidden-layer holder and a layer
 * stack. Each interface is IUnknown-based, so the runtime calls its methods by vtable slot in
 * declaration order, not by name or dispatch ID. Inserting, removing or reordering a member shifts
 * every later slot, and calls then land on the wrong native function. The MarshalAs attributes fix
 * the native width of each bool, enum, string and interface pointer, so they must match the native
 * signatures exactly.
 */
namespace PCBInterfaces
{
  using global::System.Runtime.InteropServices;



  using System;

  /// <summary>
  /// .NET does not place inherited members into a COM interface's own vtable. For that reason the
  /// group and primitive members are declared again here in slot order, and the first member below
  /// fills the first slot after the three IUnknown methods. The Guid is the interface ID the
  /// runtime passes to QueryInterface when code casts a native object to this type, so the cast
  /// fails if the ID does not match.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("BD242766-67BE-47C6-B8C5-6F2C7099E78B")]
  public interface IPCB_Group2 : global::RT_PCB.IPCB_Group, global::RT_PCB.IPCB_Primitive
  {

    /// <summary>
    /// An interface-typed result comes back as a runtime-callable wrapper around the native
    /// pointer, and a null native pointer arrives as null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Board GetState_Board();

    /// <summary>
    /// Enum results are marshaled as 4-byte integers, so the managed enum values must equal the
    /// native ordinals. An unknown native value still converts, but to an undefined enum member.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I4)]
    global::RT_PCB.TObjectId GetState_ObjectID();

    [return: MarshalAs(UnmanagedType.I4)]
    global::RT_PCB.TV6_Layer GetState_Layer();

    /// <summary>
    /// I1 marshals the bool as one byte instead of the default four-byte Win32 BOOL. On return any
    /// nonzero byte reads as true, and the setters send 1 for true and 0 for false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();

    void SetState_Selected([MarshalAs(UnmanagedType.I1)]bool argb);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();

    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)]bool argb);

    /// <summary>
    /// argIndex passes straight through as a 32-bit int, and its range is not checked on the
    /// managed side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory(int argIndex);


    void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PadCacheRobotFlag();

    void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled();


    void SetState_Enabled([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_Direct();

    void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vNet();

    void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vPolygon();

    void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vComponent();

    void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vCoordinate();

    void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Enabled_vDimension();

    void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Used();

    void SetState_Used([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DRCError();

    void SetState_DRCError([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag1();

    void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag2();

    void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_MiscFlag3();

    void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnableDraw();

    void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Moveable();

    void SetState_Moveable([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_UserRouted();

    void SetState_UserRouted([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_TearDrop();

    void SetState_TearDrop([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting();

    void SetState_IsTenting([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Top();

    void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTenting_Bottom();

    void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Top();

    void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsTestPoint_Bottom();

    void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Top();

    void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Bottom();

    void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsKeepout();

    void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AllowGlobalEdit();

    void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PolygonOutline();

    void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InBoard();

    void SetState_InBoard([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InPolygon();

    void SetState_InPolygon([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InComponent();

    void SetState_InComponent([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InNet();

    void SetState_InNet([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InCoordinate();

    void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InDimension();

    void SetState_InDimension([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DrawAsPreview();

    void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)]bool argValue);

    /// <summary>
    /// This getter has no matching setter, so the next slot is SetState_Board, not a flag setter.
    /// Keep this irregular order when editing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsElectricalPrim();

    /// <summary>
    /// The board and layer setters sit here, away from their getters at the top, because each
    /// position fixes a vtable slot. Moving them next to the getters would break every later call.
    /// </summary>
    void SetState_Board([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Board argBoard);

    void SetState_Layer([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TV6_Layer argLayer);

    /// <summary>
    /// The marshaler copies each returned BSTR into a managed string and frees the native BSTR, so
    /// callers receive an ordinary string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ObjectIDString();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Identifier();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_DescriptorString();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_DetailString();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_UniqueId();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Handle();

    /// <summary>
    /// [In] copies the string to the native side only, so the caller never sees changes the callee
    /// makes to it.
    /// </summary>
    void SetState_UniqueID([In, MarshalAs(UnmanagedType.BStr)] string argValue);

    /// <summary>
    /// ushort and int are blittable, so they pass without MarshalAs at their natural widths of 2
    /// and 4 bytes.
    /// </summary>
    ushort GetState_Index();

    void SetState_Index(ushort argIndex);

    int GetState_UnionIndex();

    void SetState_UnionIndex(int argValue);

    /// <summary>
    /// The explicit I4 here and on the int results below matches the default for these types. The
    /// values arrive as raw native numbers, and no unit conversion happens on the managed side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I4)]
    global::RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_ReliefConductorWidth();

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_ReliefEntries();

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_ReliefAirGap();

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_PasteMaskExpansion();

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_SolderMaskExpansion();

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_PowerPlaneClearance();

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_PowerPlaneReliefExpansion();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Net GetState_Net();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Component GetState_Component();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Polygon GetState_Polygon();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Coordinate GetState_Coordinate();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Dimension GetState_Dimension();

    [return: MarshalAs(UnmanagedType.I4)]
    global::RT_PCB.TViewableObjectID GetState_ViewableObjectID();

    void SetState_Net([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Net argValue);

    void SetState_Component([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Component argValue);

    void SetState_Polygon([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Polygon argValue);

    void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Coordinate argValue);

    void SetState_Dimension([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Dimension argValue);
    /// <summary>
    /// The result is a pointer-sized value whose width follows the process bitness. The runtime
    /// tracks neither its target nor its lifetime.
    /// </summary>
    System.IntPtr I_ObjectAddress();

    /// <summary>
    /// TCoordRect is returned by value without MarshalAs, so its managed field layout must match
    /// the native record byte for byte.
    /// </summary>
    global::Basic.TCoordRect BoundingRectangle();

    global::Basic.TCoordRect BoundingRectangleForSelection();

    global::Basic.TCoordRect BoundingRectangleForPainting();

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsHidden();

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsFreePrimitive();

    /// <summary>
    /// argVer goes to the native side as a 4-byte enum value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSaveable([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TAdvPCBFileFormatVersion argVer);

    /// <summary>
    /// The coordinates are 32-bit ints passed unchanged, with no scaling in this layer.
    /// </summary>
    void MoveByXY(int argX,int argY);

    void MoveToXY(int argX,int argY);

    void RotateBy(double argngle);

    /// <summary>
    /// FlipXY and Mirror have identical signatures. Swapping their declarations would still
    /// compile, but each call would then run the other native operation.
    /// </summary>
    void FlipXY(int argxis,[MarshalAs(UnmanagedType.I4)]global::RT_PCB.TMirrorOperation argMirrOp);

    void Mirror(int argxis,[MarshalAs(UnmanagedType.I4)]global::RT_PCB.TMirrorOperation argMirrOp);

    void SwapLayerPairs();

    void GraphicallyInvalidate();

    void BeginModify();

    void EndModify();

    void CancelModify();

    /// <summary>
    /// The StringBuilder is marshaled as a writable wide-character buffer sized by its capacity,
    /// and the native text is copied back into it after the call. Reserve enough capacity before
    /// calling.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]global::System.Text.StringBuilder argParams);

    int RequiredParamterSpace();

    /// <summary>
    /// [In] sends the struct to the native side by value, so TV7_Layer must keep the native field
    /// layout.
    /// </summary>
    void SetState_V7Layer([In] global::Basic.TV7_Layer argL);

    global::Basic.TV7_Layer GetState_V7Layer();

    global::Basic.TCoordRect BoundingRectangleChildren();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Primitive Replicate();

    /// <summary>
    /// The eight arguments pass in this order: one-byte bool, 32-bit unsigned color, a float, two
    /// 4-byte ints and three floats. Swapping two arguments of the same type still compiles but
    /// changes their meaning on the native side.
    /// </summary>
    void SetState_Preview([MarshalAs(UnmanagedType.I1)]bool argEnable,uint argColor,float argOpacity,int argz,int argHeight,float argsx,float argsy,float argSZ);

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_XLocation();

    [return: MarshalAs(UnmanagedType.I4)]
    int GetState_YLocation();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PrimitiveLock();

    /// <summary>
    /// The layer argument crosses as a 4-byte enum, the same way as in SetState_LayerUsed below.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_LayerUsed([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TV6_Layer argL);

    void SetState_XLocation(int argX);

    void SetState_YLocation(int argY);

    void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)]bool argValue);

    void SetState_LayerUsed([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TV6_Layer argL,[MarshalAs(UnmanagedType.I1)]bool argValue);

    void FreePrimitives();

    /// <summary>
    /// GetPrimitiveAt takes an int index and a 4-byte object ID enum. A null native result arrives
    /// as null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Primitive GetPrimitiveAt(int argI,[MarshalAs(UnmanagedType.I4)]global::RT_PCB.TObjectId argObjectId);

    /// <summary>
    /// TObjectSet crosses the boundary as a single 32-bit value.
    /// </summary>
    int GetPrimitiveCount([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TObjectSet argObjectSet);

    /// <summary>
    /// Both size methods take no arguments and report a one-byte bool result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize();

    [return: MarshalAs(UnmanagedType.I1)]
    bool FastSetState_XSizeYSize();

    void SetState_LayersUsedArray();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_GroupIterator GroupIterator_Create();

    /// <summary>
    /// The iterator is passed by ref, so the native side can overwrite the caller's variable. After
    /// the call, the variable holds whatever reference the native code wrote back.
    /// </summary>
    void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)]ref global::RT_PCB.IPCB_GroupIterator argIterator);

    /// <summary>
    /// The primitive is passed as an interface pointer. A managed object passed here must itself be
    /// a COM object or be exposed through a COM-callable wrapper.
    /// </summary>
    void AddPCBObject([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Primitive argPCBObject);

    void RemovePCBObject([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Primitive argPCBObject);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Primitive ReplicateWithChildren();

    void RegisterWithGroupWarehouse([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_Primitive argP);

    /// <summary>
    /// Container_Count and At use plain 32-bit ints for the count and the index.
    /// </summary>
    int Container_Count();

    void CancelAllPrimitiveRegistrations();

    void CancelAllPrimitivePrimaryWarehouseRegistrations();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Primitive At(int argIndex);
  }

  /// <summary>
  /// Inherited list members are not part of this interface's vtable, so the seventeen DoNotUse
  /// members exist to fill those slots. Together they put Sort in the eighteenth slot after
  /// IUnknown, and removing any of them moves Sort onto a different native function.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("45607BFA-E756-4579-96E9-6A030E4DC003")]
  public interface IPCB_LayerPairList : global::rt_basic.IInterfaceList
  {

    void DoNotUse_Get_0();

    void DoNotUse_GetCapacity_1();

    void DoNotUse_GetCount_2();

    void DoNotUse_Put_3();

    void DoNotUse_SetCapacity_4();

    void DoNotUse_SetCount_5();

    void DoNotUse_Clear_6();

    void DoNotUse_Delete_7();

    void DoNotUse_Exchange_8();

    void DoNotUse_First_9();

    void DoNotUse_IndexOf_10();

    void DoNotUse_Add_11();

    void DoNotUse_Insert_12();

    void DoNotUse_Last_13();

    void DoNotUse_Remove_14();

    void DoNotUse_Lock_15();

    void DoNotUse_Unlock_16();

    /// <summary>
    /// The comparer is passed as an interface pointer. A managed implementation reaches the native
    /// side through a COM-callable wrapper.
    /// </summary>
    void Sort([MarshalAs(UnmanagedType.Interface)]global::PCBInterfaces.IInterfaceComparer argCompare);
  }

  /// <summary>
  /// This is a one-method interface that a managed class can implement and hand to native code as a
  /// COM-callable wrapper. Each ProcessLayer call receives a single layer object.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("93C84D58-E14C-4DEA-B736-5253407B5F00")]
  public interface IPCB_LayerProcessInterface
  {

    void ProcessLayer([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argLayerObject);
  }

  /// <summary>
  /// A get/set pair for a layer set, both marshaled as interface pointers.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("5EBDC1B8-03AF-4B06-A65B-423B738B2E97")]
  public interface IPCB_LayerRestriction
  {

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerSet GetState_ForbiddenLayers();

    void SetState_ForbiddenLayers([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerSet argLayerSet);
  }

  /// <summary>
  /// COM has no overloading, so each C# overload below (Count, Iterator, LayerNumberInStack,
  /// LayerObject) is bound to its own vtable slot in the order written. Keep overloads in place
  /// when editing, just as with the other members.
  /// </summary>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("2EDFE822-A5CF-42F0-971B-5C09481F6F93")]
  public interface IPCB_LayerStack2 : global::RT_PCB.IPCB_LayerStack, global::RT_PCB.IPCB_LayerStackBase
  {
    System.IntPtr I_ObjectAddress();

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Name();

    void SetState_Name([MarshalAs(UnmanagedType.BStr)]string argName);

    void SetState_IsFlex([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsFlex();

    [return: MarshalAs(UnmanagedType.BStr)]
    string Id();

    [return: MarshalAs(UnmanagedType.I4)]
    int StateID();

    /// <summary>
    /// The three Count overloads fill three consecutive slots. The second takes a layer class ID,
    /// and the third also takes start and stop layer objects.
    /// </summary>
    int Count();

    int Count([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerClassID argT);

    int Count([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerClassID argT,[MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argStart,[MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argStop);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObjectIterator Iterator();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObjectIterator Iterator([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerClassID argT);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObjectIterator Iterator([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerClassID argT,[MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argStart,[MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argStop);

    /// <summary>
    /// First, Last, Next and Previous each take a 4-byte class ID. Next and Previous also take a
    /// reference layer object, and each returns a layer object interface that arrives as null if
    /// the native pointer is null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObject First([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerClassID argT);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObject Last([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerClassID argT);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObject Next([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerClassID argT,[MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argRefLayer);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObject Previous([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerClassID argT,[MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argRefLayer);

    /// <summary>
    /// The Z values come back as raw 32-bit ints with no unit conversion.
    /// </summary>
    int Get_ZTop([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argLayer);

    int Get_ZBottom([MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argLayer);

    /// <summary>
    /// One overload takes the TV7_Layer struct by value, the other a layer object interface. They
    /// occupy separate slots.
    /// </summary>
    int LayerNumberInStack([In]global::Basic.TV7_Layer argLayer);

    int LayerNumberInStack([In][MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_LayerObject argLayerObject);

    [return: MarshalAs(UnmanagedType.BStr)]
    string GetDisplayName([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerNameDisplayMode argDisplayMode);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ShowTopDielectric();

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ShowBotDielectric();

    void SetState_ShowTopDielectric([MarshalAs(UnmanagedType.I1)]bool argValue);

    void SetState_ShowBotDielectric([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_Board Board();

    /// <summary>
    /// The first LayerObject overload sends a V6 layer as a 4-byte enum, and the second sends a V7
    /// layer struct by value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObject LayerObject([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TV6_Layer argLayer);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_LayerObject LayerObject(global::Basic.TV7_Layer argLayer);

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_SolderMaskLayer DielectricTop();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_SolderMaskLayer DielectricBottom();

    [return: MarshalAs(UnmanagedType.I4)]
    global::RT_PCB.TLayerStackType GetState_LayerStackType();

    void SetState_LayerStackType([MarshalAs(UnmanagedType.I4)]global::RT_PCB.TLayerStackType argValue);

    void SetState_IsService([MarshalAs(UnmanagedType.I1)]bool argValue);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsService();

    /// <summary>
    /// The color passes as a 32-bit unsigned value, and its channel order is not interpreted here.
    /// </summary>
    void SetState_Color(uint argColor);

    uint GetState_Color();

    int LayerCount();

    /// <summary>
    /// The layer is taken and returned as a TV7_Layer struct by value.
    /// </summary>
    global::Basic.TV7_Layer NextLayer_EditorOrder(global::Basic.TV7_Layer argLayer);

    /// <summary>
    /// Both methods return electrical layer interfaces. GetState_NextLayerObject takes an [In]
    /// reference layer that is only sent to the native side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_ElectricalLayer GetState_FirstLayerObject();

    [return: MarshalAs(UnmanagedType.Interface)]
    global::RT_PCB.IPCB_ElectricalLayer GetState_NextLayerObject([In][MarshalAs(UnmanagedType.Interface)]global::RT_PCB.IPCB_ElectricalLayer argReferenceLayer);
  }
}
