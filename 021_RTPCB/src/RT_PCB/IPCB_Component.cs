/*
 * Declares the COM interface through which managed code drives a native PCB component object; it
 * holds no code of its own, and every call is dispatched through the native object's vtable.
 * Because the interface is IUnknown-based, each method's slot is fixed by its position in this
 * declaration. The list first redeclares members also reachable through IPCB_Group (the new on
 * GetState_Board shows one), then adds the component members: text, source and library data,
 * autopositioning, axes, configurable footprints and model export. Bools cross as single bytes,
 * unadorned strings as the COM default, and interface-typed values as COM interface pointers.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using RT_Workspace;
using Basic;
using RT_OccWrapper;

namespace RT_PCB
{
  /// <summary>
  /// ComVisible exposes the interface to COM, and the Guid is the identifier COM uses when the
  /// native object is queried for it. InterfaceIsIUnknown makes it a plain vtable interface with no
  /// IDispatch, so calls bind by slot order, not by name or dispatch id. Reordering, inserting or
  /// removing a member shifts every later slot and sends calls to the wrong native method.
  /// </summary>
  [ComVisible(true)]
  [Guid("1974B49C-ED73-484A-B498-EC9A94833087")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IPCB_Component : IPCB_Group
  {
    /// <summary>
    /// COM interop does not place a base interface's members in a derived interface's vtable, so
    /// members of IPCB_Group are declared again here in slot order; new hides the inherited
    /// GetState_Board with the same signature, and the returned pointer is wrapped as an
    /// IPCB_Board.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IPCB_Board GetState_Board();
    /// <summary>
    /// No method carries PreserveSig, so each maps to a native call that returns an HRESULT with
    /// the declared return value as a trailing out parameter. A failing HRESULT is raised as a
    /// COMException, and void methods fail the same way.
    /// </summary>
    TObjectId GetState_ObjectID();
    TV6_Layer GetState_Layer();
    /// <summary>
    /// UnmanagedType.I1 sends the bool as one byte; without it COM interop would use a two-byte
    /// VARIANT_BOOL and the native side would read or write the wrong width. The same attribute is
    /// repeated on every bool return and parameter below.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();
    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();
    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
    /// <summary>
    /// argIndex passes through unchanged as a 32-bit int; nothing on the managed side checks its
    /// range, so any bound is enforced only by the native object.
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
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsElectricalPrim();
    /// <summary>
    /// Interface-typed arguments are passed as COM interface pointers, the counterpart of the
    /// getters above that return wrapped interfaces with the same attribute.
    /// </summary>
    void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
    void SetState_Layer(TV6_Layer argLayer);
    /// <summary>
    /// Strings without MarshalAs use the COM interop default, BSTR, for both returns and
    /// parameters; a returned BSTR is copied into a managed string and freed by the marshaler.
    /// </summary>
    string GetState_ObjectIDString();
    string GetState_Identifier();
    string GetState_DescriptorString();
    string GetState_DetailString();
    string GetState_UniqueId();
    string GetState_Handle();
    /// <summary>
    /// [In] is already the default direction for a by-value string, so this parameter marshals the
    /// same way as the unadorned string setters further down.
    /// </summary>
    void SetState_UniqueID([In] string argValue);
    /// <summary>
    /// ushort and uint map to unsigned 16- and 32-bit native values, so a wider int has to be cast
    /// first; for example 70000 cast unchecked to ushort becomes 4464, since 70000 minus 65536 is
    /// 4464.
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
    /// The address comes back as a bare IntPtr with no marshaling or lifetime tracking; holding it
    /// does not keep the native object alive.
    /// </summary>
    System.IntPtr I_ObjectAddress();
    TCoordRect BoundingRectangle();
    TCoordRect BoundingRectangleForSelection();
    TCoordRect BoundingRectangleForPainting();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsHidden();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsFreePrimitive();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSaveable(TAdvPCBFileFormatVersion argVer);
    void MoveByXY(int argX, int argY);
    void MoveToXY(int argX, int argY);
    void RotateBy(double argngle);
    void FlipXY(int argxis, TMirrorOperation argMirrOp);
    void Mirror(int argxis, TMirrorOperation argMirrOp);
    void SwapLayerPairs();
    void GraphicallyInvalidate();
    void BeginModify();
    void EndModify();
    void CancelModify();
    /// <summary>
    /// A StringBuilder marshaled as LPWStr passes a writable UTF-16 buffer sized by its Capacity.
    /// The callee writes into it and the marshaler copies the text back, so the caller must give it
    /// enough capacity before the call.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    int RequiredParamterSpace();
    void SetState_V7Layer(TV7_Layer argL);
    TV7_Layer GetState_V7Layer();
    TCoordRect BoundingRectangleChildren();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();
    /// <summary>
    /// All eight arguments go by value in declaration order: the bool as one byte, argColor as an
    /// unsigned 32-bit value, the floats as 32-bit singles and the ints as 32-bit integers.
    /// Swapping two arguments of the same type still compiles but changes their meaning.
    /// </summary>
    void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
    int GetState_XLocation();
    int GetState_YLocation();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_PrimitiveLock();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_LayerUsed(TV6_Layer argL);
    void SetState_XLocation(int argX);
    void SetState_YLocation(int argY);
    void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_LayerUsed(TV6_Layer argL, [MarshalAs(UnmanagedType.I1)] bool argValue);
    void FreePrimitives();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);
    int GetPrimitiveCount(TObjectSet argObjectSet);
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize();
    [return: MarshalAs(UnmanagedType.I1)]
    bool FastSetState_XSizeYSize();
    void SetState_LayersUsedArray();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_GroupIterator GroupIterator_Create();
    /// <summary>
    /// The iterator is passed by ref so the callee can overwrite the caller's variable. After the
    /// call, the caller's reference holds whatever the native side wrote back, which need not be
    /// the one passed in.
    /// </summary>
    void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);
    void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
    void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive ReplicateWithChildren();
    uint GetState_ChannelOffset();
    RT_Workspace.TComponentKind GetState_ComponentKind();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Text GetState_Name();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Text GetState_Comment();
    string GetState_Pattern();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_NameOn();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_CommentOn();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_LockStrings();
    int GetState_GroupNum();
    double GetState_Rotation();
    int GetState_Height();
    TTextAutoposition GetState_NameAutoPos();
    TTextAutoposition GetState_CommentAutoPos();
    string GetState_SourceDesignator();
    string GetState_SourceUniqueId();
    string GetState_SourceHierarchicalPath();
    string GetState_SourceFootprintLibrary();
    string GetState_SourceComponentLibrary();
    string GetState_SourceLibReference();
    string GetState_SourceDescription();
    string GetState_FootprintDescription();
    string GetState_DefaultPCB3DModel();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsBGA();
    TCoordRect BoundingRectangleNoNameComment();
    TCoordRect BoundingRectangleNoNameCommentForSignals();
    void SetState_ChannelOffset(uint argValue);
    void SetState_ComponentKind(RT_Workspace.TComponentKind argValue);
    void SetState_Pattern(string argValue);
    void SetState_NameOn([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_CommentOn([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_LockStrings([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_GroupNum(int argValue);
    void SetState_Rotation(double argValue);
    void SetState_Height(int argValue);
    void SetState_NameAutoPos(TTextAutoposition argValue);
    void SetState_CommentAutoPos(TTextAutoposition argValue);
    void SetState_SourceDesignator(string argValue);
    void SetState_SourceUniqueId(string argValue);
    void SetState_SourceHierarchicalPath(string argValue);
    void SetState_SourceFootprintLibrary(string argValue);
    void SetState_SourceComponentLibrary(string argValue);
    void SetState_SourceLibReference(string argValue);
    void SetState_SourceDescription(string argValue);
    void SetState_FootprintDescription(string argValue);
    void SetState_DefaultPCB3DModel(string argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool ChangeNameAutoposition(TTextAutoposition argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool ChangeCommentAutoposition(TTextAutoposition argValue);
    /// <summary>
    /// A separate name from SetState_XSizeYSize is required because C# cannot declare two methods
    /// with the same empty signature; each still occupies its own vtable slot.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize_IPCB_Component();
    void RotateAroundXY(int argX, int argY, double argngle);
    void FlipComponent();
    void Rebuild();
    /// <summary>
    /// Binding is by slot, so the lowercase s in this name has no effect on the native call;
    /// renaming it would only break managed callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Getstate_PadByName(string argS);
    [return: MarshalAs(UnmanagedType.I1)]
    bool LoadCompFromLibrary();
    /// <summary>
    /// This follows the same buffer rule as Export_ToParameters: the StringBuilder goes out as a
    /// writable UTF-16 buffer, and its contents are copied back after the call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool LoadFromLibrary([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
    void AutoPosition_NameComment();
    void SetState_EnablePinSwapping([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_EnablePartSwapping([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnablePinSwapping();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnablePartSwapping();
    string GetState_SourceCompDesignItemID();
    void SetState_SourceCompDesignItemID(string argValue);
    void SetState_FPGADisplayMode(TFPGADisplayMode argValue);
    TFPGADisplayMode GetState_FPGADisplayMode();
    void AutoPosition_NameComment_APILike();
    void ChangeAutopositionNameComment();
    /// <summary>
    /// argI goes through as a plain int; GetState_AxisCount reports the count, but no bound is
    /// enforced on the managed side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Axis GetState_Axis(int argI);
    int GetState_AxisCount();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Axis AddAxis();
    void ClearAxes();
    /// <summary>
    /// argDisplacement is a raw pointer passed unchanged, and [In] adds nothing for an IntPtr. The
    /// marshaler neither copies nor frees what it points to, so the caller must keep that memory
    /// valid for the duration of the call.
    /// </summary>
    void Displace([In]IntPtr argDisplacement);
    void ResetDisplacement();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsConfigurableFootprint();
    string GetState_FootprintConfiguratorName();
    void SetState_FootprintConfiguratorName(string argValue);
    string GetState_FootprintConfigurableParameters_Encoded();
    void SetState_FootprintConfigurableParameters_Encoded(string argValue);
    void SetState_VaultGUID(string argValue);
    void SetState_ItemGUID(string argValue);
    void SetState_ItemRevisionGUID(string argValue);
    string GetState_VaultGUID();
    string GetState_ItemGUID();
    string GetState_ItemRevisionGUID();
    void SetState_FlippedOnLayer([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_FlippedOnLayer();
    void SetState_JumpersVisible([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_JumpersVisible();
    [return: MarshalAs(UnmanagedType.I1)]
    bool SaveModelToFile(string argFullPath);
    [return: MarshalAs(UnmanagedType.I1)]
    bool SaveModelToFileAsPart(string argFullPath);
    void SetComponentPositionFrom([MarshalAs(UnmanagedType.Interface)] IPCB_Component argSource);
    void ShowLibraryInExplorer();
    /// <summary>
    /// IOCCDocument comes from RT_OccWrapper and crosses as a COM interface pointer, the same way
    /// as the board and net arguments above.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool SaveModelToOccDoc([MarshalAs(UnmanagedType.Interface)] IOCCDocument argOccDoc);
    /// <summary>
    /// This is the last slot of the interface; a member added after it would take the next vtable
    /// slot, which has to line up with the native object's layout.
    /// </summary>
    string GetState_ModelHash();
  };
}
