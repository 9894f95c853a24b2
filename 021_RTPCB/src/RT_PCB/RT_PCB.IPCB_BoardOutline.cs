/*
 * Declares the COM interface through which managed code reaches a native board-outline object,
 * calling it by fixed vtable slot rather than by name. Each call crosses interop marshaling:
 * booleans travel as single bytes, object references as COM interface pointers, strings as
 * wide-character data, and structs and numbers by value. The members cover object state getters
 * and setters, geometry and transform operations, child-primitive access, pour settings, and
 * region, split-line and bending-line queries. The native object is found only by slot position,
 * so the declaration order of every member here is part of the contract.
 */
using System;
using System.Text;
using Basic;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// InterfaceIsIUnknown makes this an early-bound vtable interface with no IDispatch, so
    /// late-bound name lookup cannot reach these methods. The GUID is the interface identifier used
    /// when the native object is queried for this interface. Inserting, removing or reordering any
    /// member below shifts every later slot and makes calls land on the wrong native method.
    /// Interop lays out only the members a C# interface declares itself, not inherited ones, so the
    /// full slot sequence has to be spelled out here even though base interfaces are listed.
    /// </summary>
    [ComVisible(true), System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.GuidAttribute("5C5830E7-6413-4F9C-81D9-B5A282D86A2F")]
    public interface IPCB_BoardOutline : IPCB_Polygon, IPCB_Group, IPCB_Primitive
    {

        /// <summary>
        /// Marshaled as a COM interface pointer, so the caller receives a runtime callable wrapper
        /// around the native board object rather than a managed copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 passes the bool as one byte; without it the marshaler would default to
        /// a four-byte Win32 BOOL and read or write the wrong width on the native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        /// <summary>
        /// The parameter carries the same one-byte layout as the getter, so both directions agree
        /// on the width of the flag.
        /// </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1)]
			bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)]
			bool argb);

        /// <summary>
        /// argIndex is passed through as a plain 32-bit int; nothing on the managed side bounds it
        /// before the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();

        void SetState_Enabled([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();

        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();

        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();

        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();

        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();

        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();

        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();

        void SetState_Used([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();

        void SetState_DRCError([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();

        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();

        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();

        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();

        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();

        void SetState_Moveable([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();

        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();

        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();

        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();

        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();

        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();

        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();

        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();

        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();

        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();

        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();

        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();

        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();

        void SetState_InBoard([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();

        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();

        void SetState_InComponent([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();

        void SetState_InNet([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();

        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();

        void SetState_InDimension([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();

        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        /// <summary>
        /// Only a getter is declared for this flag, so through this interface it is read-only,
        /// unlike the paired flags above.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        void SetState_Board([MarshalAs(UnmanagedType.Interface)]
			IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] marshals the string one way only, so any change the callee makes to the buffer is
        /// not copied back to the caller.
        /// </summary>
        void SetState_UniqueID([In]
			string argValue);

        /// <summary>
        /// The index is an unsigned 16-bit value, so it spans 0 to 65535 and cannot be negative.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index(ushort argIndex);

        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);

        /// <summary>
        /// These plane and mask settings have getters only in this interface; there is no matching
        /// setter among the declared members.
        /// </summary>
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

        void SetState_Net([MarshalAs(UnmanagedType.Interface)]
			IPCB_Net argValue);

        void SetState_Component([MarshalAs(UnmanagedType.Interface)]
			IPCB_Component argValue);

        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)]
			IPCB_Polygon argValue);

        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)]
			IPCB_Coordinate argValue);

        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)]
			IPCB_Dimension argValue);

        /// <summary>
        /// Returned as a bare IntPtr, which the marshaler neither wraps nor reference-counts, so
        /// the value carries no lifetime of its own.
        /// </summary>
        IntPtr I_ObjectAddress();

        TCoordRect BoundingRectangle();

        TCoordRect BoundingRectangleForSelection();

        TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        /// <summary>
        /// The result depends on the file format version passed in, so one object can answer
        /// differently for different target versions.
        /// </summary>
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
        /// A StringBuilder marshaled as LPWStr is handed to the callee as a wide-character buffer
        /// sized from the builder's capacity, and the text written into it is copied back, so the
        /// capacity must be large enough before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)]
			StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(TV7_Layer argL);

        TV7_Layer GetState_V7Layer();

        TCoordRect BoundingRectangleChildren();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// Eight arguments are passed by value in this exact order with the first as a one-byte
        /// bool; reordering or retyping any of them changes what the native side reads.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)]
			bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        int GetState_XLocation();

        int GetState_YLocation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PrimitiveLock();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_LayerUsed(TV6_Layer argL);

        void SetState_XLocation(int argX);

        void SetState_YLocation(int argY);

        void SetState_PrimitiveLock([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_LayerUsed(TV6_Layer argL, [MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void FreePrimitives();

        /// <summary>
        /// A child is fetched by position together with an object-id argument; the index is not
        /// checked on the managed side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

        int GetPrimitiveCount(TObjectSet argObjectSet);

        /// <summary>
        /// Takes no arguments and reports its outcome only through the returned one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool FastSetState_XSizeYSize();

        void SetState_LayersUsedArray();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GroupIterator GroupIterator_Create();

        /// <summary>
        /// Passed by ref, so the interface reference is marshaled both in and out and the call may
        /// overwrite the caller's variable.
        /// </summary>
        void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)]
			ref IPCB_GroupIterator argIterator);

        void AddPCBObject([MarshalAs(UnmanagedType.Interface)]
			IPCB_Primitive argPCBObject);

        void RemovePCBObject([MarshalAs(UnmanagedType.Interface)]
			IPCB_Primitive argPCBObject);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive ReplicateWithChildren();

        double GetState_AreaSize();

        TPolygonType GetState_PolygonType();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RemoveDead();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseOctagons();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AvoidObsticles();

        TPolygonPourOver GetState_PourOver();

        int GetState_Grid();

        int GetState_TrackSize();

        int GetState_MinTrack();

        int GetState_PointCount();

        /// <summary>
        /// Segments are read one at a time by index and returned as a TPolySegment struct by value;
        /// argI is not bounded here.
        /// </summary>
        TPolySegment GetState_Segments(int argI);

        TPolyHatchStyle GetState_PolyHatchStyle();

        int GetState_BorderWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ExpandOutline();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RemoveIslandsByArea();

        double GetState_IslandAreaThreshold();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RemoveNarrowNecks();

        int GetState_NeckWidthThreshold();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ClipAcuteCorners();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MitreCorners();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawRemovedNecks();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawRemovedIslands();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawDeadCopper();

        int GetState_ArcApproximation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IgnoreViolations();

        int GetState_PourIndex();

        void SetState_AreaSize(double argValue);

        void SetState_PolygonType(TPolygonType argValue);

        void SetState_RemoveDead([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_UseOctagons([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_AvoidObsticles([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_PourOver(TPolygonPourOver argValue);

        void SetState_Grid(int argValue);

        void SetState_TrackSize(int argValue);

        void SetState_MinTrack(int argValue);

        void SetState_PointCount(int argValue);

        /// <summary>
        /// Writes one segment at a time by index; the point count is set through a separate call,
        /// so the two are not updated together by this interface.
        /// </summary>
        void SetState_Segments(int argI, TPolySegment argValue);

        void SetState_PolyHatchStyle(TPolyHatchStyle argValue);

        void SetState_BorderWidth(int argValue);

        void SetState_ExpandOutline([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_RemoveIslandsByArea([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_IslandAreaThreshold(double argValue);

        void SetState_RemoveNarrowNecks([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_NeckWidthThreshold(int argValue);

        void SetState_ClipAcuteCorners([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_MitreCorners([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_DrawRemovedNecks([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_DrawRemovedIslands([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_DrawDeadCopper([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_ArcApproximation(int argValue);

        void SetState_IgnoreViolations([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_PourIndex(int argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_HitPrimitive([MarshalAs(UnmanagedType.Interface)]
			IPCB_Primitive argPrimitive);

        [return: MarshalAs(UnmanagedType.I1)]
        bool PrimitiveInsidePoly([MarshalAs(UnmanagedType.Interface)]
			IPCB_Primitive argPrimitive);

        /// <summary>
        /// Holds a slot of its own, separate from the later Rebuild_IPCB_BoardOutline, even though
        /// both take no arguments and return nothing.
        /// </summary>
        void Rebuild();

        /// <summary>
        /// The suffix keeps this name distinct from SetState_XSizeYSize declared earlier with the
        /// same signature, which C# would otherwise reject as a duplicate member while the native
        /// object still exposes two slots.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize_IPCB_Polygon();

        void SetState_CopperPourInvalid();

        void SetState_CopperPourValid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CopperPourInvalid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InRepour();

        void CopperPourValidate();

        [return: MarshalAs(UnmanagedType.I1)]
        bool AcceptsLayer(TV6_Layer argLayer);

        [return: MarshalAs(UnmanagedType.I1)]
        bool PointInPolygon(int argHitX, int argHitY);

        /// <summary>
        /// A separate slot from BoundingRectangle with the same return type; the name is used as it
        /// stands.
        /// </summary>
        TCoordRect xBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_StrictHitTest(int argHitX, int argHitY);

        void GrowPolyshape(int argDist);

        void RotateAroundXY(int argX, int argY, double argngle);

        string GetState_Name();

        void SetState_Name(string argName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Poured();

        void SetState_Poured([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AutoGenerateName();

        void SetState_AutoGenerateName([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        void SetState_AutoNameInvalidate();

        string GetDefaultName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ArcPourMode();

        void SetState_ArcPourMode([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OptimalVoidRotation();

        void SetState_OptimalVoidRotation([MarshalAs(UnmanagedType.I1)]
			bool argValue);

        /// <summary>
        /// Same signature as GetState_HitPrimitive declared above; the suffix lets both slots exist
        /// in one C# interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_HitPrimitive_IPCB_BoardOutline([MarshalAs(UnmanagedType.Interface)]
			IPCB_Primitive argPrimitive);

        /// <summary>
        /// Same signature as Rebuild declared earlier; the suffix gives this slot a distinct C#
        /// name while keeping both in vtable order.
        /// </summary>
        void Rebuild_IPCB_BoardOutline();

        void Validate();

        void Invalidate();

        void InvalidatePlane(TV6_Layer argLayer);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon BoardOutline_GeometricPolygon();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GeometricPolygon BuildFromObjects_ReturnGeometricPolygon(TV7_Layer argLayer);

        /// <summary>
        /// Each of the three flags is marshaled as its own one-byte bool, and they are positional,
        /// so swapping two arguments silently changes which option is enabled.
        /// </summary>
        void RebuildRegion([MarshalAs(UnmanagedType.I1)]
			bool argUseCutouts, [MarshalAs(UnmanagedType.I1)]
			bool argUseEmbeddedBoardCutouts, [MarshalAs(UnmanagedType.I1)]
			bool argUseRouteToolLayer);

        /// <summary>
        /// Returns a COM interface pointer for the clip result; both flags are one-byte bools
        /// passed in this order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PolyRegShapesClipResult ClipWithPolyRegShapes([MarshalAs(UnmanagedType.I1)]
			bool argUseHolesFromViaPad, [MarshalAs(UnmanagedType.I1)]
			bool argUseEmbedded);

        int GetState_SplitLineCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_SplitBoardRegionLine GetState_SplitLine(int argIndex);

        /// <summary>
        /// Both points are passed as structs by value and marked [In], so the callee's view of them
        /// is never copied back; the new split line comes back as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_SplitBoardRegionLine CreateSplitLine([In]
			TCoordPoint argFromPoint, [In]
			TCoordPoint argToPoint);

        void DeleteSplitLine([MarshalAs(UnmanagedType.Interface)]
			IPCB_SplitBoardRegionLine argSplitLine);

        /// <summary>
        /// Bending lines are exposed as a count plus index-based access, with the index passed
        /// unchecked to GetState_BendingLine.
        /// </summary>
        int GetState_BendingLinesCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_BendingLine GetState_BendingLine(int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_BendingLine GetState_SelectedBendingLine();

        /// <summary>
        /// [In] with Interface marshaling passes the bending line's interface pointer to the callee
        /// without writing any replacement back into the caller's variable.
        /// </summary>
        void SetState_SelectedBendingLine([In, MarshalAs(UnmanagedType.Interface)]
			IPCB_BendingLine argValue);

        /// <summary>
        /// Returns nothing; whatever it finds is not handed back through this call.
        /// </summary>
        void FindIntersectedRegions([MarshalAs(UnmanagedType.Interface)]
			IPCB_BendingLine argBendingLine);

        /// <summary>
        /// IntersectedRegionsCount and GetState_IntersectedRegionName take no bending line, so what
        /// they report depends on state held by the native object rather than on anything passed to
        /// them.
        /// </summary>
        int IntersectedRegionsCount();

        /// <summary>
        /// Returned as a BSTR, which is also the default for the other unattributed string members
        /// of this COM interface; the marshaler converts it to a managed string and frees the
        /// native copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IntersectedRegionName(int argIndex);

        /// <summary>
        /// Takes no arguments, so it acts on the board regions as a whole rather than on a single
        /// region or layer.
        /// </summary>
        void InvalidateBoardRegions();
    }
}
