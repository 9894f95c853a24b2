/*
 * Declares two COM interfaces through which managed code reaches PCB objects: one for an accordion
 * primitive on a board and one for settings tied to a differential pair. Both are IUnknown-based,
 * so callers bind to vtable slots in declaration order and not to names through IDispatch.
 * Booleans cross as single bytes, interface-typed values as COM interface pointers, and strings
 * without attributes use the default COM string marshalling. Neither interface holds state or
 * code; the implementer supplies all behaviour.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    /// <summary>
    /// ComVisible exposes this interface to COM, and InterfaceIsIUnknown makes it a pure vtable
    /// interface. The order of the members below is therefore the binary contract: inserting,
    /// removing or reordering any one of them shifts every later slot. The Guid is the interface ID
    /// used by QueryInterface, so changing it stops existing objects from answering for this
    /// interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("CA18F5E3-3DA1-4608-9042-EC1AB243EEA8")]
    public interface IPCB_Accordion : IPCB_Primitive
    {
        /// <summary>
        /// For COM interop the CLR lays out this interface's vtable from the members declared here,
        /// not from those of IPCB_Primitive, so every slot the implementer exposes for this
        /// interface must be listed here in its place. A null interface pointer coming back arrives
        /// as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();

        /// <summary>
        /// Without PreserveSig, each method is taken to return an HRESULT, with the declared result
        /// passed back through a hidden out parameter. A failing HRESULT is thrown as an exception,
        /// so none of these methods signals failure through its return value.
        /// </summary>
        TObjectId GetState_ObjectID();

        TV6_Layer GetState_Layer();

        /// <summary>
        /// MarshalAs I1 passes the bool as one byte, where any nonzero value reads as true. Without
        /// it the default for bool here is a four-byte BOOL, so this attribute and the other side's
        /// parameter size must match.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();

        /// <summary>
        /// Setters use the same one-byte convention on their argument, so each getter and setter
        /// pair agrees on size.
        /// </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();

        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// argIndex chooses which selection-memory flag is read. The interface places no bounds on
        /// it, so the implementer defines the valid range.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);

        /// <summary>
        /// Takes the same index as the getter above, followed by the value to store.
        /// </summary>
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();

        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();

        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Each Enabled_* variant has its own getter and setter slot, and nothing in these
        /// declarations ties their values to GetState_Enabled.
        /// </summary>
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
        /// Read-only: unlike the flags above it, no setter follows, so this value can only be read
        /// through this interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();

        /// <summary>
        /// Board and layer setters are listed after the flags, apart from their getters near the
        /// top, and that vtable order has to be kept.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        void SetState_Layer(TV6_Layer argLayer);

        /// <summary>
        /// A string result without attributes is marshalled as a BSTR, which the interop layer
        /// copies into a managed string and then frees.
        /// </summary>
        string GetState_ObjectIDString();

        string GetState_Identifier();

        string GetState_DescriptorString();

        string GetState_DetailString();

        string GetState_UniqueId();

        string GetState_Handle();

        /// <summary>
        /// InAttribute makes the string one-way: it is copied to the callee, and nothing is copied
        /// back.
        /// </summary>
        void SetState_UniqueID([InAttribute()] string argValue);

        /// <summary>
        /// ushort restricts this index to 0–65535, while the union index below is a signed 32-bit
        /// int.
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

        /// <summary>
        /// The interop layer adds no reference count or wrapper to a raw IntPtr, so holding this
        /// value does not keep the object alive.
        /// </summary>
        IntPtr I_ObjectAddress();

        Basic.TCoordRect BoundingRectangle();

        Basic.TCoordRect BoundingRectangleForSelection();

        Basic.TCoordRect BoundingRectangleForPainting();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();

        /// <summary>
        /// The file format version is passed in, so one object can answer differently depending on
        /// the target format.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        /// <summary>
        /// Moves take integer coordinates, while rotation takes a double.
        /// </summary>
        void RotateBy(double argngle);

        void FlipXY(int argxis, TMirrorOperation argMirrOp);

        void Mirror(int argxis, TMirrorOperation argMirrOp);

        void SwapLayerPairs();

        void GraphicallyInvalidate();

        void BeginModify();

        void EndModify();

        void CancelModify();

        /// <summary>
        /// A StringBuilder marshalled as LPWStr is passed as a wide-character buffer sized by its
        /// Capacity. The callee writes into it in place, and the text is copied back after the
        /// call, so Capacity must be large enough before calling.
        /// </summary>
        void Export_ToParameters(
            [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);

        int RequiredParamterSpace();

        void SetState_V7Layer(Basic.TV7_Layer argL);

        Basic.TV7_Layer GetState_V7Layer();

        Basic.TCoordRect BoundingRectangleChildren();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();

        /// <summary>
        /// One call sets all preview values together: the enable flag as one byte, the colour as an
        /// unsigned 32-bit value, two ints, then opacity and three trailing floats in single
        /// precision.
        /// </summary>
        void SetState_Preview(
            [MarshalAs(UnmanagedType.I1)] bool argEnable,
            uint argColor,
            float argOpacity,
            int argz,
            int argHeight,
            float argsx,
            float argsy,
            float argSZ);

        /// <summary>
        /// The accordion-specific slots start here. The two length getters have no setters, so this
        /// interface can only read those values.
        /// </summary>
        int GetState_EstimateLength();

        /// <summary>
        /// The misspelt name is part of the declaration, and callers must use it exactly as
        /// written.
        /// </summary>
        int GetState_ConnecitonLength();

        int GetState_MaxAmplitude();

        int GetState_AmplitudeIncrement();

        int GetState_Gap();

        int GetState_GapIncrement();

        TAccordionStyle GetState_Style();

        /// <summary>
        /// Only the maximum amplitude, amplitude increment, gap, gap increment and style have
        /// setters. Any check on these values is left to the implementer.
        /// </summary>
        void SetState_MaxAmplitude(int argValue);

        void SetState_AmplitudeIncrement(int argValue);

        void SetState_Gap(int argValue);

        void SetState_GapIncrement(int argValue);

        void SetState_Style(TAccordionStyle argValue);

        /// <summary>
        /// Takes any primitive, passed as an interface pointer, and returns nothing.
        /// </summary>
        void UpdateNetByPrimitive(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);

        /// <summary>
        /// Returns the settings object as its own COM interface pointer, which can be null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_AccordionMakerSettings GetState_Settings();

        /// <summary>
        /// Takes no arguments and returns nothing, so a failure can only surface as an exception
        /// raised from a failing HRESULT.
        /// </summary>
        void Rebuild();
    }

    /// <summary>
    /// The second interface uses the same vtable rules with its own interface ID. It derives only
    /// from IUnknown, so its slots start right after the IUnknown methods.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("B3614ED1-A2FB-4252-945F-C9C0D11B02AB")]
    public interface IPCB_AccordionDiffPairMakerSettings
    {
        /// <summary>
        /// Interface-typed results here, as above, come back as COM interface pointers, and a null
        /// pointer becomes null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_PinPair GetState_LastOtherPinPair();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetState_DiffPairTunedTrack();

        /// <summary>
        /// Unlike its neighbours, this name has no GetState_ prefix, but it is still an ordinary
        /// slot that returns an int.
        /// </summary>
        int GetPinPairActualValue();

        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_DifferentialPair GetState_DiffPair();

        /// <summary>
        /// The old length is a getter and setter pair of plain ints, so a caller can save a value
        /// through the setter and read it back later.
        /// </summary>
        int GetState_DiffPairOldLength();

        void SetState_DiffPairOldLength(int argNewValue);

        /// <summary>
        /// The net is passed in only: InAttribute keeps any replacement the callee makes from being
        /// copied back to the caller's reference.
        /// </summary>
        void UpdateDiffPairPinPairsNet([InAttribute(), MarshalAs(UnmanagedType.Interface)] IPCB_Net argNet);
    }
}
