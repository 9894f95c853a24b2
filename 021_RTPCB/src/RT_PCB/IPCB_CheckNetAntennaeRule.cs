/*
 * Declares the COM contract through which managed code reaches one native design-rule object that
 * carries an integer tolerance. Because the interface derives from IUnknown only, its COM vtable
 * follows declaration order. The primitive members therefore come first, then the general rule
 * members, then the two tolerance accessors at the end. The base interfaces are named so managed
 * code can cast, but their members are repeated here because a COM interop vtable does not include
 * inherited members. Booleans cross as single bytes, interfaces as COM pointers, and unmarked
 * strings as BSTRs.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
namespace RT_PCB
{
/// <summary>
/// The Guid is the interface identifier used by QueryInterface, and InterfaceIsIUnknown means
/// callers bind only through the vtable, with no IDispatch names, so every signature and its
/// position here must match the native object exactly.
/// </summary>
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("DB5A3504-C74A-4CC9-82D3-2A08F3D3C23E")]
///  this Interface supports rules
public interface IPCB_CheckNetAntennaeRule : IPCB_Rule , IPCB_Primitive
{
/// <summary>
/// Members from here to the rule section repeat IPCB_Primitive and must keep this order, since
/// inserting or moving one shifts every later slot and calls would land on the wrong native method.
/// </summary>
[return: MarshalAs(UnmanagedType.Interface)]
   IPCB_Board GetState_Board();
   TObjectId GetState_ObjectID();
   TV6_Layer GetState_Layer();
   /// <summary>
   /// Marshalling the result as I1 reads a one-byte boolean, whereas the default for bool is a
   /// four-byte Win32 BOOL that would read three extra bytes. Every Get/Set flag pair below applies
   /// the same rule in both directions.
   /// </summary>
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Selected();
   void SetState_Selected([In, MarshalAs(UnmanagedType.I1)] bool argb);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsPreRoute();
   void SetState_IsPreRoute([In, MarshalAs(UnmanagedType.I1)] bool argb);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_InSelectionMemory(int argIndex);
   void SetState_InSelectionMemory(int argIndex, [In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_PadCacheRobotFlag();
   void SetState_PadCacheRobotFlag([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Enabled();
   void SetState_Enabled([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Enabled_Direct();
   void SetState_Enabled_Direct([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Enabled_vNet();
   void SetState_Enabled_vNet([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Enabled_vPolygon();
   void SetState_Enabled_vPolygon([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Enabled_vComponent();
   void SetState_Enabled_vComponent([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Enabled_vCoordinate();
   void SetState_Enabled_vCoordinate([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Enabled_vDimension();
   void SetState_Enabled_vDimension([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Used();
   void SetState_Used([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_DRCError();
   void SetState_DRCError([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_MiscFlag1();
   void SetState_MiscFlag1([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_MiscFlag2();
   void SetState_MiscFlag2([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_MiscFlag3();
   void SetState_MiscFlag3([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_EnableDraw();
   void SetState_EnableDraw([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_Moveable();
   void SetState_Moveable([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_UserRouted();
   void SetState_UserRouted([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_TearDrop();
   void SetState_TearDrop([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsTenting();
   void SetState_IsTenting([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsTenting_Top();
   void SetState_IsTenting_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsTenting_Bottom();
   void SetState_IsTenting_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsTestPoint_Top();
   void SetState_IsTestPoint_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsTestPoint_Bottom();
   void SetState_IsTestPoint_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsAssyTestPoint_Top();
   void SetState_IsAssyTestPoint_Top([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsAssyTestPoint_Bottom();
   void SetState_IsAssyTestPoint_Bottom([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsKeepout();
   void SetState_IsKeepout([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_AllowGlobalEdit();
   void SetState_AllowGlobalEdit([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_PolygonOutline();
   void SetState_PolygonOutline([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_InBoard();
   void SetState_InBoard([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_InPolygon();
   void SetState_InPolygon([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_InComponent();
   void SetState_InComponent([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_InNet();
   void SetState_InNet([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_InCoordinate();
   void SetState_InCoordinate([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_InDimension();
   void SetState_InDimension([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_DrawAsPreview();
   void SetState_DrawAsPreview([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_IsElectricalPrim();
   /// <summary>
   /// SetState_Board and SetState_Layer pair with getters near the top of the interface but sit
   /// here, because their position is part of the slot layout; moving them next to those getters
   /// would shift every later slot.
   /// </summary>
   void SetState_Board([In, MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
   void SetState_Layer(TV6_Layer argLayer);
   /// <summary>
   /// Plain string results in a COM interface are marshalled as BSTR, so the runtime copies each
   /// one into a managed string and frees the native one.
   /// </summary>
   string GetState_ObjectIDString();
   string GetState_Identifier();
   string GetState_DescriptorString();
   string GetState_DetailString();
   string GetState_UniqueId();
   string GetState_Handle();
   /// <summary>
   /// The [In] string goes out as a BSTR built for this call only, so nothing the callee does to it
   /// is copied back.
   /// </summary>
   void SetState_UniqueID([In] string argValue);
   ushort GetState_Index();
   /// <summary>
   /// UInt16 is the same type as the ushort returned by GetState_Index, so a value that was read
   /// can be written back unchanged.
   /// </summary>
   void SetState_Index(UInt16 argIndex);
   int  GetState_UnionIndex();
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
/// Interface results arrive as COM pointers that the runtime wraps in runtime-callable wrappers, so
/// each returned object is used through its own interface methods.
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
   void SetState_Net([In, MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
   void SetState_Component([In, MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
   void SetState_Polygon([In, MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
   void SetState_Coordinate([In, MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
   void SetState_Dimension([In, MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
  // object function calls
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
   /// The StringBuilder is handed to native code as a writable UTF-16 buffer sized by its capacity.
   /// The callee cannot write past that capacity, so the caller must reserve enough room before the
   /// call.
   /// </summary>
   void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
   int RequiredParamterSpace();
   void SetState_V7Layer(Basic.TV7_Layer argL);
   Basic.TV7_Layer GetState_V7Layer();
   Basic.TCoordRect BoundingRectangleChildren();
/// <summary>
/// Replicate returns the copy typed as IPCB_Primitive; to reach rule members on it, cast to this
/// interface, which makes the runtime call QueryInterface with the Guid above.
/// </summary>
[return: MarshalAs(UnmanagedType.Interface)]
   IPCB_Primitive Replicate();
   /// <summary>
   /// Single parameters go out as four-byte floats and UInt32 as an unsigned 32-bit value, so the
   /// native side must expect exactly these widths in exactly this order.
   /// </summary>
   void SetState_Preview([In, MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, Single argOpacity, int argz, int argHeight,
       Single argsx, Single argsy, Single argSZ);
   ////IPCB_Rule start
/// string  access to first scope
   string  GetState_Scope1Expression();
/// string  access to second scope
   string  GetState_Scope2Expression();
/// which kind of rule
   TRuleKind  GetState_RuleKind();
   /// which kind of applicability
   TNetScope GetState_NetScope();
   /// which layers
   TRuleLayerKind GetState_LayerKind();
   /// try to make the rule as type independent as possible
   /// but allows comments as well
   string GetState_Comment();
   /// <summary>
   /// The members from the rule comments above down to the tolerance accessors repeat IPCB_Rule in
   /// its slot order.
   /// </summary>
   string GetState_Name();
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_DRCEnabled();
   [return: MarshalAs(UnmanagedType.I1)]
   bool GetState_DefinedByLogicalDocument();
   void SetState_Scope1Expression([In] string argValue);
   void SetState_Scope2Expression([In] string argValue);
   void SetState_RuleKind(TRuleKind argValue);
   void SetState_NetScope(TNetScope argValue);
   void SetState_LayerKind(TRuleLayerKind argValue);
   /// <summary>
   /// SetState_Comment and SetState_Name lack [In], but string parameters are in-only by default,
   /// so they marshal the same way as the other string setters.
   /// </summary>
   void SetState_Comment(string argValue);
   void SetState_Name(string argValue);
   void SetState_DRCEnabled([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   void SetState_DefinedByLogicalDocument([In, MarshalAs(UnmanagedType.I1)] bool argValue);
   /// <summary>
   /// Priority returns an unsigned 16-bit number, so it can never be negative.
   /// </summary>
   ushort Priority();
   [return: MarshalAs(UnmanagedType.I1)]
   bool ScopeKindIsValid(TScopeKind argScopeKind);
   [return: MarshalAs(UnmanagedType.I1)]
    bool Scope1Includes([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive  argP);
   [return: MarshalAs(UnmanagedType.I1)]
   bool Scope2Includes([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive  argP);
   [return: MarshalAs(UnmanagedType.I1)]
   bool NetScopeMatches([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive  argP1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
   [return: MarshalAs(UnmanagedType.I1)]
   bool CheckBinaryScope([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
   [return: MarshalAs(UnmanagedType.I1)]
   bool CheckUnaryScope([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
   int GetState_CollisionExpansion();
   string GetState_DataSummaryString();
   string GetState_ShortDescriptorString();
   string GetState_ScopeDescriptorString();
   /// the string for a single violation
   string GetState_ViolationDescriptorString([In, MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);
   /// basic geometric functions.
   /// the heart of the matter is to return a violation if the
   /// rule is violated, and nil otherwise.
   /// the common case is single violation, check it
   [return: MarshalAs(UnmanagedType.Interface)]
   IPCB_Violation ActualCheck([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
   /// In some cases there may violations, check them
   [return: MarshalAs(UnmanagedType.I1)]
   bool ActualCheck([In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [In, MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [In, MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
   /// <summary>
   /// The two ActualCheck overloads above take separate slots in declaration order, and C# picks
   /// between them by argument count. The three-argument form receives the violation list as a COM
   /// interface and returns a one-byte boolean instead of a single violation.
   /// </summary>
   [return: MarshalAs(UnmanagedType.I1)]
   bool IsUnary();
   /// <summary>
   /// This export uses the same StringBuilder buffer rule as Export_ToParameters, and its distinct
   /// name keeps the two as separate slots.
   /// </summary>
   void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
   string GetWhatsThisHelpString();
  /// <summary>
  /// The tolerance accessors come after every repeated base member, so they occupy the last two
  /// slots. Any member added later belongs after them so that these slots stay fixed.
  /// </summary>
  int GetState_NetAntennaeTolerance();
  void SetState_NetAntennaeTolerance(int argValue);
}
}
