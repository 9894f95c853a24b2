/*
 * Declares a COM interface through which managed code reads and changes a native polygon object.
 * It covers the object's flags, layer, links to its board, net and other owners, its outline
 * segments and its pour settings, along with methods that move, rebuild and hit-test it. Every
 * call goes through a COM interface pointer. The order in which members are declared fixes the
 * vtable slot each call uses, and the MarshalAs attributes fix how wide each value is when it
 * crosses to native code. Related objects such as the board, net, component and iterators are
 * passed as COM interface pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    using System.Text;
    using Basic;

    /// <summary>
    /// The Guid is the interface ID used when the runtime queries the native object for this
    /// interface, so changing it breaks the binding. InterfaceIsIUnknown means the slots declared
    /// here come straight after the three IUnknown slots, with no IDispatch, so late-bound callers
    /// cannot use this interface. No member has PreserveSig, so each native method is treated as
    /// returning an HRESULT: a failing HRESULT is thrown as an exception, and the declared return
    /// value comes back through a hidden out parameter.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6E712769-399A-4D6A-89BF-622CD3BF0435")]
    public interface IPCB_Polygon : IPCB_Group, IPCB_Primitive
    {
        /// <summary>
        /// A returned interface pointer is wrapped in a runtime callable wrapper, so the native
        /// reference is released when the wrapper is released or collected, not when the caller
        /// stops using it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// In a COM interface the default marshalling for bool is a 2-byte VARIANT_BOOL. The I1
        /// attribute here, and on every bool in this interface, makes it a single byte instead,
        /// where zero reads as false and any nonzero value reads as true. Removing the attribute
        /// would make the native and managed sides disagree on the width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        /// <summary>
        /// Set-side bools are also passed as one byte; true is sent as 1 and false as 0.
        /// </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        // Boolean properties.
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// This flag is addressed by an index. A get and a set reach the same flag only when they
        /// pass the same argIndex.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        /// <summary>
        /// The index comes first and the value second, matching the native parameter order.
        /// Swapping them would still compile, because the types differ only in marshalling, but the
        /// call would go wrong.
        /// </summary>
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
        /// Passing null sends a null interface pointer. Any other managed reference must be a COM
        /// object, or one the runtime can expose as an IPCB_Board pointer.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        //Get only.
        string GetState_ObjectIDString();

        /// <summary>
        /// With no MarshalAs attribute, a returned string is marshalled as a BSTR. The runtime
        /// copies it into a managed string and frees the native copy, and a null BSTR comes back as
        /// null.
        /// </summary>
        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();
        /// <summary>
        /// argValue is sent in only, as a BSTR. A null managed string arrives as a null BSTR, and
        /// any change the callee makes to its buffer is not copied back.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        // Integers.
        ushort GetState_Index();

        /// <summary>
        /// Index is an unsigned 16-bit value, so only 0 through 65535 can be sent. Casting a larger
        /// int to ushort silently wraps it, for example 65536 becomes 0.
        /// </summary>
        void SetState_Index(ushort argIndex);

        /// <summary>
        /// UnionIndex is a full 32-bit signed int, unlike the 16-bit Index above, so the two values
        /// are not interchangeable.
        /// </summary>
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
        /// Any of these owner getters may hand back a wrapper around an interface pointer. A null
        /// pointer comes back as a null reference.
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

        // Set the actual net.
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        /// <summary>
        /// These owner setters take interface pointers in the same way as SetState_Net; null is
        /// sent as a null pointer.
        /// </summary>
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        /// <summary>
        /// The returned value is pointer-sized, so its width follows whether the process is 32-bit
        /// or 64-bit. The runtime does nothing to keep the object at that address alive.
        /// </summary>
        IntPtr I_ObjectAddress();
        // Methods.
        TCoordRect BoundingRectangle();
        /// <summary>
        /// Struct returns such as TCoordRect are filled through a hidden return pointer. Their
        /// managed layout must match the native one field for field.
        /// </summary>
        TCoordRect BoundingRectangleForSelection();
        TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        /// <summary>
        /// The enum is passed as its underlying integer, so the managed enum values must match the
        /// native numbering.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        /// <summary>
        /// The angle is sent as an 8-byte double. The unit is whatever the native method expects;
        /// nothing here converts it.
        /// </summary>
        void RotateBy(double argngle);

        /// <summary>
        /// argxis is an int coordinate and argMirrOp an enum passed by value. FlipXY and Mirror
        /// share this signature, so a caller can mix them up without any compile error.
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// With LPWStr, the StringBuilder is marshalled as a UTF-16 buffer whose size comes from
        /// its Capacity. The callee can write only that many characters, and the runtime copies the
        /// text back into the builder after the call, so set Capacity before calling.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        int RequiredParamterSpace();


        void SetState_V7Layer(TV7_Layer argL);

        TV7_Layer GetState_V7Layer();

        TCoordRect BoundingRectangleChildren();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// Each argument is passed by value in exactly this order and these widths: a one-byte
        /// bool, an unsigned 32-bit argColor, 32-bit floats and 32-bit ints. A change to any type
        /// or position shifts every argument after it.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, UInt32 argColor, float argOpacity, int argz,
      int argHeight, float argsx, float argsy, float argSZ);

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

        /// <summary>
        /// argI is a plain 32-bit index. It is used together with argObjectId to choose the
        /// returned child, which comes back as a wrapped interface pointer or null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetPrimitiveAt(int argI, TObjectId argObjectId);

        /// <summary>
        /// The set argument is marshalled by value as its managed type defines, and the count comes
        /// back as a 32-bit int.
        /// </summary>
        int GetPrimitiveCount(TObjectSet argObjectSet);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();

        [return: MarshalAs(UnmanagedType.I1)]
        bool FastSetState_XSizeYSize();

        void SetState_LayersUsedArray();

        /// <summary>
        /// The iterator returned here is a separate COM object. It is what GroupIterator_Destroy
        /// accepts as its argument.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_GroupIterator GroupIterator_Create();

        /// <summary>
        /// The iterator is passed by reference, so the native side can overwrite the caller's
        /// variable, for example by setting it to null, and the caller sees that new value after
        /// the call.
        /// </summary>
        void GroupIterator_Destroy([MarshalAs(UnmanagedType.Interface)] ref IPCB_GroupIterator argIterator);

        /// <summary>
        /// Both AddPCBObject and RemovePCBObject take the child as an interface pointer. A managed
        /// reference is only usable here if it is a COM object or can be exposed as IPCB_Primitive.
        /// </summary>
        void AddPCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

        void RemovePCBObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPCBObject);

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
        /// Each segment comes back by value as a TPolySegment struct filled through a hidden return
        /// pointer. It is a copy, so changing it has no effect until it is passed to
        /// SetState_Segments.
        /// </summary>
        TPolySegment GetState_Segments(int argI);

        TPolyHatchStyle GetState_PolyHatchStyle();

        int GetState_BorderWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ExpandOutline();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_RemoveIslandsByArea();

        /// <summary>
        /// IslandAreaThreshold is a double, while NeckWidthThreshold below is an int, so the two
        /// thresholds use different numeric types across the boundary.
        /// </summary>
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

        /// <summary>
        /// The area is sent as an 8-byte double. Setters in this block take the same types as their
        /// getters, so for every flag pair the value read can be written back unchanged.
        /// </summary>
        void SetState_AreaSize(double argValue);

        void SetState_PolygonType(TPolygonType argValue);

        void SetState_RemoveDead([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UseOctagons([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_AvoidObsticles([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PourOver(TPolygonPourOver argValue);

        void SetState_Grid(int argValue);

        void SetState_TrackSize(int argValue);

        void SetState_MinTrack(int argValue);

        void SetState_PointCount(int argValue);

        /// <summary>
        /// The segment struct is passed by value at index argI. Its field layout must match the
        /// native struct, or the fields after the first mismatch are misread.
        /// </summary>
        void SetState_Segments(int argI, TPolySegment argValue);

        void SetState_PolyHatchStyle(TPolyHatchStyle argValue);

        void SetState_BorderWidth(int argValue);

        void SetState_ExpandOutline([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_RemoveIslandsByArea([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IslandAreaThreshold(double argValue);

        void SetState_RemoveNarrowNecks([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_NeckWidthThreshold(int argValue);

        void SetState_ClipAcuteCorners([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_MitreCorners([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DrawRemovedNecks([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DrawRemovedIslands([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DrawDeadCopper([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ArcApproximation(int argValue);

        void SetState_IgnoreViolations([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PourIndex(int argValue);

        /// <summary>
        /// Both hit tests take another primitive as an interface pointer and return their answer as
        /// a one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_HitPrimitive([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

        [return: MarshalAs(UnmanagedType.I1)]
        bool PrimitiveInsidePoly([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

        void Rebuild();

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

        /// <summary>
        /// Hit coordinates are 32-bit ints, in the same integer unit used by MoveToXY and the
        /// location getters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool PointInPolygon(int argHitX, int argHitY);

        TCoordRect xBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_StrictHitTest(int argHitX, int argHitY);

        void GrowPolyshape(int argDist);

        void RotateAroundXY(int argX, int argY, double argngle);

        /// <summary>
        /// The name comes back as a BSTR copied into a managed string. SetState_Name below sends
        /// its argument as a BSTR, because COM string parameters default to that form.
        /// </summary>
        string GetState_Name();

        void SetState_Name(string argName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Poured();

        void SetState_Poured([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AutoGenerateName();

        void SetState_AutoGenerateName([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_AutoNameInvalidate();

        string GetDefaultName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ArcPourMode();

        void SetState_ArcPourMode([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OptimalVoidRotation();

        /// <summary>
        /// This is the last vtable slot. New members must be added after it, because inserting one
        /// earlier moves every later call onto the wrong native method.
        /// </summary>
        void SetState_OptimalVoidRotation([MarshalAs(UnmanagedType.I1)] bool argValue);
    }
}
