/*
 * Declares the COM contract through which managed code reads and changes a multiline text
 * primitive that lives in native PCB code. It covers board and layer membership, a long run of
 * boolean flags, identity strings, plane and mask values, and links to net, component, polygon,
 * coordinate and dimension objects. It also covers location, size and rotation, move, rotate, flip
 * and mirror calls, and modify calls. No managed state is held: every member forwards through the
 * interface pointer, so the declaration order here is the binary layout the native side expects.
 */
using System.Runtime.InteropServices;
using System.Text;
using Basic;

namespace RT_PCB;

/// <summary>
/// The Guid is the interface identifier used when the runtime queries the native object.
/// InterfaceIsIUnknown means the vtable begins right after the three IUnknown methods, with no
/// IDispatch slots, so late-bound callers cannot use it.
/// </summary>
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("AC5464BF-B54C-4D22-96CE-A07D36EEB355")]
public interface IPCB_MultilineText : IPCB_RectangularPrimitive, IPCB_Primitive
{
    /// <summary>
    /// The returned interface pointer is wrapped in a runtime callable wrapper, and a null pointer
    /// comes back as null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();

    /// <summary>
    /// No PreserveSig is applied, so each method is taken to return an HRESULT, with its declared
    /// return value as a trailing out parameter. A failing HRESULT is thrown as an exception rather
    /// than returned.
    /// </summary>
    TObjectId GetState_ObjectID();

    TV6_Layer GetState_Layer();

    /// <summary>
    /// I1 marshals the bool as a single byte, nonzero meaning true. Without it the marshaler would
    /// use a four-byte BOOL and read or write the wrong width.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();


    /// <summary>
    /// Setters follow the same one-byte rule. Parameter names do not reach COM; only position and
    /// type matter.
    /// </summary>
    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();

    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

    /// <summary>
    /// The index crosses as a plain 32-bit int, and nothing on the managed side checks its range.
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
    /// Passing null sends a null interface pointer; what the native side does with it is not
    /// visible here.
    /// </summary>
    void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

    void SetState_Layer(TV6_Layer argLayer);

    /// <summary>
    /// Strings returned without a MarshalAs attribute use the default COM marshaling as a BSTR. The
    /// marshaler copies it into a managed string and frees the native one.
    /// </summary>
    string GetState_ObjectIDString();

    string GetState_Identifier();

    string GetState_DescriptorString();

    string GetState_DetailString();

    string GetState_UniqueId();

    string GetState_Handle();

    /// <summary>
    /// [In] makes the string a one-way copy into native code; any change the callee makes is not
    /// copied back.
    /// </summary>
    void SetState_UniqueID([In] string argValue);

    /// <summary>
    /// The index is an unsigned 16-bit value, so it spans 0 to 65535. The union index alongside it
    /// is a signed 32-bit int.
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
    /// nint matches the process pointer width: four bytes in a 32-bit process, eight in a 64-bit
    /// one.
    /// </summary>
    nint I_ObjectAddress();

    TCoordRect BoundingRectangle();

    TCoordRect BoundingRectangleForSelection();

    TCoordRect BoundingRectangleForPainting();

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsHidden();

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsFreePrimitive();

    /// <summary>
    /// The file-format version is passed by value, and the answer comes back as a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSaveable(TAdvPCBFileFormatVersion argVer);

    void MoveByXY(int argX, int argY);

    void MoveToXY(int argX, int argY);

    /// <summary>
    /// The angle crosses as a 64-bit double, the same type that GetState_Rotation returns.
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
    /// A StringBuilder marshaled as LPWStr gives native code a wide-character buffer sized by the
    /// builder's capacity, and the text is copied back after the call. The caller must set enough
    /// capacity beforehand.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

    int RequiredParamterSpace();

    /// <summary>
    /// V7 layer accessors sit beside the V6 ones and take a separate enum type, so both layer views
    /// are reachable on the same object.
    /// </summary>
    void SetState_V7Layer(TV7_Layer argL);

    TV7_Layer GetState_V7Layer();

    TCoordRect BoundingRectangleChildren();

    /// <summary>
    /// The copy is typed as the base primitive interface. Casting it to this interface makes the
    /// runtime query the native object for this Guid.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();

    /// <summary>
    /// All eight arguments go by value in this exact order: the bool as one byte, the color as an
    /// unsigned 32-bit value, and the floats as single precision. Changing any type or position
    /// breaks the call.
    /// </summary>
    void SetState_Preview(
        [MarshalAs(UnmanagedType.I1)] bool argEnable,
        uint argColor,
        float argOpacity,
        int argz,
        int argHeight,
        float argsx,
        float argsy,
        float argSZ
    );

    /// <summary>
    /// Locations and corner coordinates are 32-bit ints, while rotation is a double. These types
    /// must match the native signatures slot for slot.
    /// </summary>
    int GetState_XLocation();

    int GetState_YLocation();

    int GetState_X1Location();

    int GetState_Y1Location();

    int GetState_X2Location();

    int GetState_Y2Location();

    double GetState_Rotation();

    void SetState_XLocation(int argX);

    void SetState_YLocation(int argY);

    void SetState_X1Location(int argX1);

    void SetState_Y1Location(int argY1);

    void SetState_X2Location(int argX2);

    void SetState_Y2Location(int argY2);

    void SetState_Rotation(double argRotation);

    /// <summary>
    /// The pivot point is given as two ints and the angle as a double, in that order.
    /// </summary>
    void RotateAroundXY(int argX, int argY, double argngle);

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsRedundant();

    /// <summary>
    /// This takes no arguments and returns its result as a one-byte bool, like the other I1 returns
    /// in this interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize();
}
