/*
 * Declares a COM interface that lets managed code call a native object acting as a board primitive
 * and a design rule, and holding one integer limit. No member has a body. Each member maps, in
 * declaration order, to a slot of the native object's vtable, and the marshalling attributes fix
 * how arguments and results cross that boundary. Inherited members are repeated with new so the
 * full slot sequence is spelled out here. Callers reach it by casting a COM object whose
 * QueryInterface accepts the Guid below.
 */
namespace RT_PCB
{
   using System;
   using System.Runtime.InteropServices;
   
   
   /// <summary>
   /// ComVisible exposes the interface to COM. InterfaceIsIUnknown makes it a vtable-only interface
   /// with no IDispatch, so there is no late binding by name and every call goes through the
   /// method's slot position. The Guid is the interface ID passed to QueryInterface when a runtime
   /// callable wrapper is cast to this type. It must match the native ID exactly, or the cast fails
   /// with InvalidCastException.
   /// </summary>
   [ComVisible(true)]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   [Guid("4E18DA12-DAE2-4647-AC96-5387494E12FC")]
   public interface IPCB_DaisyChainStubLengthConstraint : IPCB_Rule, IPCB_Primitive
   {
      
      /// <summary>
      /// For an IUnknown-based interface, the runtime builds slots only from members declared in
      /// this interface body, not from its base interfaces. That is why each inherited member is
      /// redeclared here with new. Moving, adding or removing any declaration shifts every later
      /// slot and sends calls to the wrong native method. The returned pointer is wrapped as a
      /// managed interface object, and a null pointer comes back as null.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      new IPCB_Board GetState_Board();
      
      new TObjectId GetState_ObjectID();
      
      new TV6_Layer GetState_Layer();
      
      /// <summary>
      /// MarshalAs I1 makes the native result a single byte, where zero means false and any other
      /// value means true. Without it, bool would use the two-byte VARIANT_BOOL default for COM
      /// signatures, and reading the wrong width would misread the value.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Selected();
      
      /// <summary>
      /// The same one-byte rule applies to bool parameters, so every bool argument and every bool
      /// result in this interface carries the same attribute.
      /// </summary>
      new void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsPreRoute();
      
      new void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
      
      /// <summary>
      /// The index is passed as a plain 32-bit integer, and no range check is done on the managed
      /// side before it is passed.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_InSelectionMemory(int argIndex);
      
      new void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_PadCacheRobotFlag();
      
      new void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Enabled();
      
      new void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Enabled_Direct();
      
      new void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Enabled_vNet();
      
      new void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Enabled_vPolygon();
      
      new void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Enabled_vComponent();
      
      new void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Enabled_vCoordinate();
      
      new void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Enabled_vDimension();
      
      new void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Used();
      
      new void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_DRCError();
      
      new void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_MiscFlag1();
      
      new void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_MiscFlag2();
      
      new void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_MiscFlag3();
      
      new void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_EnableDraw();
      
      new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_Moveable();
      
      new void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_UserRouted();
      
      new void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_TearDrop();
      
      new void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsTenting();
      
      new void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsTenting_Top();
      
      new void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsTenting_Bottom();
      
      new void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsTestPoint_Top();
      
      new void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsTestPoint_Bottom();
      
      new void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsAssyTestPoint_Top();
      
      new void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsAssyTestPoint_Bottom();
      
      new void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsKeepout();
      
      new void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_AllowGlobalEdit();
      
      new void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_PolygonOutline();
      
      new void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_InBoard();
      
      new void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_InPolygon();
      
      new void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_InComponent();
      
      new void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_InNet();
      
      new void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_InCoordinate();
      
      new void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_InDimension();
      
      new void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_DrawAsPreview();
      
      new void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_IsElectricalPrim();
      
      /// <summary>
      /// Interface parameters are passed as COM interface pointers. The argument must therefore be
      /// a COM object, or a managed object the runtime can expose through a COM callable wrapper.
      /// </summary>
      new void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
      
      new void SetState_Layer(TV6_Layer argLayer);
      
      /// <summary>
      /// Strings without a MarshalAs attribute use the COM default, BSTR. The returned text is
      /// copied into a managed string, and the marshaller frees the native BSTR.
      /// </summary>
      new string GetState_ObjectIDString();
      
      new string GetState_Identifier();
      
      new string GetState_DescriptorString();
      
      new string GetState_DetailString();
      
      new string GetState_UniqueId();
      
      new string GetState_Handle();
      
      /// <summary>
      /// In marks the string as input only: a BSTR is built for the call, and nothing is copied
      /// back afterwards.
      /// </summary>
      new void SetState_UniqueID([In()] string argValue);
      
      new ushort GetState_Index();
      
      new void SetState_Index(ushort argIndex);
      
      new int GetState_UnionIndex();
      
      new void SetState_UnionIndex(int argValue);
      
      new TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
      
      new int GetState_ReliefConductorWidth();
      
      new int GetState_ReliefEntries();
      
      new int GetState_ReliefAirGap();
      
      new int GetState_PasteMaskExpansion();
      
      new int GetState_SolderMaskExpansion();
      
      new int GetState_PowerPlaneClearance();
      
      new int GetState_PowerPlaneReliefExpansion();
      
      [return: MarshalAs(UnmanagedType.Interface)]
      new IPCB_Net GetState_Net();
      
      [return: MarshalAs(UnmanagedType.Interface)]
      new IPCB_Component GetState_Component();
      
      [return: MarshalAs(UnmanagedType.Interface)]
      new IPCB_Polygon GetState_Polygon();
      
      [return: MarshalAs(UnmanagedType.Interface)]
      new IPCB_Coordinate GetState_Coordinate();
      
      [return: MarshalAs(UnmanagedType.Interface)]
      new IPCB_Dimension GetState_Dimension();
      
      new TViewableObjectID GetState_ViewableObjectID();
      
      new void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
      
      new void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
      
      new void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
      
      new void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
      
      new void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
      
      /// <summary>
      /// The returned IntPtr is a raw native address. The runtime does no reference counting or
      /// lifetime tracking for it, so it is meaningful only while the native object is alive and
      /// must not be treated as a managed object.
      /// </summary>
      new IntPtr I_ObjectAddress();
      
      /// <summary>
      /// TCoordRect is returned by value as a struct, so its managed layout must match the native
      /// layout field for field, or the coordinates are read from the wrong offsets.
      /// </summary>
      new Basic.TCoordRect BoundingRectangle();
      
      new Basic.TCoordRect BoundingRectangleForSelection();
      
      new Basic.TCoordRect BoundingRectangleForPainting();
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool IsHidden();
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool IsFreePrimitive();
      
      /// <summary>
      /// The file-format version is an enum passed by value as its underlying integer, so its
      /// member values must match the native enumeration.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      new bool IsSaveable(TAdvPCBFileFormatVersion argVer);
      
      /// <summary>
      /// The two integers are passed by value as raw 32-bit values with no unit conversion on the
      /// managed side.
      /// </summary>
      new void MoveByXY(int argX, int argY);
      
      new void MoveToXY(int argX, int argY);
      
      new void RotateBy(double argngle);
      
      new void FlipXY(int argxis, TMirrorOperation argMirrOp);
      
      new void Mirror(int argxis, TMirrorOperation argMirrOp);
      
      new void SwapLayerPairs();
      
      new void GraphicallyInvalidate();
      
      new void BeginModify();
      
      new void EndModify();
      
      new void CancelModify();
      
      /// <summary>
      /// A StringBuilder marshalled as LPWStr becomes a caller-allocated UTF-16 buffer that native
      /// code writes into, and the text is copied back into the builder after the call. The
      /// builder's Capacity sets the buffer size, so it must be large enough before the call.
      /// </summary>
      new void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
      
      new int RequiredParamterSpace();
      
      new void SetState_V7Layer(Basic.TV7_Layer argL);
      
      new Basic.TV7_Layer GetState_V7Layer();
      
      new Basic.TCoordRect BoundingRectangleChildren();
      
      [return: MarshalAs(UnmanagedType.Interface)]
      new IPCB_Primitive Replicate();
      
      /// <summary>
      /// Apart from the one-byte bool, every argument is passed by value as a raw unsigned, float
      /// or int value with no conversion. Their order here must therefore match the native
      /// parameter order exactly.
      /// </summary>
      new void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
      
      new string GetState_Scope1Expression();
      
      new string GetState_Scope2Expression();
      
      new TRuleKind GetState_RuleKind();
      
      new TNetScope GetState_NetScope();
      
      new TRuleLayerKind GetState_LayerKind();
      
      new string GetState_Comment();
      
      new string GetState_Name();
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_DRCEnabled();
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool GetState_DefinedByLogicalDocument();
      
      /// <summary>
      /// Scope expressions are sent as BSTR strings. This interface keeps no state of its own, so
      /// each setter and getter goes straight to the native object.
      /// </summary>
      new void SetState_Scope1Expression([In()] string argValue);
      
      new void SetState_Scope2Expression([In()] string argValue);
      
      new void SetState_RuleKind(TRuleKind argValue);
      
      new void SetState_NetScope(TNetScope argValue);
      
      new void SetState_LayerKind(TRuleLayerKind argValue);
      
      /// <summary>
      /// A string passed by value is marshalled as input only whether or not it carries [In()], so
      /// this call behaves the same way as the setters that do.
      /// </summary>
      new void SetState_Comment(string argValue);
      
      new void SetState_Name(string argValue);
      
      new void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      new void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
      
      new ushort Priority();
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool ScopeKindIsValid(TScopeKind argScopeKind);
      
      /// <summary>
      /// Both scope checks take another primitive as an interface pointer and return a one-byte
      /// bool. Any object passed must be a COM-visible implementation of that interface.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      new bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
      
      new int GetState_CollisionExpansion();
      
      new string GetState_DataSummaryString();
      
      new string GetState_ShortDescriptorString();
      
      new string GetState_ScopeDescriptorString();
      
      new string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);
      
      /// <summary>
      /// Two overloads share this name. C# picks one by its arguments, but on the native side they
      /// are distinct slots in the order declared here, so the overload taking a violation list
      /// must stay after this one.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      new IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
      
      /// <summary>
      /// The list is passed as an interface pointer rather than copied, so any entries native code
      /// adds to it are visible through the same list object after the call returns.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      new bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
      
      [return: MarshalAs(UnmanagedType.I1)]
      new bool IsUnary();
      
      new void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
      
      new string GetWhatsThisHelpString();
      
      /// <summary>
      /// The Limit getter and setter are the only members declared without new, and they take the
      /// last two slots after all redeclared members. Any further members must go below them so
      /// that existing slots keep their positions.
      /// </summary>
      new int GetState_Limit();
      
      /// <summary>
      /// The value crosses as a plain 32-bit integer, with no range or sign check on the managed
      /// side.
      /// </summary>
      new void SetState_Limit(int argValue);
   }
}
