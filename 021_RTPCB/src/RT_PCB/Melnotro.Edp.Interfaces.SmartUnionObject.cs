/*
 * Declares the managed view of a native COM interface for a smart union primitive. It consists of
 * getter and setter pairs for flags, linked board objects, geometry and editing options, plus
 * operations that move, draw, register and break up the union. The interface derives from
 * IUnknown, so each member is reached through a fixed slot in the object's vtable, and the order
 * of the declarations below is part of the contract with the native side. The runtime adds no
 * slots for the listed base interfaces to this vtable, so a member is callable through this
 * interface only if it is declared here. Booleans cross the boundary as single bytes,
 * interface-typed values as COM interface pointers, and strings through the default COM string
 * marshalling.
 */
namespace RT_PCB {
    // Represents a smart union object.
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("25F5586E-09E2-4E2E-B9FF-E2BEBAA4799C")]
    public interface IPCB_SmartUnionObject : IPCB_SmartUnionPlaceHolder, IPCB_RectangularPrimitive, IPCB_Primitive {
        #region State Accessors

        /// <summary>
        /// This is the first slot after the three inherited IUnknown methods, and every later
        /// member's offset is counted from here. Inserting, removing or reordering any declaration
        /// in this interface shifts the slots of all members after it, and calls then land on the
        /// wrong native method.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        TObjectId GetState_ObjectID();

        /// <summary>
        /// The layer uses the TV6_Layer type here. The V7 layer accessors further down use
        /// Basic.TV7_Layer, a different type, so a value from one pair cannot be passed to the
        /// other without conversion.
        /// </summary>
        TV6_Layer GetState_Layer();

        /// <summary>
        /// The I1 marshalling makes native code see a one-byte boolean. A bool in a COM interface
        /// method otherwise defaults to a wider type, so dropping the attribute from any flag
        /// accessor here would misread the value that crosses the boundary.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selected();

        /// <summary>
        /// Like the other flag setters, this takes the value as a one-byte boolean and returns
        /// nothing. No success or failure status comes back to the caller.
        /// </summary>
        void SetState_Selected([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argb);

        /// <summary>
        /// The selection-memory flag is addressed by argIndex, a plain Int32 passed through
        /// unchanged. Nothing in the declaration limits its range, so which indices are accepted is
        /// decided on the native side.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(System.Int32 argIndex);

        void SetState_InSelectionMemory(System.Int32 argIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled();

        void SetState_Enabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The Enabled flag has a separate Direct accessor pair and separate vNet, vPolygon,
        /// vComponent, vCoordinate and vDimension pairs, each in its own slots. The declarations do
        /// not tie these values together, so setting one tells the caller nothing about what the
        /// others return.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_Direct();

        void SetState_Enabled_Direct([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vNet();

        void SetState_Enabled_vNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();

        void SetState_Enabled_vPolygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();

        void SetState_Enabled_vComponent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();

        void SetState_Enabled_vCoordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();

        void SetState_Enabled_vDimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Used();

        void SetState_Used([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DRCError();

        void SetState_DRCError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag1();

        void SetState_MiscFlag1([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag2();

        void SetState_MiscFlag2([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_MiscFlag3();

        void SetState_MiscFlag3([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();

        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Moveable();

        void SetState_Moveable([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UserRouted();

        void SetState_UserRouted([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_TearDrop();

        void SetState_TearDrop([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting();

        void SetState_IsTenting([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Tenting, test point and assembly test point each have separate Top and Bottom accessor
        /// pairs beside the plain IsTenting pair. Each is read and written through its own slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Top();

        void SetState_IsTenting_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();

        void SetState_IsTenting_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();

        void SetState_IsTestPoint_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();

        void SetState_IsTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();

        void SetState_IsAssyTestPoint_Top([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();

        void SetState_IsAssyTestPoint_Bottom([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsKeepout();

        void SetState_IsKeepout([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();

        void SetState_AllowGlobalEdit([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PolygonOutline();

        void SetState_PolygonOutline([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The InBoard, InPolygon, InComponent, InNet, InCoordinate and InDimension flags have
        /// their own boolean setters. These are separate from the setters that attach a net,
        /// component, polygon, coordinate or dimension object further down, so the flags and the
        /// linked objects are updated by different calls.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InBoard();

        void SetState_InBoard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InPolygon();

        void SetState_InPolygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InComponent();

        void SetState_InComponent([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InNet();

        void SetState_InNet([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InCoordinate();

        void SetState_InCoordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InDimension();

        void SetState_InDimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DrawAsPreview();

        void SetState_DrawAsPreview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// This flag is read-only through this interface, since no matching setter is declared.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// This setter takes an interface pointer. Its getter sits in the first slot, far from
        /// here, so paired accessors in this interface are not always adjacent in the vtable.
        /// </summary>
        void SetState_Board([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(RT_PCB.TV6_Layer argLayer);

        /// <summary>
        /// Each string result is turned into a managed string by the default COM marshalling. The
        /// caller receives a managed string and has no native buffer to release.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// The In attribute limits marshalling to the direction into native code. Any change the
        /// native side makes to the value is not copied back to the caller.
        /// </summary>
        void SetState_UniqueID([System.Runtime.InteropServices.In] string argValue);

        /// <summary>
        /// Index is a 16-bit unsigned value (0 to 65535), while UnionIndex is a signed 32-bit
        /// value. A larger or negative index cannot be passed through SetState_Index without first
        /// being narrowed by the caller.
        /// </summary>
        System.UInt16 GetState_Index();

        void SetState_Index(System.UInt16 argIndex);

        System.Int32 GetState_UnionIndex();

        void SetState_UnionIndex(System.Int32 argValue);

        /// <summary>
        /// The plane connection, relief, mask expansion and plane clearance values have getters
        /// only in this interface. None of them can be changed through it.
        /// </summary>
        RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        System.Int32 GetState_ReliefConductorWidth();

        System.Int32 GetState_ReliefEntries();

        System.Int32 GetState_ReliefAirGap();

        System.Int32 GetState_PasteMaskExpansion();

        System.Int32 GetState_SolderMaskExpansion();

        System.Int32 GetState_PowerPlaneClearance();

        System.Int32 GetState_PowerPlaneReliefExpansion();

        /// <summary>
        /// Linked board objects come back as COM interface pointers wrapped by the runtime. Their
        /// setters follow after GetState_ViewableObjectID, in the same net, component, polygon,
        /// coordinate, dimension order.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Net GetState_Net();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Component GetState_Component();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();

        RT_PCB.TViewableObjectID GetState_ViewableObjectID();

        void SetState_Net([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Net argValue);

        void SetState_Component([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Component argValue);

        void SetState_Polygon([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Polygon argValue);

        void SetState_Coordinate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Coordinate argValue);

        void SetState_Dimension([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Dimension argValue);

        #endregion

        #region Methods

        /// <summary>
        /// The result is a bare IntPtr, so the runtime adds no reference count and no wrapper. The
        /// value carries no lifetime guarantee of its own and is not tracked by the garbage
        /// collector.
        /// </summary>
        System.IntPtr I_ObjectAddress();

        /// <summary>
        /// The three bounding rectangle queries here, plus BoundingRectangleChildren further down,
        /// each return a Basic.TCoordRect by value from their own slots.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsHidden();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsFreePrimitive();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        /// <summary>
        /// MoveByXY and MoveToXY share the same signature of two Int32 values. Calling one in place
        /// of the other compiles and runs, and only the member chosen differs.
        /// </summary>
        void MoveByXY(System.Int32 argX, System.Int32 argY);

        void MoveToXY(System.Int32 argX, System.Int32 argY);

        /// <summary>
        /// The angle is passed as a Double. RotateAroundXY further down takes the same angle type
        /// plus a pivot point given as two Int32 values.
        /// </summary>
        void RotateBy(System.Double argngle);

        /// <summary>
        /// FlipXY and Mirror share one signature: an Int32 axis value and a TMirrorOperation. A
        /// mix-up between them is not caught at compile time.
        /// </summary>
        void FlipXY(System.Int32 argxis, TMirrorOperation argMirrOp);

        void Mirror(System.Int32 argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// The StringBuilder is marshalled as a wide-character buffer that native code writes into.
        /// Its capacity, set by the caller before the call, bounds how many characters can come
        /// back, so a builder left at a small default capacity limits the result.
        /// </summary>
        void Export_ToParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        System.Int32 RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The result is typed as the base IPCB_Primitive interface. Reaching members of a more
        /// specific interface on it requires a cast, which on a COM object performs a
        /// QueryInterface that fails if the object does not support that interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive Replicate();

        /// <summary>
        /// This takes eight arguments in a fixed order, mixing a one-byte bool, a UInt32, Singles
        /// and Int32s. Neighbouring arguments share types (argz and argHeight are both Int32;
        /// argsx, argsy and argSZ are all Single), so swapping them compiles without error.
        /// </summary>
        void SetState_Preview([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argEnable, System.UInt32 argColor, System.Single argOpacity, System.Int32 argz, System.Int32 argHeight, System.Single argsx, System.Single argsy, System.Single argSZ);

        /// <summary>
        /// The location getters are all Int32, with a separate pair for each of the X/Y, X1/Y1 and
        /// X2/Y2 points, while rotation is a Double. The setters follow in the same order after
        /// GetState_Rotation.
        /// </summary>
        System.Int32 GetState_XLocation();

        System.Int32 GetState_YLocation();

        System.Int32 GetState_X1Location();

        System.Int32 GetState_Y1Location();

        System.Int32 GetState_X2Location();

        System.Int32 GetState_Y2Location();

        System.Double GetState_Rotation();

        void SetState_XLocation(System.Int32 argX);

        void SetState_YLocation(System.Int32 argY);

        void SetState_X1Location(System.Int32 argX1);

        void SetState_Y1Location(System.Int32 argY1);

        void SetState_X2Location(System.Int32 argX2);

        void SetState_Y2Location(System.Int32 argY2);

        void SetState_Rotation(System.Double argRotation);

        void RotateAroundXY(System.Int32 argX, System.Int32 argY, System.Double argngle);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsRedundant();

        /// <summary>
        /// Despite its Set prefix, this member takes no argument and returns a one-byte boolean.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_XSizeYSize();

        void DoDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);

        void Invalidate();

        /// <summary>
        /// Coordinates and line width are Int32, and argRelative is the only flag. The new line is
        /// returned as an IPCB_Track interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Track AddLine(System.Int32 argX1, System.Int32 argY1, System.Int32 argX2, System.Int32 argY2, System.Int32 argLineWidth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRelative);

        /// <summary>
        /// Arc angles are Single, unlike the Double angles of RotateBy and RotateAroundXY. A Double
        /// angle passed here is narrowed to float precision.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IPCB_Arc AddArc(System.Int32 argCX, System.Int32 argCY, System.Int32 argRadius, System.Int32 argLineWidth, System.Single argAngle1, System.Single argAngle2);

        /// <summary>
        /// This member takes no parameters and returns nothing, yet it still occupies a vtable
        /// slot, as do the other DoNotUse members further down. Removing any of them would shift
        /// every later member by one slot.
        /// </summary>
        void DoNotUse_AddText_4();

        void DoNotUse_AddText_5();

        void FreePrimitives();

        /// <summary>
        /// Each registration call takes an interface pointer. The runtime passes the native pointer
        /// behind the managed wrapper, or a null interface pointer when the argument is null.
        /// </summary>
        void RegisterWithGroupWarehouse([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

        void CancelGroupWarehouseRegistration([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

        void RegisterOnBoard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);

        void UnRegisterFromBoard([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IPCB_Board argBoard);

        RT_PCB.TCoordPoint GetState_BasePoint();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_PCB.IPCB_Primitive GetState_Placeholder();

        /// <summary>
        /// The two Int32 values and the primitive are passed together in one call. The primitive
        /// crosses as an interface pointer, the coordinates by value.
        /// </summary>
        void NotifyPrimitiveMove(System.Int32 argX, System.Int32 argY, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);

        /// <summary>
        /// The setter for the locked state precedes its getter here, the reverse of the
        /// getter-first order used in the state accessor region.
        /// </summary>
        void SetState_PrimitivesLocked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argLocked);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_PrimitivesLocked();

        void DoNotUse_FromString_16();

        void MoveByPlaceHolder();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Valid();

        /// <summary>
        /// The alignment setter appears here, while GetState_Alignment sits much later. Both use
        /// TSmartUnionAlignmentType.
        /// </summary>
        void SetState_Alignment(RT_PCB.TSmartUnionAlignmentType argValue);

        System.Int32 GetState_MaxHeight();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsAccessible(TEditingAction argAction);

        void RebuildAfterLoad();

        void DeleteObjectFromUnion();

        void HandleBeforeClear();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool AllowSelectPrimsInUnion();

        void ExplodeToPrimitives();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsPrimitiveValidForUnion([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool EditingHandlesEnabled();

        /// <summary>
        /// GetState_RotationHandle is declared three times. The C# overloads share a name, but each
        /// declaration is a separate vtable slot taken in this order, so native code sees three
        /// distinct methods.
        /// </summary>
        RT_PCB.TCoordPoint GetState_RotationHandle();

        /// <summary>
        /// The ref parameters receive the coordinates. C# requires the caller's variables to be
        /// assigned before the call, and the values from native code are copied back into them on
        /// return.
        /// </summary>
        void GetState_RotationHandle(ref System.Int32 argPntX, ref System.Int32 argPntY);

        /// <summary>
        /// This form has four ref outputs, two coordinate pairs, each written back into the
        /// caller's variables.
        /// </summary>
        void GetState_RotationHandle(ref System.Int32 argPntX, ref System.Int32 argPntY, ref System.Int32 argPnt1X, ref System.Int32 argPnt1Y);

        /// <summary>
        /// GetState_RotationCenter has the same pattern as the rotation handle. One form returns a
        /// TCoordPoint, and the next slot returns the point through two ref Int32 values.
        /// </summary>
        RT_PCB.TCoordPoint GetState_RotationCenter();

        void GetState_RotationCenter(ref System.Int32 argPntX, ref System.Int32 argPntY);

        RT_PCB.TSmartUnionObjectType GetState_UnionType();

        /// <summary>
        /// The size comes back as a TCoordPoint, the same value type used for points elsewhere in
        /// this interface.
        /// </summary>
        RT_PCB.TCoordPoint GetState_Size();

        RT_PCB.TSmartUnionAlignmentType GetState_Alignment();

        void DoNotUse_GetState_Primitives_37();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_ShowUnionShape();

        void SetState_ShowUnionShape([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_ExpansionEnabled();

        void SetState_ExpansionEnabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_RotationHandleEnabled();

        void SetState_RotationHandleEnabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_UseMiddleHandles();

        void SetState_UseMiddleHandles([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The offset is a signed Int32, so a negative value passes to native code unchanged. No
        /// range is enforced by the declaration.
        /// </summary>
        System.Int32 GetState_RotationHandleOffset();

        void SetState_RotationHandleOffset(System.Int32 argValue);

        /// <summary>
        /// This is the last getter and setter pair in the vtable. Members appended after it leave
        /// every existing slot offset unchanged, whereas inserting anywhere above shifts them.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_SilentRotate();

        void SetState_SilentRotate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        #endregion
    }
}
