#pragma warning disable CS1591
using System;
using System.Runtime.InteropServices;
using System.Text;
using Basic;
using RT_PCB;

namespace PCBInterfaces
{
    /// <summary>
    /// The Guid is the interface identifier the runtime passes to QueryInterface when a COM object
    /// is cast to this type, so changing it makes such casts fail. InterfaceIsIUnknown means the
    /// slots start right after the three IUnknown methods and no IDispatch slots are assumed. .NET
    /// does not flatten inherited COM interface members into this vtable, which is why the base
    /// primitive members are declared again here.
    /// </summary>
    [ComVisible( true )]
    [InterfaceType( ComInterfaceType.InterfaceIsIUnknown )]
    [Guid( "2C45A31A-091B-4C8C-A811-A28B9AD4FF68" )]
    public interface IPCB_DrillTableSU : IPCB_Primitive
    {
        /// <summary>
        /// Returned interface pointers come back as runtime callable wrappers, and a null native
        /// pointer yields null, so callers must check the result before using it.
        /// </summary>
        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// I1 marshals the result as a single byte. Without it the default four-byte Win32 BOOL
        /// would be read, which would pick up unrelated bits from the return value.
        /// </summary>
        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Selected();

        void SetState_Selected( [MarshalAs( UnmanagedType.I1 )] bool argb );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute( [MarshalAs( UnmanagedType.I1 )] bool argb );

        /// <summary>
        /// The index is passed as a plain 32-bit value with no managed range check, so any bounds
        /// on it are left to the native side.
        /// </summary>
        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_InSelectionMemory( int argIndex );

        void SetState_InSelectionMemory( int argIndex, [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Enabled();

        void SetState_Enabled( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Enabled_Direct();

        void SetState_Enabled_Direct( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Enabled_vNet();

        void SetState_Enabled_vNet( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Enabled_vPolygon();

        void SetState_Enabled_vPolygon( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Enabled_vComponent();

        void SetState_Enabled_vComponent( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Enabled_vCoordinate();

        void SetState_Enabled_vCoordinate( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Enabled_vDimension();

        void SetState_Enabled_vDimension( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Used();

        void SetState_Used( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_DRCError();

        void SetState_DRCError( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_MiscFlag1();

        void SetState_MiscFlag1( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_MiscFlag2();

        void SetState_MiscFlag2( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_MiscFlag3();

        void SetState_MiscFlag3( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_EnableDraw();

        void SetState_EnableDraw( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_Moveable();

        void SetState_Moveable( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_UserRouted();

        void SetState_UserRouted( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_TearDrop();

        void SetState_TearDrop( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsTenting();

        void SetState_IsTenting( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsTenting_Top();

        void SetState_IsTenting_Top( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsTenting_Bottom();

        void SetState_IsTenting_Bottom( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsTestPoint_Top();

        void SetState_IsTestPoint_Top( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsTestPoint_Bottom();

        void SetState_IsTestPoint_Bottom( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsAssyTestPoint_Top();

        void SetState_IsAssyTestPoint_Top( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsAssyTestPoint_Bottom();

        void SetState_IsAssyTestPoint_Bottom( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsKeepout();

        void SetState_IsKeepout( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_AllowGlobalEdit();

        void SetState_AllowGlobalEdit( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_PolygonOutline();

        void SetState_PolygonOutline( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_InBoard();

        void SetState_InBoard( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_InPolygon();

        void SetState_InPolygon( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_InComponent();

        void SetState_InComponent( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_InNet();

        void SetState_InNet( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_InCoordinate();

        void SetState_InCoordinate( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_InDimension();

        void SetState_InDimension( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_DrawAsPreview();

        void SetState_DrawAsPreview( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// Getters and setters occupy separate slots. Inserting a member anywhere in this list
        /// shifts every later slot, so calls would land on the wrong native method.
        /// </summary>
        void SetState_Board( [MarshalAs( UnmanagedType.Interface )] IPCB_Board argBoard );

        void SetState_Layer( TV6_Layer argLayer );

        /// <summary>
        /// With no MarshalAs, a string return in a COM interface is marshaled as a BSTR, which the
        /// marshaler converts to a managed string and then frees.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] makes the string one-way: the native side receives a BSTR copy, and any changes it
        /// makes are not copied back.
        /// </summary>
        void SetState_UniqueID( [In] string argValue );

        /// <summary>
        /// The index is a 16-bit unsigned value, so it ranges from 0 to 65535. A larger managed
        /// number has to be cast down by the caller and loses its high bits, so 70000 arrives as
        /// 4464.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index( ushort argIndex );

        int GetState_UnionIndex();

        void SetState_UnionIndex( int argValue );

        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        int GetState_ReliefConductorWidth();

        int GetState_ReliefEntries();

        int GetState_ReliefAirGap();

        int GetState_PasteMaskExpansion();

        int GetState_SolderMaskExpansion();

        int GetState_PowerPlaneClearance();

        int GetState_PowerPlaneReliefExpansion();

        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_Net GetState_Net();

        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_Component GetState_Component();

        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_Polygon GetState_Polygon();

        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_Coordinate GetState_Coordinate();

        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_Dimension GetState_Dimension();

        TViewableObjectID GetState_ViewableObjectID();

        void SetState_Net( [MarshalAs( UnmanagedType.Interface )] IPCB_Net argValue );

        void SetState_Component( [MarshalAs( UnmanagedType.Interface )] IPCB_Component argValue );

        void SetState_Polygon( [MarshalAs( UnmanagedType.Interface )] IPCB_Polygon argValue );

        void SetState_Coordinate( [MarshalAs( UnmanagedType.Interface )] IPCB_Coordinate argValue );

        void SetState_Dimension( [MarshalAs( UnmanagedType.Interface )] IPCB_Dimension argValue );

        /// <summary>
        /// The address comes back as a raw IntPtr that the garbage collector does not track. It
        /// carries no reference count and stays meaningful only while the native object exists.
        /// </summary>
        IntPtr I_ObjectAddress();

        TCoordRect BoundingRectangle();

        TCoordRect BoundingRectangleForSelection();

        TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs( UnmanagedType.I1 )]
        bool IsHidden();

        [return: MarshalAs( UnmanagedType.I1 )]
        bool IsFreePrimitive();

        [return: MarshalAs( UnmanagedType.I1 )]
        bool IsSaveable( TAdvPCBFileFormatVersion argVer );

        /// <summary>
        /// Coordinates are passed as 32-bit signed integers in whatever units the native object
        /// uses, and no conversion happens on the managed side.
        /// </summary>
        void MoveByXY( int argX, int argY );

        void MoveToXY( int argX, int argY );

        void RotateBy( double argngle );

        void FlipXY( int argxis, TMirrorOperation argMirrOp );

        void Mirror( int argxis, TMirrorOperation argMirrOp );

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        /// <summary>
        /// BeginModify, EndModify and CancelModify are three independent slots, and nothing in this
        /// interface makes callers use them in pairs.
        /// </summary>
        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// LPWStr on a StringBuilder passes a writable UTF-16 buffer sized by the builder's
        /// capacity. After the call, the marshaler copies back what the callee wrote, up to the
        /// first null, so the caller must give the builder enough capacity beforehand.
        /// </summary>
        void Export_ToParameters( [MarshalAs( UnmanagedType.LPWStr )] StringBuilder argParams );

        int RequiredParamterSpace();

        void SetState_V7Layer( TV7_Layer argL );

        TV7_Layer GetState_V7Layer();

        TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// Replicate returns the base primitive interface. Code that needs members of this
        /// interface must cast the result, and that cast runs a QueryInterface with the Guid above.
        /// </summary>
        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_Primitive Replicate();

        /// <summary>
        /// Eight arguments are passed in declared order: a one-byte bool, an unsigned 32-bit color,
        /// a float, two ints, then three floats. Their types and order must match the native
        /// signature exactly, because nothing checks them at run time.
        /// </summary>
        void SetState_Preview( [MarshalAs( UnmanagedType.I1 )] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ );

        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_Text GetState_UseFont();

        int GetState_LineWidth();

        /// <summary>
        /// Enum-typed returns pass as the enum's underlying integer, so a value outside the
        /// declared members still arrives, just without a name.
        /// </summary>
        TDrillSymbol GetState_DrillSymbolKind();

        THoleSortOrder GetState_SortOrder();

        int GetState_SymbolSize();

        void SetState_DrillSymbolKind( TDrillSymbol argValue );

        void SetState_LineWidth( int argValue );

        void SetState_SortOrder( THoleSortOrder argValue );

        void SetState_SymbolSize( int argValue );

        void Invalidate();

        /// <summary>
        /// The result is marshaled as a single byte, as with the other boolean returns.
        /// </summary>
        [return: MarshalAs( UnmanagedType.I1 )]
        bool ConfigureDrillSymbols();

        TDrillTableStyle GetState_DrillTableStyle();

        void SetState_DrillTableStyle( TDrillTableStyle argValue );

        int GetState_LayerPairIndex();

        void SetState_LayerPairIndex( int argValue );

        int GetState_X1Location();

        void SetState_X1Location( int argValue );

        int GetState_Y1Location();

        void SetState_Y1Location( int argValue );

        /// <summary>
        /// The rotation is read and written as a 64-bit double, the same type RotateBy takes.
        /// </summary>
        double GetState_Rotation();

        void SetState_Rotation( double argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_IncludeTotal();

        void SetState_IncludeTotal( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        TSmartUnionAlignmentType GetState_Alignment();

        void SetState_Alignment( TSmartUnionAlignmentType argValue );

        TUnit GetState_PrimaryUnits();

        void SetState_PrimaryUnits( TUnit argValue );

        [return: MarshalAs( UnmanagedType.I1 )]
        bool GetState_UseSecondaryUnits();

        void SetState_UseSecondaryUnits( [MarshalAs( UnmanagedType.I1 )] bool argValue );

        int GetState_ImperialPrec();

        void SetState_ImperialPrec( int argValue );

        int GetState_MetricPrec();

        void SetState_MetricPrec( int argValue );

        /// <summary>
        /// The columns come back as another interface wrapper, or as null when the native side
        /// returns no pointer.
        /// </summary>
        [return: MarshalAs( UnmanagedType.Interface )]
        IPCB_DrillTableColumns GetState_Columns();

        /// <summary>
        /// This is the last slot. New members must be appended after it so that existing slot
        /// positions keep matching the native vtable.
        /// </summary>
        [return: MarshalAs( UnmanagedType.I1 )]
        bool ConfigureDrillTable();
    }
}
#pragma warning restore CS1591
