/*
 * Declares the COM contract through which managed code reaches a routing corner style rule object
 * as a raw IUnknown-based vtable, identified by the GUID attribute. IUnknown interfaces are bound
 * by slot position rather than by name, so each method's place in the declaration is its vtable
 * slot. .NET does not carry base interface methods into that layout, so the primitive and rule
 * members are declared here again in full, ahead of the rule-specific ones. The declaration runs
 * from primitive state (board, layer, flags, owners, bounds) through rule scope and checking to
 * the corner style and set-back members at the end. Boolean values cross as single bytes and
 * object references as COM interface pointers.
 */
using Basic;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;



















using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
/// <summary>
/// The GUID is the interface ID used when a COM object is queried for this interface. Changing it
/// makes casts to this type fail against objects that only answer to the old ID.
/// </summary>
[Guid("179BAE37-6B2E-423F-B8DD-426A5C49B4DC")]
[ComVisible(true)][InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IPCB_RoutingCornerStyleRule: IPCB_Rule, IPCB_Primitive{
   /// <summary>
   /// Returned object references are marshalled as COM interface pointers and wrapped for managed
   /// use. The same attribute is applied to every interface-typed return and argument below.
   /// </summary>
   [return: MarshalAs(UnmanagedType.Interface)]IPCB_Board GetState_Board();
   TObjectId GetState_ObjectID();
   TV6_Layer GetState_Layer();
   /// <summary>
   /// UnmanagedType.I1 makes each bool cross the boundary as one byte. Without it the COM interop
   /// default is a wider Boolean, which would misread results and shift the argument layout of the
   /// setters.
   /// </summary>
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Selected();
   void SetState_Selected([MarshalAs(UnmanagedType.I1)]bool argb);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsPreRoute();
   void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)]bool argb);
   /// <summary>
   /// Selection memory is addressed by an integer index passed by value, the same index for getter
   /// and setter. The declaration itself applies no range check.
   /// </summary>
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_InSelectionMemory(int argIndex);
   void SetState_InSelectionMemory(int argIndex,[MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_PadCacheRobotFlag();
   void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)]bool argValue);
   /// <summary>
   /// Enabled has a plain form, a Direct form and one variant per owner kind (net, polygon,
   /// component, coordinate, dimension). Each is its own getter and setter pair and its own slots.
   /// </summary>
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Enabled();
   void SetState_Enabled([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Enabled_Direct();
   void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Enabled_vNet();
   void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Enabled_vPolygon();
   void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Enabled_vComponent();
   void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Enabled_vCoordinate();
   void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Enabled_vDimension();
   void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Used();
   void SetState_Used([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_DRCError();
   void SetState_DRCError([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_MiscFlag1();
   void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_MiscFlag2();
   void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_MiscFlag3();
   void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_EnableDraw();
   void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_Moveable();
   void SetState_Moveable([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_UserRouted();
   void SetState_UserRouted([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_TearDrop();
   void SetState_TearDrop([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsTenting();
   void SetState_IsTenting([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsTenting_Top();
   void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsTenting_Bottom();
   void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsTestPoint_Top();
   void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsTestPoint_Bottom();
   void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsAssyTestPoint_Top();
   void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsAssyTestPoint_Bottom();
   void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsKeepout();
   void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_AllowGlobalEdit();
   void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_PolygonOutline();
   void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_InBoard();
   void SetState_InBoard([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_InPolygon();
   void SetState_InPolygon([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_InComponent();
   void SetState_InComponent([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_InNet();
   void SetState_InNet([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_InCoordinate();
   void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_InDimension();
   void SetState_InDimension([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_DrawAsPreview();
   void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)]bool argValue);
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_IsElectricalPrim();
   /// <summary>
   /// SetState_Board and SetState_Layer sit after the Boolean block, not beside their getters at
   /// the top. Since the slot follows the declaration position, moving them would shift every later
   /// slot.
   /// </summary>
   void SetState_Board([MarshalAs(UnmanagedType.Interface)]IPCB_Board argBoard);
   void SetState_Layer(TV6_Layer argLayer);
   /// <summary>
   /// String results without a MarshalAs attribute use the COM default for interface methods: a
   /// BSTR allocated by the callee and freed by the marshaller after conversion.
   /// </summary>
   string GetState_ObjectIDString();
   string GetState_Identifier();
   string GetState_DescriptorString();
   string GetState_DetailString();
   string GetState_UniqueId();
   string GetState_Handle();
   /// <summary>
   /// [In] marks the string as input only, so nothing is copied back after the call.
   /// </summary>
   void SetState_UniqueID([In] string argValue);
   ushort GetState_Index();
   void SetState_Index(ushort argIndex);
   int GetState_UnionIndex();
   void SetState_UnionIndex(int argValue);
   /// <summary>
   /// The plane connection, relief and mask expansion values have getters only; this interface
   /// declares no setters for them.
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
   /// The owning net, component, polygon, coordinate and dimension each have a getter here and a
   /// matching setter a few slots later, in the same order.
   /// </summary>
   [return: MarshalAs(UnmanagedType.Interface)]IPCB_Net GetState_Net();
   [return: MarshalAs(UnmanagedType.Interface)]IPCB_Component GetState_Component();
   [return: MarshalAs(UnmanagedType.Interface)]IPCB_Polygon GetState_Polygon();
   [return: MarshalAs(UnmanagedType.Interface)]IPCB_Coordinate GetState_Coordinate();
   [return: MarshalAs(UnmanagedType.Interface)]IPCB_Dimension GetState_Dimension();
   TViewableObjectID GetState_ViewableObjectID();
   void SetState_Net([MarshalAs(UnmanagedType.Interface)]IPCB_Net argValue);
   void SetState_Component([MarshalAs(UnmanagedType.Interface)]IPCB_Component argValue);
   void SetState_Polygon([MarshalAs(UnmanagedType.Interface)]IPCB_Polygon argValue);
   void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)]IPCB_Coordinate argValue);
   void SetState_Dimension([MarshalAs(UnmanagedType.Interface)]IPCB_Dimension argValue);
   /// <summary>
   /// The address comes back as a pointer-sized integer, four or eight bytes depending on the
   /// process bitness.
   /// </summary>
   IntPtr I_ObjectAddress();
   TCoordRect BoundingRectangle();
   TCoordRect BoundingRectangleForSelection();
   TCoordRect BoundingRectangleForPainting();
   [return: MarshalAs(UnmanagedType.I1)]bool IsHidden();
   [return: MarshalAs(UnmanagedType.I1)]bool IsFreePrimitive();
   [return: MarshalAs(UnmanagedType.I1)]bool IsSaveable(TAdvPCBFileFormatVersion argVer);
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
   /// The StringBuilder is passed as a wide-character buffer that the callee writes into. Its size
   /// comes from the builder's capacity, so the caller must set enough capacity before the call;
   /// the callee cannot grow it.
   /// </summary>
   void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);
   int RequiredParamterSpace();
   /// <summary>
   /// These V7 layer accessors are separate from GetState_Layer and SetState_Layer, which use
   /// TV6_Layer. Both pairs keep their own slots.
   /// </summary>
   void SetState_V7Layer(TV7_Layer argL);
   TV7_Layer GetState_V7Layer();
   TCoordRect BoundingRectangleChildren();
   /// <summary>
   /// Replicate returns the copy as the base IPCB_Primitive interface. A caller needing the rule
   /// members must cast it back to this interface, which queries by the GUID above.
   /// </summary>
   [return: MarshalAs(UnmanagedType.Interface)]IPCB_Primitive Replicate();
   /// <summary>
   /// The eight preview values are passed by value in this order with these exact types. The native
   /// side reads them positionally, so reordering or retyping one breaks the call without a compile
   /// error.
   /// </summary>
   void SetState_Preview([MarshalAs(UnmanagedType.I1)]bool argEnable, UInt32 argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
   /// <summary>
   /// The rule members begin here: getters for the two scope expressions, kind, net scope, layer
   /// kind, comment, name, DRC switch and logical-document flag, with the matching setters
   /// following in the same order.
   /// </summary>
   string GetState_Scope1Expression();
   string GetState_Scope2Expression();
   TRuleKind GetState_RuleKind();
   TNetScope GetState_NetScope();
   TRuleLayerKind GetState_LayerKind();
   string GetState_Comment();
   string GetState_Name();
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_DRCEnabled();
   [return: MarshalAs(UnmanagedType.I1)]bool GetState_DefinedByLogicalDocument();
   void SetState_Scope1Expression([In] string argValue);
   void SetState_Scope2Expression([In] string argValue);
   void SetState_RuleKind(TRuleKind argValue);
   void SetState_NetScope(TNetScope argValue);
   void SetState_LayerKind(TRuleLayerKind argValue);
   void SetState_Comment(string argValue);
   void SetState_Name(string argValue);
   void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)]bool argValue);
   void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)]bool argValue);
   ushort Priority();
   [return: MarshalAs(UnmanagedType.I1)]bool ScopeKindIsValid(TScopeKind argScopeKind);
   /// <summary>
   /// Scope1Includes and Scope2Includes each take one primitive. NetScopeMatches, CheckBinaryScope
   /// and both ActualCheck overloads take a pair in argP1, argP2 order, while CheckUnaryScope takes
   /// one.
   /// </summary>
   [return: MarshalAs(UnmanagedType.I1)]bool Scope1Includes([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP);
   [return: MarshalAs(UnmanagedType.I1)]bool Scope2Includes([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP);
   [return: MarshalAs(UnmanagedType.I1)]bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP2);
   [return: MarshalAs(UnmanagedType.I1)]bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP2);
   [return: MarshalAs(UnmanagedType.I1)]bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP);
   int GetState_CollisionExpansion();
   string GetState_DataSummaryString();
   string GetState_ShortDescriptorString();
   string GetState_ScopeDescriptorString();
   string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)]IPCB_Violation argV);
   /// <summary>
   /// ActualCheck has two overloads in adjacent slots: this one returns an IPCB_Violation, the next
   /// returns a one-byte bool and takes an IInterfaceList. COM has no overloading, so the pair is
   /// told apart only by slot order, which must match the native table.
   /// </summary>
   [return: MarshalAs(UnmanagedType.Interface)]IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP2);
   [return: MarshalAs(UnmanagedType.I1)]bool ActualCheck([MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)]IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)]rt_basic.IInterfaceList argViolations);
   [return: MarshalAs(UnmanagedType.I1)]bool IsUnary();
   /// <summary>
   /// This member follows the same wide-character buffer contract as Export_ToParameters. It is a
   /// separate slot with its own name, so both entries must stay where they are.
   /// </summary>
   void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)]StringBuilder argParams);
   string GetWhatsThisHelpString();
   /// <summary>
   /// The last six members belong to the corner style rule itself: the style as TCornerStyle, and
   /// the minimum and maximum set-back as plain ints. This declaration checks no relation between
   /// the minimum and the maximum.
   /// </summary>
   TCornerStyle GetState_Style();
   int GetState_MinSetBack();
   int GetState_MaxSetBack();
   /// <summary>
   /// The setters mirror the three getters in the same order. Because these are the final slots,
   /// new members can only be appended after them without disturbing earlier slots.
   /// </summary>
   void SetState_Style(TCornerStyle argValue);
   void SetState_MinSetBack(int argValue);
   void SetState_MaxSetBack(int argValue);
}
}
