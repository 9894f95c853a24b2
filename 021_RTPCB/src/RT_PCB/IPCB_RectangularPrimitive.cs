/*
 * Declares the COM interface through which managed code reaches a rectangular board primitive held
 * on the native side, to read and set its flags, layer, links to board, net, component, polygon,
 * coordinate and dimension, its bounds and its corner coordinates. Each call goes straight through
 * the IUnknown vtable in declaration order. The members in the Design Interface region take the
 * first slots, and the location, rotation and size members take the last ones. The GUID identifies
 * the interface when an object is cast to it, so changing the GUID makes that cast fail.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Basic;

namespace RT_PCB
{
/// <summary>
/// Summary description for IPCB_RectangularPrimitive Interface
/// </summary>
[ComVisible(true), Guid("FC4D708A-E3D6-43AA-93FF-5D0DE7D9BD90"), 
 InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPCB_RectangularPrimitive : IPCB_Primitive
{
    #region  --- Design Interface ---

    /// <summary>
    /// The region is declared here in full because COM interop lays out only members declared in
    /// this interface and puts no inherited IPCB_Primitive members into its vtable. Adding,
    /// removing or reordering any line shifts every later slot, and calls then reach the wrong
    /// native method. The board comes back as an interface pointer wrapped for managed use.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();

    TObjectId GetState_ObjectID();

    TV6_Layer GetState_Layer();

    /// <summary>
    /// Every bool in this interface crosses as one byte (I1). With the default four-byte BOOL,
    /// stray upper bits in a return value could read as true, and arguments would be passed at the
    /// wrong width.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Selected();

    void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsPreRoute();

    void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

    /// <summary>
    /// argIndex picks one selection-memory flag. The interface adds no range check, so the valid
    /// indexes are whatever the native object accepts.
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

    void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

    void SetState_Layer(TV6_Layer argLayer);

    /// <summary>
    /// Strings returned without MarshalAs use the default COM string marshalling. The marshaller
    /// copies the native string into a managed string and releases the native one.
    /// </summary>
    string GetState_ObjectIDString();

    string GetState_Identifier();

    string GetState_DescriptorString();

    string GetState_DetailString();

    string GetState_UniqueId();

    string GetState_Handle();

    /// <summary>
    /// [In] makes the string one-way, so nothing the native side does to it is copied back.
    /// </summary>
    void SetState_UniqueID([In]string argValue);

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

    /// <summary>
    /// The related-object getters return interface pointers that are wrapped for managed use.
    /// Whether the native side returns null when there is no link is up to that side.
    /// </summary>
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
    /// The native address comes back as a bare IntPtr, with no ownership or lifetime tied to it. It
    /// stays meaningful only while the native object exists.
    /// </summary>
    IntPtr I_ObjectAddress();

    /// <summary>
    /// The three bounding rectangles occupy three separate slots, and each returns a TCoordRect by
    /// value.
    /// </summary>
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
    /// The StringBuilder is passed as a caller-owned buffer of wide characters that native code
    /// fills in place. Its Capacity must therefore be large enough before the call, because text
    /// past the capacity cannot come back.
    /// </summary>
    void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);

    int RequiredParamterSpace();
    void SetState_V7Layer(TV7_Layer argL);

    TV7_Layer GetState_V7Layer();

    TCoordRect BoundingRectangleChildren();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Replicate();

    /// <summary>
    /// The eight arguments are passed in exactly this order. Only the bool has explicit
    /// marshalling, as one byte. The uint, floats and ints pass as plain values, so swapping two
    /// floats or two ints still compiles but sends the wrong values.
    /// </summary>
    void SetState_Preview([MarshalAs(UnmanagedType.I1)]bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

    #endregion

    /// <summary>
    /// These slots come after the whole region above. A new member has to go after the last one so
    /// that every earlier slot keeps its position. The interface itself states no relation between
    /// XLocation/YLocation and the X1/Y1 and X2/Y2 pairs.
    /// </summary>
    int GetState_XLocation();
    int GetState_YLocation();

    int GetState_X1Location();
    int GetState_Y1Location();
    int GetState_X2Location();
    int GetState_Y2Location();

    /// <summary>
    /// Rotation crosses as a double, while every location in this interface is an int.
    /// </summary>
    double GetState_Rotation();

    void SetState_XLocation(int argX);
    void SetState_YLocation(int argY);

    void SetState_X1Location(int argX1);
    void SetState_Y1Location(int argY1);
    void SetState_X2Location(int argX2);
    void SetState_Y2Location(int argY2);

    void SetState_Rotation(double argRotation);

    /// <summary>
    /// Takes the centre as two ints, followed by the angle as a double, whereas RotateBy takes only
    /// the angle.
    /// </summary>
    void RotateAroundXY(int argX, int argY, double argngle);

    [return: MarshalAs(UnmanagedType.I1)]
    bool IsRedundant();

    /// <summary>
    /// This result also crosses as one byte, and what true means is decided on the native side.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_XSizeYSize();
}
}
