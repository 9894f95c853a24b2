/*
 * Declares the managed view of a native COM interface for a fill primitive. It has flag getters
 * and setters, links to a board, net, component, polygon, coordinate and dimension, geometry
 * accessors for location, corners, rotation, width and length, and edit operations such as move,
 * rotate, mirror and replicate. Because the interface is IUnknown-based, calls go through vtable
 * slots in declaration order. Inserting, removing or reordering any member here shifts every later
 * call onto a different native method.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// This GUID is the interface ID that QueryInterface is asked for when a native object is cast
    /// to this interface, so it must match the native declaration or the cast fails.
    /// </summary>
    [Guid("E6178EE5-BFD8-4E69-8553-1227CBEDE803")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPCB_Fill : RT_PCB.IPCB_RectangularPrimitive, RT_PCB.IPCB_Primitive
    {
        /// <summary>
        /// COM interop does not carry base-interface slots into a derived IUnknown interface, so
        /// members of the primitive base interfaces are declared again here in their slot positions
        /// before the fill-specific ones.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Board GetState_Board();

        RT_PCB.TObjectId GetState_ObjectID();

        RT_PCB.TV6_Layer GetState_Layer();

        /// <summary>
        /// UnmanagedType.I1 marshals bool as a single byte (0 or 1) rather than the default
        /// four-byte BOOL. Removing it on any member would make the managed and native sides
        /// disagree on the value's size.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// Each selection-memory flag is addressed by an integer index, and the getter and setter
        /// must be given the same index to refer to the same flag.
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

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// The board is passed as a raw interface pointer through the Interface marshaling
        /// attribute. A managed object must therefore be a COM-visible implementation or a wrapper
        /// around a native board.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);

        void SetState_Layer(RT_PCB.TV6_Layer argLayer);

        /// <summary>
        /// Strings returned without a MarshalAs attribute use COM's default BSTR marshaling. The
        /// marshaler copies the text into a managed string and frees the native buffer.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// [In] limits marshaling to the call direction, so nothing the native side does to the
        /// buffer is copied back into the managed string.
        /// </summary>
        void SetState_UniqueID([In] string argValue);

        /// <summary>
        /// The index is a ushort, so only values 0 to 65535 can cross this call, and a larger
        /// managed value must be narrowed before it is passed.
        /// </summary>
        ushort GetState_Index();

        void SetState_Index(ushort argIndex);

        int GetState_UnionIndex();

        void SetState_UnionIndex(int argValue);

        RT_PCB.TPlaneConnectStyle GetState_PowerPlaneConnectStyle();

        int GetState_ReliefConductorWidth();

        int GetState_ReliefEntries();

        int GetState_ReliefAirGap();

        int GetState_PasteMaskExpansion();

        int GetState_SolderMaskExpansion();

        int GetState_PowerPlaneClearance();

        int GetState_PowerPlaneReliefExpansion();

        /// <summary>
        /// Interface-typed results come back as runtime callable wrappers around native objects,
        /// each implementing the named interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Net GetState_Net();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Component GetState_Component();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Polygon GetState_Polygon();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Coordinate GetState_Coordinate();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_PCB.IPCB_Dimension GetState_Dimension();

        RT_PCB.TViewableObjectID GetState_ViewableObjectID();

        void SetState_Net([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Net argValue);

        void SetState_Component([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Component argValue);

        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Polygon argValue);

        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Coordinate argValue);

        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Dimension argValue);

        /// <summary>
        /// Returns a raw native address as an IntPtr. The garbage collector does not track it, and
        /// it is not a managed reference to the object.
        /// </summary>
        System.IntPtr I_ObjectAddress();

        /// <summary>
        /// The new modifier hides an inherited member with the same signature. This slot still has
        /// its own position in this interface's vtable, separate from any slot in a base interface.
        /// </summary>
        new Basic.TCoordRect BoundingRectangle();

        new Basic.TCoordRect BoundingRectangleForSelection();

        new Basic.TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        /// <summary>
        /// The file-format version argument selects which format the saveability check applies to.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(RT_PCB.TAdvPCBFileFormatVersion argVer);

        void MoveByXY(int argX, int argY);

        new void MoveToXY(int argX, int argY);

        void RotateBy(double argngle);

        void FlipXY(int argxis, RT_PCB.TMirrorOperation argMirrOp);

        void Mirror(int argxis, RT_PCB.TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// A StringBuilder marshaled as LPWStr is passed as a writable wide-character buffer. The
        /// native side can fill it only up to the capacity the caller allocated before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        new Basic.TCoordRect BoundingRectangleChildren();

        /// <summary>
        /// The copy is typed as the base primitive interface, so a caller needing fill-specific
        /// members must cast it, which triggers a QueryInterface for this interface's GUID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        new RT_PCB.IPCB_Primitive Replicate();

        /// <summary>
        /// All eight arguments are passed by value in the order listed. The color is an unsigned
        /// 32-bit value and the opacity and scale factors are single-precision floats, so the types
        /// here must match the native signature exactly.
        /// </summary>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);

        /// <summary>
        /// Locations and corner positions cross the boundary as 32-bit integers, while rotation
        /// below uses a double.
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

        /// <summary>
        /// Rotation about an arbitrary point takes the pivot as integer coordinates and the angle
        /// as a double, in the same units as RotateBy.
        /// </summary>
        void RotateAroundXY(int argX, int argY, double argngle);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsRedundant();

        /// <summary>
        /// The method takes no arguments and returns a one-byte boolean, marshaled like the other
        /// flag results.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_XSizeYSize();

        int GetState_Width();

        int GetState_Length();

        void SetState_Width([In] int argNewValue);

        void SetState_Length([In] int argNewValue);

        /// <summary>
        /// LocationX/LocationY and XLocation/YLocation occupy separate vtable slots. Each pair
        /// calls its own native method even though the names are alike.
        /// </summary>
        int GetState_LocationX();

        int GetState_LocationY();

        /// <summary>
        /// Each setter takes a 32-bit integer by value, so a managed value outside the int range
        /// cannot be passed without narrowing first.
        /// </summary>
        void SetState_LocationX([In] int argNewValue);

        void SetState_LocationY([In] int argNewValue);
    }
}
