/*
 * Describes the managed view of a PCB board primitive that wraps an OLE object, reached through
 * COM as an IUnknown-based interface identified by its GUID. Because the interface is
 * IUnknown-based, each method is bound to a vtable slot by its position in this declaration, so
 * inserting, removing or reordering members shifts every later slot and sends calls to the wrong
 * native function. Members marked new hide same-named members of IPCB_Primitive and get their own
 * slot here as well. Most state is read and written through paired GetState_/SetState_ methods,
 * with booleans crossing as single bytes and strings and interfaces using default COM marshalling.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
  /// <summary>
  ///  API Interface for a OLE PCB object.
  /// </summary>
  /// <seealso cref="IPCB_Primitive" />
  /// <seealso cref="IPCB_GroupIterator" />
  [ComVisible (true), Guid ("99E25B35-65C1-4974-A8C1-1893D0C1EC9B"),
      InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
  public interface IPCB_OLEMetadata : IPCB_Primitive
  {
    // Using public accessor functions to get at the state of the object.
    [return : MarshalAs (UnmanagedType.Interface)]
    IPCB_Board GetState_Board ();

    TObjectId GetState_ObjectID ();

    TV6_Layer GetState_Layer ();

    /// <summary>
    /// Marshalled as one byte (UnmanagedType.I1) rather than the default VARIANT_BOOL used for COM
    /// interface methods, so the native side must use a one-byte boolean where zero is false and
    /// any non-zero byte is true; every other I1 flag in this interface follows the same rule.
    /// </summary>
    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Selected ();

    void SetState_Selected ([MarshalAs (UnmanagedType.I1)]bool argb);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsPreRoute ();

    void SetState_IsPreRoute ([MarshalAs (UnmanagedType.I1)]bool argb);

    /// <summary>
    /// argIndex selects which selection memory the flag refers to and is passed straight through,
    /// with no range check on the managed side.
    /// </summary>
    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_InSelectionMemory (int argIndex);

    void SetState_InSelectionMemory (int argIndex, [MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_PadCacheRobotFlag ();

    void SetState_PadCacheRobotFlag ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Enabled ();

    void SetState_Enabled ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Enabled_Direct ();

    void SetState_Enabled_Direct ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Enabled_vNet ();

    void SetState_Enabled_vNet ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Enabled_vPolygon ();

    void SetState_Enabled_vPolygon ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Enabled_vComponent ();

    void SetState_Enabled_vComponent ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Enabled_vCoordinate ();

    void SetState_Enabled_vCoordinate ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Enabled_vDimension ();

    void SetState_Enabled_vDimension ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Used ();

    void SetState_Used ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_DRCError ();

    void SetState_DRCError ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_MiscFlag1 ();

    void SetState_MiscFlag1 ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_MiscFlag2 ();

    void SetState_MiscFlag2 ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_MiscFlag3 ();

    void SetState_MiscFlag3 ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_EnableDraw ();

    void SetState_EnableDraw ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_Moveable ();

    void SetState_Moveable ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_UserRouted ();

    void SetState_UserRouted ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_TearDrop ();

    void SetState_TearDrop ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsTenting ();

    void SetState_IsTenting ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsTenting_Top ();

    void SetState_IsTenting_Top ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsTenting_Bottom ();

    void SetState_IsTenting_Bottom ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsTestPoint_Top ();

    void SetState_IsTestPoint_Top ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsTestPoint_Bottom ();

    void SetState_IsTestPoint_Bottom ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Top ();

    void SetState_IsAssyTestPoint_Top ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsAssyTestPoint_Bottom ();

    void SetState_IsAssyTestPoint_Bottom ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsKeepout ();

    void SetState_IsKeepout ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_AllowGlobalEdit ();

    void SetState_AllowGlobalEdit ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_PolygonOutline ();

    void SetState_PolygonOutline ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_InBoard ();

    void SetState_InBoard ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_InPolygon ();

    void SetState_InPolygon ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_InComponent ();

    void SetState_InComponent ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_InNet ();

    void SetState_InNet ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_InCoordinate ();

    void SetState_InCoordinate ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_InDimension ();

    void SetState_InDimension ([MarshalAs (UnmanagedType.I1)]bool argValue);

    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_DrawAsPreview ();

    void SetState_DrawAsPreview ([MarshalAs (UnmanagedType.I1)]bool argValue);


    [return : MarshalAs (UnmanagedType.I1)]
    bool GetState_IsElectricalPrim ();

    /// <summary>
    /// Redeclared with new so the setter has a slot in this interface's own vtable; a call made
    /// through an IPCB_Primitive reference is dispatched through that interface's slot instead.
    /// </summary>
    new void SetState_Board ([MarshalAs (UnmanagedType.Interface)]IPCB_Board argBoard);

    new void SetState_Layer (TV6_Layer argLayer);

    /// <summary>
    /// Returned strings are produced on the native side, then converted to managed strings and
    /// freed by the default COM string marshalling, so callers own only the managed copy.
    /// </summary>
    string GetState_ObjectIDString ();

    string GetState_Identifier ();

    string GetState_DescriptorString ();

    string GetState_DetailString ();

    string GetState_UniqueId ();

    string GetState_Handle ();

    /// <summary>
    /// [In] makes the value travel one way only, so any change the native side makes to its copy is
    /// not reflected back.
    /// </summary>
    void SetState_UniqueID ([In]string argValue);

    /// <summary>
    /// The index is an unsigned 16-bit value in the range 0 to 65535; an int such as 70000 cast to
    /// ushort before calling SetState_Index wraps to 4464 (70000 - 65536).
    /// </summary>
    ushort GetState_Index ();

    void SetState_Index (ushort argIndex);

    int GetState_UnionIndex ();

    void SetState_UnionIndex (int argValue);

    TPlaneConnectStyle GetState_PowerPlaneConnectStyle ();

    int GetState_ReliefConductorWidth ();

    int GetState_ReliefEntries ();

    int GetState_ReliefAirGap ();

    int GetState_PasteMaskExpansion ();

    int GetState_SolderMaskExpansion ();

    int GetState_PowerPlaneClearance ();

    int GetState_PowerPlaneReliefExpansion ();

    /// <summary>
    /// Interface pointers returned here are wrapped in runtime-callable wrappers, and a null native
    /// pointer comes back as a null reference.
    /// </summary>
    [return : MarshalAs (UnmanagedType.Interface)]
    IPCB_Net GetState_Net ();

    [return : MarshalAs (UnmanagedType.Interface)]
    IPCB_Component GetState_Component ();

    [return : MarshalAs (UnmanagedType.Interface)]
    IPCB_Polygon GetState_Polygon ();

    [return : MarshalAs (UnmanagedType.Interface)]
    IPCB_Coordinate GetState_Coordinate ();

    [return : MarshalAs (UnmanagedType.Interface)]
    IPCB_Dimension GetState_Dimension ();

    TViewableObjectID GetState_ViewableObjectID ();

    /// <summary>
    /// The setter passes the COM interface pointer behind the managed argument, and passing null
    /// sends a null pointer.
    /// </summary>
    void SetState_Net ([MarshalAs (UnmanagedType.Interface)]IPCB_Net argValue);

    void SetState_Component ([MarshalAs (UnmanagedType.Interface)]IPCB_Component argValue);

    void SetState_Polygon ([MarshalAs (UnmanagedType.Interface)]IPCB_Polygon argValue);

    void SetState_Coordinate ([MarshalAs (UnmanagedType.Interface)]IPCB_Coordinate argValue);

    void SetState_Dimension ([MarshalAs (UnmanagedType.Interface)]IPCB_Dimension argValue);

    /// <summary>
    /// Returned as IntPtr, so the marshaller does no conversion and the address is opaque to
    /// managed code.
    /// </summary>
    IntPtr I_ObjectAddress ();

    Basic.TCoordRect BoundingRectangle ();

    Basic.TCoordRect BoundingRectangleForSelection ();

    Basic.TCoordRect BoundingRectangleForPainting ();

    [return : MarshalAs (UnmanagedType.I1)]
    bool IsHidden ();

    [return : MarshalAs (UnmanagedType.I1)]
    bool IsFreePrimitive ();

    /// <summary>
    /// Takes the target file format version, so the answer can differ for each version the board is
    /// being saved as.
    /// </summary>
    [return : MarshalAs (UnmanagedType.I1)]
    bool IsSaveable (TAdvPCBFileFormatVersion argVer);

    void MoveByXY (int argX, int argY);

    void MoveToXY (int argX, int argY);

    void RotateBy (double argngle);

    void FlipXY (int argxis, TMirrorOperation argMirrOp);

    new void Mirror (int argxis, TMirrorOperation argMirrOp);

    void SwapLayerPairs ();

    void GraphicallyInvalidate ();

    void BeginModify ();

    void EndModify ();

    void CancelModify ();

    /// <summary>
    /// A StringBuilder marshalled as LPWStr is a buffer the caller allocates and the callee fills
    /// with UTF-16 text. Its Capacity must therefore be set before the call, because the marshaller
    /// copies back no more than that capacity.
    /// </summary>
    void Export_ToParameters ([MarshalAs (UnmanagedType.LPWStr)]System.Text.StringBuilder argParams);

    /// <summary>
    /// Required space to record the primitive via the parameter set.
    /// </summary>
    int RequiredParamterSpace ();

    /// <summary>
    /// Layer setter.
    /// </summary>
    /// <param name="argL">Logical layer.</param>
    void SetState_V7Layer (Basic.TV7_Layer argL);

    /// <summary>
    /// Layer getter.
    /// </summary>
    /// <returns>Current layer setting of the primitive.</returns>
    Basic.TV7_Layer GetState_V7Layer ();

    /// <summary>
    /// Bounding rectangle taking children into consideration.
    /// </summary>
    /// <returns>The bounding rectangle that contains the object and any children.</returns>
    Basic.TCoordRect BoundingRectangleChildren ();

    /// <summary>
    /// Hides the base Replicate but still returns IPCB_Primitive, so a caller must cast the copy (a
    /// QueryInterface) to reach the OLE-specific members.
    /// </summary>
    [return : MarshalAs (UnmanagedType.Interface)]
    new IPCB_Primitive Replicate ();

    /// <summary>
    /// The eight arguments are passed by position, so their order and types must match the native
    /// signature exactly. One mismatched type shifts every later value and corrupts all of them.
    /// </summary>
    void SetState_Preview ([MarshalAs (UnmanagedType.I1)]bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

    void ShowOLEEditor ();

    /// <summary>
    /// Unlike the one-byte flags elsewhere, this argument is marshalled as a four-byte Win32 BOOL,
    /// so the native side reads a 32-bit value here.
    /// </summary>
    void CloseOLEEditor ([In, MarshalAs (UnmanagedType.Bool)]
                bool argSaveChanges);

    /// <summary>
    /// Get the X location of the bottom left of the object.
    /// </summary>
    int GetState_LocationX ();

    /// <summary>
    /// Get the Y location of the bottom left of the object.
    /// </summary>
    int GetState_LocationY ();

    /// <summary>
    /// Set the X location of the bottom left of the object.
    /// </summary>
    void SetState_LocationX ([In]
                int argNewValue);

    /// <summary>
    /// Set the Y location of the bottom left of the object.
    /// </summary>
    void SetState_LocationY ([In]
                int argNewValue);

    /// <summary>
    /// Get the rotation.
    /// </summary>
    double GetState_Rotation ();

    /// <summary>
    /// Set the rotation.
    /// </summary>
    /// <param name="argNewValue"></param>
    void SetState_Rotation ([In]
                double argNewValue);

    /// <summary>
    /// RebuildAfterUpdate and Invalidate are the last two slots, so new members appended after them
    /// leave every existing slot index unchanged.
    /// </summary>
    void RebuildAfterUpdate ();

    void Invalidate ();
  }
}
