/*
 * Declares a COM-visible, IUnknown-based interface through which managed and native code exchange
 * the state of one PCB primitive: its board, layer, flags, parent objects, identifiers and
 * geometry, plus operations that move, rotate, mirror and export it. Each method occupies a vtable
 * slot in declaration order after IUnknown's three, so reordering, inserting or removing a member
 * shifts every later slot and makes the other side call the wrong method. Every boolean travels as
 * a single byte, objects travel as COM interface pointers, and strings travel as BSTRs except the
 * export buffer, which is a wide-character buffer.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    // interface IPCB_SmartUnionPlaceHolder
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7B7791E4-DF69-4841-BF1F-81360C24299C")]

    public interface IPCB_SmartUnionPlaceHolder : IPCB_RectangularPrimitive
    {
        /// <summary>
        /// An interface-typed result comes back as a COM interface pointer wrapped in a runtime
        /// callable wrapper, and a null pointer from the native side arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        /// <summary>
        /// Without PreserveSig, each method is treated as returning an HRESULT, and any declared
        /// result becomes a trailing out parameter. A failing HRESULT is raised as an exception on
        /// the managed side. Results such as these enums or structs must therefore match the native
        /// size and layout.
        /// </summary>
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 marshals bool as one byte instead of the default four-byte Win32 BOOL.
        /// Dropping it from any getter or setter here would misread the value or write the wrong
        /// width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// The integer selects which selection-memory slot is read or written. The interface
        /// declares no bound on it.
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
        /// <summary>
        /// This flag is read-only here, because no matching setter is declared among the members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// These board and layer setters sit apart from their getters. Slots are bound by position,
        /// not by name, so they must stay where they are.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// A string result with no MarshalAs defaults to BSTR in COM interop. The marshaler copies
        /// the text into a managed string and frees the returned BSTR.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();

        /// <summary>
        /// [In] makes the string flow only toward the callee, passed as a BSTR by default.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is a 16-bit unsigned value, while the union index below is a 32-bit signed
        /// one. Changing either managed type changes the argument width and breaks the call.
        /// </summary>
        ushort GetState_Index();
        void SetState_Index(ushort argIndex);
        int GetState_UnionIndex();
        void SetState_UnionIndex(int argValue);
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        /// <summary>
        /// These integer getters return plain 32-bit values, and no setters are declared for them.
        /// </summary>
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

        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        //hardware specific
        IntPtr I_ObjectAddress();

        /// <summary>
        /// The rectangles come back as Basic.TCoordRect structs by value. Under the default HRESULT
        /// rewriting, each struct is written through a hidden out pointer.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();

        //graphical manipulation
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// Offsets and positions are 32-bit integers, while angles are doubles, matching the
        /// integer location getters and the double rotation getter further down.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void RotateBy(double argngle);
        /// <summary>
        /// FlipXY and Mirror share one signature: an integer axis value plus a TMirrorOperation.
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        void SwapLayerPairs();

        void GraphicallyInvalidate();
        void BeginModify();
        void EndModify();
        void CancelModify();
        /// <summary>
        /// A StringBuilder marshaled as LPWStr is a caller-allocated wide-character buffer limited
        /// by its Capacity. The callee writes into it in place, so the builder must be large enough
        /// before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();

        /// <summary>
        /// The V7 layer accessors use Basic.TV7_Layer, a different type from the TV6_Layer taken
        /// and returned by the other layer accessors.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The copy is returned typed as IPCB_Primitive rather than as this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// The preview arguments are one single-byte boolean followed by a uint, floats and ints,
        /// all passed by value. Their order and types are part of the binary contract.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        /// <summary>
        /// The location getters come first, then the setters in a separate group. Adding a member
        /// anywhere between them moves every later slot.
        /// </summary>
        int GetState_XLocation();
        int GetState_YLocation();
        int GetState_X1Location();
        int GetState_Y1Location();
        int GetState_X2Location();
        int GetState_Y2Location();
        double GetState_Rotation();
        void SetState_XLocation(int argX);
        void SetState_YLocation(int argY);
        void SetState_X1Location(int argX1);
        void SetState_Y1Location(int argY1);
        void SetState_X2Location(int argX2);
        void SetState_Y2Location(int argY2);
        void SetState_Rotation(double argRotation);
        void RotateAroundXY(int argX, int argY, double argngle);
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsRedundant();
        /// <summary>
        /// The last member takes no arguments and returns a one-byte boolean. New members belong
        /// after it so that existing slots keep their positions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();
    }
}
