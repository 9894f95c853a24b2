/*
 * Declares the COM interop contracts through which managed code reaches native board primitives.
 * IPCB_Primitive covers per-object state, geometry and editing, and IPCB_Primitive2 adds
 * mask-expansion and routing-width members under a separate IID. Further interfaces handle object
 * counts, named parameters and variants, parameter-list serialization and a printed-electronics
 * query. All are IUnknown-based, so the runtime binds each member by its position in the
 * declaration, not by name. Without PreserveSig, each native method returns an HRESULT: a failure
 * surfaces as a COMException, and the declared C# return value is the native trailing
 * out-parameter.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// IPCB_Primitive 接口
    /// </summary>
    [Guid("FCBF4527-C49F-4E82-815C-FE4D45DB88E3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPCB_Primitive
    {
        //属性
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Board GetState_Board();
        /// <summary>
        /// Members from here on occupy consecutive vtable slots after the first one. Inserting,
        /// removing or reordering any declaration shifts every later slot, and calls then land on
        /// the wrong native method with no compile-time error.
        /// </summary>
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();
        /// <summary>
        /// UnmanagedType.I1 marshals the flag as a single byte to match a one-byte native boolean.
        /// Without the attribute the default four-byte BOOL would be used and would no longer
        /// match. Every bool in these interfaces carries the attribute for this reason.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// argIndex passes through unchanged as a 32-bit int, and no range check happens on the
        /// managed side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InSelectionMemory(int argIndex);
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
        //通用状态标记
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Enabled();
        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Enabled_Direct();
        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Enabled_vNet();
        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Enabled_vPolygon();
        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Enabled_vComponent();
        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Enabled_vCoordinate();
        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Enabled_vDimension();
        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Used();
        void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_DRCError();
        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_MiscFlag1();
        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_MiscFlag2();
        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_MiscFlag3();
        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableDraw();
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Moveable();
        void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_UserRouted();
        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_TearDrop();
        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsTenting();
        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsTenting_Top();
        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsTenting_Bottom();
        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsTestPoint_Top();
        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsTestPoint_Bottom();
        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsAssyTestPoint_Top();
        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsAssyTestPoint_Bottom();
        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsKeepout();
        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_AllowGlobalEdit();
        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_PolygonOutline();
        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InBoard();
        void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InPolygon();
        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InComponent();
        void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InNet();
        void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InCoordinate();
        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InDimension();
        void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_DrawAsPreview();
        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsElectricalPrim();

        /// <summary>
        /// Board, net, component, polygon, coordinate and dimension links cross the boundary as COM
        /// interface pointers via UnmanagedType.Interface. A reference set here is therefore handed
        /// to native code rather than copied.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// Strings with no MarshalAs attribute use the COM interop default, a BSTR, which the
        /// marshaler converts to or from a managed string around each call.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// [In] makes the string input-only, so nothing native code does to it is copied back to
        /// the caller.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is an unsigned 16-bit value spanning 0 to 65535. A negative or larger int
        /// needs an explicit cast before it can reach SetState_Index.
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
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Net GetState_Net();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Component GetState_Component();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Polygon GetState_Polygon();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate GetState_Coordinate();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Dimension GetState_Dimension();
        TViewableObjectID GetState_ViewableObjectID ();
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
        //方法
        IntPtr I_ObjectAddress();
        /// <summary>
        /// The three bounding-rectangle queries share one signature, so swapping their order would
        /// silently exchange which rectangle a caller receives.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)] bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)] bool IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)] bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// Coordinates cross as plain 32-bit ints in whatever unit native code uses; no conversion
        /// happens on the managed side.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void RotateBy(double argngle);
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();
        void GraphicallyInvalidate();
        /// <summary>
        /// These three take no arguments and return nothing, so a failure in native code reaches
        /// the caller only as a COMException raised from the HRESULT.
        /// </summary>
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// With UnmanagedType.LPWStr, the StringBuilder is passed as a caller-allocated UTF-16
        /// buffer, and whatever native code writes is copied back. The native side sees only the
        /// builder's capacity, so the caller must make that capacity large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        /// <summary>
        /// The V7 layer accessors use Basic.TV7_Layer, a different type from the TV6_Layer taken by
        /// GetState_Layer and SetState_Layer, so values cannot be passed between the two pairs
        /// without conversion.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// Replicate returns a new interface pointer typed as IPCB_Primitive. Reaching
        /// IPCB_Primitive2 members on the copy requires a cast, which performs QueryInterface on
        /// the native object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Primitive Replicate(); //复制
        /// <summary>
        /// The eight arguments are marshaled by value in the declared order: a one-byte bool, a
        /// uint, a float, two ints and three floats. Reordering them would misalign every value
        /// after the change.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz,
            int argHeight, float argsx, float argsy, float argSZ);
    }
    /// <summary>
    /// IPCB_Primitive2 has its own IID and vtable. Its GetState_PasteMaskExpansion and
    /// GetState_SolderMaskExpansion therefore occupy slots separate from the same-named members of
    /// IPCB_Primitive, and they are reached only through a cast to this interface.
    /// </summary>
    [Guid("2A1F1642-4D24-47F2-AF1A-AB7B267F4CB0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPCB_Primitive2
    {
        int GetState_PasteMaskExpansion();
        /// <summary>
        /// Each expansion value has a matching TMaskExpansionMode getter and setter. Value and mode
        /// are separate calls, so setting one leaves the other as it was on the managed side.
        /// </summary>
        TMaskExpansionMode GetState_PasteMaskExpansionMode();
        int GetState_SolderMaskExpansion();
        TMaskExpansionMode GetState_SolderMaskExpansionMode();
        void SetState_PasteMaskExpansion(int argValue);
        void SetState_PasteMaskExpansionMode(TMaskExpansionMode argValue);
        void SetState_SolderMaskExpansion(int argValue);
        void SetState_SolderMaskExpansionMode(TMaskExpansionMode argValue);
        int GetState_RoutingMinWidth();
        int GetState_RoutingViaWidth();
        /// <summary>
        /// The mask layer is taken as Basic.TV7_Layer here, not the TV6_Layer used by
        /// IPCB_Primitive's layer accessors.
        /// </summary>
        int MaskExpansion(Basic.TV7_Layer argMaskLayer);
        [return: MarshalAs(UnmanagedType.I1)] bool HasMaskExpansion(Basic.TV7_Layer argMaskLayer);
        void Import_FromUser_PreProcess();
        void Import_FromUser_PostProcess();
    }

    [Guid("94A8EFEE-9BA9-441B-84A9-FF7162EC71C0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPCB_PrimitiveComparator
    {
        void DoNotUse_Compare_0();
        void DoNotUse_CompareGroup_1();
    }

    [Guid("2DD215F2-0A60-4E05-A648-20FE13BDB7D4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPCB_PrimitiveCounter
    {
        /// <summary>
        /// Every count comes back as an unsigned 32-bit value and is never negative. Mixing it into
        /// int arithmetic needs an explicit cast, and values above int.MaxValue would overflow an
        /// unchecked conversion.
        /// </summary>
        uint GetObjectCount(TObjectId argObjectId);
        uint GetCount(TObjectSet argObjectSet);
        uint GetHoleCount(TExtendedHoleType argHoleType);
        uint GetStringCount();
    }

    [Guid("6EFF3E4A-F2F2-47D3-A8E0-33711E45573D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPCB_PrimitiveParameters
    {
        /// <summary>
        /// Both add methods take the same [In] interface pointer, so the parameter object is handed
        /// one way to native code and no replacement reference is returned.
        /// </summary>
        void AddOrSetParameter([MarshalAs(UnmanagedType.Interface), In] IPCB_Parameter argParameter);
        void AddParameter([MarshalAs(UnmanagedType.Interface), In] IPCB_Parameter argParameter);
        int Count();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_ParameterList ExportToList();
        /// <summary>
        /// FindParameterByName and GetParameterByName have identical signatures, so a reordering
        /// between them would swap which native method each name calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Parameter FindParameterByName([In] string argName);
        TParameterAppurtenance GetAppurtenance();
        [return: MarshalAs(UnmanagedType.I1)] bool GetIsCurrentVariant();
        [return: MarshalAs(UnmanagedType.I1)] bool GetIsDefaultVariant();
        [return: MarshalAs(UnmanagedType.I1)] bool GetIsFullyInherited();
        [return: MarshalAs(UnmanagedType.I1)] bool GetIsFullyInheritedAllVariants();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Parameter GetParameterByIndex(int argIndex);
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Parameter GetParameterByName([In] string argName);
        string GetValueByName([In] string argName);
        string GetValueByNameDef([In] string argName, [In] string argDefault);
        int GetVariantCount();
        int GetVariantIndex();
        string GetVariantName();
        string GetVariantUniqueID();
        /// <summary>
        /// ImportFromList and ExportToList exchange whole parameter sets as an IPCB_ParameterList
        /// pointer rather than item by item.
        /// </summary>
        void ImportFromList([MarshalAs(UnmanagedType.Interface), In] IPCB_ParameterList argParameters);
        void NewValueByName([In] string argName, [In] string argValue);
        void RemoveAllParameters();
        void RemoveAllParametersAndVariants();
        void RemoveByIndex(int argIndex);
        void RemoveByName([In] string argName);
        void SetIsFullyInherited([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIsFullyInheritedAllVariants([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetOrNewValueByName([In] string argName, [In] string argValue);
        void SetParameter([In, MarshalAs(UnmanagedType.Interface)] IPCB_Parameter argParameter);
        void SetValueByName([In] string argName, [In] string argValue);
        void SwitchAppurtenance(TParameterAppurtenance argValue);
        void SwitchToCurrentVariant();
        void SwitchToDefaultVariant();
        void SwitchToVariantByIndex(int argIndex);
        void SwitchToVariantByName([In] string argVariantName);
        void SwitchToVariantByUniqueID([In] string argUniqueID);
        /// <summary>
        /// The Try members return their outcome as a one-byte bool. argValue is an out BSTR that
        /// the marshaler converts to a managed string after the call returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool TryGetValueByName([In] string argName, out string argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool TryNewValueByName([In] string argName, [In] string argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool TryRemoveByName([In] string argName);
        [return: MarshalAs(UnmanagedType.I1)] bool TrySetValueByName([In] string argName, [In] string argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool TrySwitchToNextVariant();
    }

    [Guid("2B48D469-F02E-45B6-9EA5-4AA68A146EEC"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPCB_PrimitiveSerialize
    {
        /// <summary>
        /// These take an interface from RT_ParameterList, not the IPCB_ParameterList used by
        /// IPCB_PrimitiveParameters, so a list from one API cannot be passed to the other.
        /// </summary>
        void ExportToParameters([MarshalAs(UnmanagedType.Interface)] RT_ParameterList.IParameterList argParameters);
        void ImportFromParameters([MarshalAs(UnmanagedType.Interface)] RT_ParameterList.IParameterList argParameters);
    }

    /// <summary>
    /// This interface has its own IID, so a primitive exposes these members only when
    /// QueryInterface for it succeeds. Casting a runtime-callable wrapper that lacks it throws
    /// InvalidCastException.
    /// </summary>
    [Guid("20DCB238-2A55-4336-AA09-687BE991E242"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
    public interface IPCB_PrintedElectronics
    {
        /// <summary>
        /// The result is an IPrintedElectronics interface pointer marshaled through
        /// UnmanagedType.Interface, returned separately from the one-byte IsPrintedElectronics
        /// flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPrintedElectronics GetPrintedElectronics();
        [return: MarshalAs(UnmanagedType.I1)] bool IsPrintedElectronics();
    }
}
