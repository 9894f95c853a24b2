using RT_PCB;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace RT_PCB
{
    /// <summary>
    /// Manages the SMD To Plane constraint.
    /// Not all methods of IPCB_Rule are applicable.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("7B4C886B-0E61-44EC-BCCE-ED408EF6680E")]
    public interface IPCB_SMDToPlaneConstraint : IPCB_Rule, IPCB_Primitive
    {
        /// <summary> Parent IPCB_Board </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Board GetState_Board();
        /// <summary> ObjectId </summary>
        TObjectId GetState_ObjectID();
        /// <summary> Layer </summary>
        TV6_Layer GetState_Layer();
        /// <summary> Selected </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selected();
        /// <summary> Selected </summary>
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary> The flag is used by the autorouter </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsPreRoute();
        /// <summary> The flag is used by the autorouter </summary>
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);
        /// <summary>
        /// This flag is used to mark a list of objects for a specific
        /// purpose. The flag is never saved so it is only valid while
        /// the design is open. The clear method lets you clear all
        /// the flags for all objects. The count property lets you find
        /// out if there are any marked objects in the design.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argIndex);
        /// <summary>
        /// This flag is used to mark a list of objects for a specific
        /// purpose. The flag is never saved so it is only valid while
        /// the design is open. The clear method lets you clear all
        /// the flags for all objects. The count property lets you find
        /// out if there are any marked objects in the design.
        /// </summary>
        void SetState_InSelectionMemory(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The autorouter sets flag on any pads that it has processed.
        /// IPCB_Board.RefreshPadCache iterates through all the pcb
        /// objects marking the ones that are pads. After this is done
        /// these pads have this flag set to true. The clear all method
        /// resets the flag for all pcb objects.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PadCacheRobotFlag();
        /// <summary>
        /// The autorouter sets flag on any pads that it has processed.
        /// IPCB_Board.RefreshPadCache iterates through all the pcb
        /// objects marking the ones that are pads. After this is done
        /// these pads have this flag set to true. The clear all method
        /// resets the flag for all pcb objects.
        /// </summary>
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Enabled: describes whether this object is enabled </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled();
        /// <summary> Enabled: describes whether this object is enabled </summary>
        void SetState_Enabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Lock: FALSE - free to edit, TRUE - Can't touch! Also known as the physical lock.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_Direct();
        /// <summary> Lock: FALSE - free to edit, TRUE - Can't touch! Also known as the physical lock.</summary>
        void SetState_Enabled_Direct([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Lock: FALSE - free to edit, TRUE - Can't touch! Also known as the net lock.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vNet();
        /// <summary> Lock: FALSE - free to edit, TRUE - Can't touch! Also known as the net lock.</summary>
        void SetState_Enabled_vNet([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Lock: FALSE - free to edit, TRUE - Can't touch! Also known as the polygon lock.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vPolygon();
        /// <summary> Lock: FALSE - free to edit, TRUE - Can't touch! Also known as the polygon lock.</summary>
        void SetState_Enabled_vPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Lock: FALSE - free to edit, TRUE - Can't touch! Also known as the component lock.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vComponent();
        /// <summary> Lock: FALSE - free to edit, TRUE - Can't touch! Also known as the component lock.</summary>
        void SetState_Enabled_vComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> LockF: FALSE - free to edit, TRUE - Can't touch! Also known as the coordinate lock.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vCoordinate();
        /// <summary> LockF: FALSE - free to edit, TRUE - Can't touch! Also known as the coordinate lock.</summary>
        void SetState_Enabled_vCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> LockF: FALSE - free to edit, TRUE - Can't touch! Also known as the dimension lock.</summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Enabled_vDimension();
        /// <summary> LockF: FALSE - free to edit, TRUE - Can't touch! Also known as the dimension lock.</summary>
        void SetState_Enabled_vDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Used : FALSE - means that this primitive is on a Primitive Lock list. Normally FALSE.
        /// Same name as Enabler but different funtionality to above.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Used();
        /// <summary>
        /// Used : FALSE - means that this primitive is on a Primitive Lock list. Normally FALSE.
        /// Same name as Enabler but different funtionality to above.
        /// </summary>
        void SetState_Used([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// DRC Error: general shortcuts for finding if this Pad has
        /// a clearance error or a diffPair error. This flag is set
        /// to TRUE if either DifPairError is TRUE or Micro Via clearance
        /// error is TRUE. This property is useful for anyone who want
        /// to setup a query whereby non-error objects are excludable
        /// from consideration. There is an associative flag in the
        /// IPCB_Board interface but unless RefreshDRCFlagsForNets is
        /// run the board DRCErrorFlag will return FALSE. By contrast
        /// DIRECTLY setting primNet.DRCError will cause
        /// IPCB_Board.RefreshDRCFlagsForNets to produce a TRUE DRCErrorFlag
        /// if called afterwards.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCError();
        /// <summary>
        /// DRC Error: general shortcuts for finding if this Pad has
        /// a clearance error or a diffPair error. This flag is set
        /// to TRUE if either DifPairError is TRUE or Micro Via clearance
        /// error is TRUE. This property is useful for anyone who want
        /// to setup a query whereby non-error objects are excludable
        /// from consideration. There is an associative flag in the
        /// IPCB_Board interface but unless RefreshDRCFlagsForNets is
        /// run the board DRCErrorFlag will return FALSE. By contrast
        /// DIRECTLY setting primNet.DRCError will cause
        /// IPCB_Board.RefreshDRCFlagsForNets to produce a TRUE DRCErrorFlag
        /// if called afterwards.
        /// </summary>
        void SetState_DRCError([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// MiscFlag1: This property is simply a read and writable bit
        /// of storage associated with an IPCB_Pad. Associated with a flag property
        /// to give persistence. Flag only, this property requires a flag to give
        /// it persistence.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag1();
        /// <summary>
        /// MiscFlag1: This property is simply a read and writable bit
        /// of storage associated with an IPCB_Pad. Associated with a flag property
        /// to give persistence. Flag only, this property requires a flag to give
        /// it persistence.
        /// </summary>
        void SetState_MiscFlag1([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// MiscFlag2: This property is simply a read and writable bit
        /// of storage associated with an IPCB_Pad. Associated with a flag property
        /// to give persistence. Flag only, this property requires a flag to give
        /// it persistence.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag2();
        /// <summary>
        /// MiscFlag2: This property is simply a read and writable bit
        /// of storage associated with an IPCB_Pad. Associated with a flag property
        /// to give persistence. Flag only, this property requires a flag to give
        /// it persistence.
        /// </summary>
        void SetState_MiscFlag2([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// MiscFlag3: This property is simply a read and writable bit
        /// of storage associated with an IPCB_Pad. Associated with a flag property
        /// to give persistence. Flag only, this property requires a flag to give
        /// it persistence.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_MiscFlag3();
        /// <summary>
        /// MiscFlag3: This property is simply a read and writable bit
        /// of storage associated with an IPCB_Pad. Associated with a flag property
        /// to give persistence. Flag only, this property requires a flag to give
        /// it persistence.
        /// </summary>
        void SetState_MiscFlag3([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// EnableDraw: this property defines if the object was drawed.
        /// Good for previews in dialogs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        /// <summary>
        /// EnableDraw: this property defines if the object was drawed.
        /// Good for previews in dialogs.
        /// </summary>
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Moveable: this property defines if the object can be moved.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Moveable();
        /// <summary>
        /// Moveable: this property defines if the object can be moved.
        /// </summary>
        void SetState_Moveable([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> UserRouted: defines if this object was itended to route by client or in autorouter process (OUTDATED). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UserRouted();
        /// <summary> UserRouted: defines if this object was itended to route by client or in autorouter process (OUTDATED). </summary>
        void SetState_UserRouted([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Teardrop presence (YES/NO). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_TearDrop();
        /// <summary> Teardrop presence (YES/NO). </summary>
        void SetState_TearDrop([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Tenting (Yes/No). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting();
        /// <summary> Tenting (Yes/No). </summary>
        void SetState_IsTenting([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Tenting (Yes/No). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Top();
        /// <summary> Tenting (Yes/No). </summary>
        void SetState_IsTenting_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Tenting (Yes/No). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTenting_Bottom();
        /// <summary> Tenting (Yes/No). </summary>
        void SetState_IsTenting_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Test Point (Yes/No). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Top();
        /// <summary> Test Point (Yes/No). </summary>
        void SetState_IsTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Test Point (Yes/No). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTestPoint_Bottom();
        /// <summary> Test Point (Yes/No). </summary>
        void SetState_IsTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Assembly Test Point (Yes/No). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Top();
        /// <summary> Assembly Test Point (Yes/No). </summary>
        void SetState_IsAssyTestPoint_Top([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Assembly Test Point (Yes/No). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAssyTestPoint_Bottom();
        /// <summary> Assembly Test Point (Yes/No). </summary>
        void SetState_IsAssyTestPoint_Bottom([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> The manual stop-CopperPour-Here property (a pad-like description of a conductor keepout needing arguments). </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsKeepout();
        /// <summary> The manual stop-CopperPour-Here property (a pad-like description of a conductor keepout needing arguments). </summary>
        void SetState_IsKeepout([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// A flag to enable/diable (YES/NO) a global edit to take place. As per the Advpcb
        /// "Global" checkbox needed for various manipulations.
        /// Applies to both the SNAPPING and NOT SNAPPING.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowGlobalEdit();
        /// <summary>
        /// A flag to enable/diable (YES/NO) a global edit to take place. As per the Advpcb
        /// "Global" checkbox needed for various manipulations.
        /// Applies to both the SNAPPING and NOT SNAPPING.
        /// </summary>
        void SetState_AllowGlobalEdit([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Polygon only: If polygon is wired-outline then FALSE. It could be FALSE if this is filled-polygon </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PolygonOutline();
        /// <summary> Polygon only: If polygon is wired-outline then FALSE. It could be FALSE if this is filled-polygon </summary>
        void SetState_PolygonOutline([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> A flag to ask whether the date rectangle is inside the board. A figure shape itself might curl outside the board rectangle. </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InBoard();
        /// <summary> A flag to ask whether the date rectangle is inside the board. A figure shape itself might curl outside the board rectangle. </summary>
        void SetState_InBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> A flag to ask whether the date rectangle is inside the copper-pour polygon outline. A figure shape itself might curl outside the polygon outline. </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InPolygon();
        /// <summary> A flag to ask whether the date rectangle is inside the copper-pour polygon outline. A figure shape itself might curl outside the polygon outline. </summary>
        void SetState_InPolygon([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> A flag to ask whether the date rectangle is inside the component outline. A figure shape itself might curl outside the component outline. </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InComponent();
        /// <summary> A flag to ask whether the date rectangle is inside the component outline. A figure shape itself might curl outside the component outline. </summary>
        void SetState_InComponent([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> A flag to ask whether the date rectangle is inside the net outline. A figure shape itself might curl outside the net outline. </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InNet();
        /// <summary> A flag to ask whether the date rectangle is inside the net outline. A figure shape itself might curl outside the net outline. </summary>
        void SetState_InNet([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> A flag to ask whether the date rectangle is inside the coordinate. A figure shape itself might curl outside the coordinate rectangle. </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InCoordinate();
        /// <summary> A flag to ask whether the date rectangle is inside the coordinate. A figure shape itself might curl outside the coordinate rectangle. </summary>
        void SetState_InCoordinate([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> A flag to ask whether the date rectangle is inside the dimension. A figure shape itself might curl outside the dimension rectangle. </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InDimension();
        /// <summary> A flag to ask whether the date rectangle is inside the dimension. A figure shape itself might curl outside the dimension rectangle. </summary>
        void SetState_InDimension([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// A flag used to ask whether to preview draw the object. Good for 
        /// transparent flashs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DrawAsPreview();
        /// <summary>
        /// A flag used to ask whether to preview draw the object. Good for 
        /// transparent flashs.
        /// </summary>
        void SetState_DrawAsPreview([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary> Whether the primitive is an electrical primitive. </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsElectricalPrim();
        /// <summary> Board </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        /// <summary> Layer </summary>
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary> ObjectIDString</summary>
        string GetState_ObjectIDString();
        /// <summary> Identifier</summary>
        string GetState_Identifier();
        /// <summary> DescriptorString (primitive's description)</summary>
        string GetState_DescriptorString();
        /// <summary> DetailString (polytype-specific information)</summary>
        string GetState_DetailString();
        /// <summary> UniqueId (string, never zero, and is unique over time)</summary>
        string GetState_UniqueId();
        /// <summary>
        /// Handle (different than UniqueId. This is the TObjecticHandle data type
        /// value. The OBJECTID_MASK macro does the job of masking off the type
        /// flags and returning a unique value. This used to be the UniqueId in
        /// E-TASC. The script writer can use this "handle" to make his own IDs
        /// easily. This is also known as the storage address of the primitive in
        /// board memory (Where in physical memory it actually sits).
        /// </summary>
        string GetState_Handle();
        /// <summary> UniqueID </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary> Index. Applicable for TPCB_Components in board.GetPrimitivesInUnionByIndex(argUnionIndex,argIndex) applies to any other too. </summary>
        ushort GetState_Index();
        /// <summary> Index. Applicable for TPCB_Components in board.GetPrimitivesInUnionByIndex(argUnionIndex,argIndex) applies to any other too. </summary>
        void SetState_Index(ushort argIndex);
        /// <summary> UnionIndex (memory usage meta-data concerning the location of the primitive item). </summary>
        int GetState_UnionIndex();
        /// <summary> UnionIndex (memory usage meta-data concerning the location of the primitive item). </summary>
        void SetState_UnionIndex(int argValue);
        /// <summary> PowerPlaneConnectStyle </summary>
        TPlaneConnectStyle GetState_PowerPlaneConnectStyle();
        /// <summary> ReliefConductorWidth </summary>
        int GetState_ReliefConductorWidth();
        /// <summary> E.g.: 2 entries.</summary>
        int GetState_ReliefEntries();
        /// <summary> Thermal Relief Air-gap (blacked-out clearance) </summary>
        int GetState_ReliefAirGap();
        /// <summary> In-plane(same layer) smt-pad expansion on paste layer. </summary>
        int GetState_PasteMaskExpansion();
        /// <summary> In-plane(same layer) smt-pad expansion on solder mask layer. </summary>
        int GetState_SolderMaskExpansion();
        /// <summary> Amount of clearance from copper to Power-Plane net intentional voids. </summary>
        int GetState_PowerPlaneClearance();
        /// <summary> Power plane relief expansion </summary>
        int GetState_PowerPlaneReliefExpansion();
        /// <summary> Net </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Net GetState_Net();
        /// <summary> Component </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Component GetState_Component();
        /// <summary> Polygon </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Polygon GetState_Polygon();
        /// <summary> Coordinate </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Coordinate GetState_Coordinate();
        /// <summary> Dimension </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Dimension GetState_Dimension();
        /// <summary> ViewableObjectID </summary>
        TViewableObjectID GetState_ViewableObjectID();
        /// <summary> Net </summary>
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        /// <summary> Component </summary>
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        /// <summary> Polygon </summary>
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        /// <summary> Coordinate </summary>
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        /// <summary> Dimension </summary>
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);
        /// <summary>
        /// Works as I_NativeCode function, returns the memory storage
        /// address of the primitive (called ObjectHandle()
        /// or v5_RetMofifyPointer in E-TASC)
        /// </summary>
        IntPtr I_ObjectAddress();
        /// <summary>
        /// Returns bounding rect for painting and selection,
        /// coordinates in database units. If the object is a group, its borders
        /// are calculated as rectangle synrol enclosing all its complement.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        /// <summary>
        /// Returns the bounding rect for highlighting. Not always same as BoundingRectangle.
        /// Example: for pads BoundingRectangle returns rect for flash pad paintning and rect
        /// for highlight pad selection is defined here.
        /// </summary>
        Basic.TCoordRect BoundingRectangleForSelection();
        /// <summary>
        /// Returns the bounding rect for unhighlighted painting. Not always same as BoundingRectangle.
        /// Example: for Pads BoundingRectangle returns rect for flush pad paintning and could be with
        /// mask expansion, and rect for unhighlighted painting is defined without mask expansion.
        /// </summary>
        Basic.TCoordRect BoundingRectangleForPainting();
        /// <summary>
        /// Returns true if the primitive is not on the current sheet window.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsHidden();
        /// <summary>
        /// Returns true if the primitive is not associated with any group / union.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsFreePrimitive();
        /// <summary>
        /// Returns true if the primitive can be saved in a allowed file format.
        ///  You supply the version format in the function. Use the TAdvPCBFileFormatVersion
        /// enumerator to specifiy the pcb file version.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsSaveable(TAdvPCBFileFormatVersion argVer);
        /// <summary>
        /// Moves the object by the given X and Y offsets.
        /// </summary>
        void MoveByXY(int argX, int argY);
        /// <summary>
        /// Moves one object by two coordinate locations. The XLocation and YLocation properties
        /// will be set with these values. The object is moved so a specific location on the object is moved
        /// to this XY location. An object has a unique location on it as defined by its native code.
        /// </summary>
        void MoveToXY(int argX, int argY);
        /// <summary>
        /// Rotates the object by the given angle.
        /// </summary>
        void RotateBy(double argngle);
        /// <summary>
        /// Mirrors depending on the operation type selected (MIRROR_Y_AXIS, MIRROR_X_AXIS,
        /// MIRROR_OBJECT or MIRROR_ORIGIN).
        /// </summary>
        void FlipXY(int argxis, TMirrorOperation argMirrOp);
        /// <summary>
        /// Mirrors the object about the given axis depending on the operation type selected.
        /// </summary>
        void Mirror(int argxis, TMirrorOperation argMirrOp);
        /// <summary>
        /// Swaps the reverse layers of the primitive (works for object in DOC).
        /// </summary>
        void SwapLayerPairs();
        /// <summary>
        /// Flags the primitive to be refreshed in screen updates at next update.
        ///  The primitive area is not invalidate by calling this method.
        /// </summary>
        void GraphicallyInvalidate();
        /// <summary>
        /// Use this methods to mark the start of a modification to the object.
        /// During this 'ModifyBegin thru ModifyEnd' the object is protected
        /// from being change by event sinks. This also perserves the 'all-or-none'
        ///  command Undo functionality. Undo records are filed to database if objects are modified.
        /// </summary>
        void BeginModify();
        /// <summary>
        /// Use this methods to mark the end of a modification to the object.
        /// During this 'ModifyBegin thru ModifyEnd' the object is protected
        /// from being change by event sinks. This also perserves the 'all-or-none'
        ///  command Undo functionality. Undo records are filed to database if objects are modified.
        /// </summary>
        void EndModify();
        /// <summary>
        /// Use this methods to mark the cancelling of any change made during a modification to the object.
        /// During this 'ModifyBegin thru ModifyEnd' the object is protected
        /// from being changed by event sinks. This also perserves the 'all-or-none'
        ///  command Undo functionality. Undo records are filed to database if
        /// objects are modified.  
        /// </summary>
        void CancelModify();
        /// <summary>
        /// Retrieve a string summary of the primitive's interface. Used in formats.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        /// <summary>
        /// How many chars are requited by StringBuilder for function "Export_ToParameters".
        /// </summary>
        int RequiredParamterSpace();
        /// <summary>
        /// Set the Layer as TV7_Layer; Mostly used in PCB; Gives access to solder-mask, silk, paste and assembly layers.
        /// </summary>
        void SetState_V7Layer(Basic.TV7_Layer argL);
        /// <summary>
        /// Get the Layer as TV7_Layer; Mostly used in PCB; Gives access to solder-mask, silk, paste and assembly layers.
        /// </summary>
        Basic.TV7_Layer GetState_V7Layer();
        /// <summary>
        /// Returns bounding rect of all child graphical/geomtrical primitives excluding the union (group)
        /// property representation geometry. Particular overloaded or not supported by all primitive types
        /// if not supported returns BoundingRectangle as E-TASC compatibility issue for script writers.
        /// </summary>
        Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// Returns a copy of the object. This copy is not a part of the design.
        /// The returned result cannot be inserted into the PCB design.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive Replicate();
        /// <summary>
        /// Fast preview for documents.
        /// </summary>
        /// <param name="argEnable">true-enable, false-disable</param>
        /// <param name="argColor">color, as system color value</param>
        /// <param name="argOpacity">opacity 0.01..1.00 recommended, out of range is allowed.</param>
        /// <param name="argz">Z position on view stack</param>
        /// <param name="argHeight">Height, zero for primitives with no height</param>
        /// <param name="argsx">size modifier x, recommended 0.90..1.1</param>
        /// <param name="argsy">size modifier y, recommended 0.90..1.1</param>
        /// <param name="argSZ">height ratio 0.01...1.00 recommended, out of range allowed.</param>
        void SetState_Preview([MarshalAs(UnmanagedType.I1)] bool argEnable, uint argColor, float argOpacity, int argz, int argHeight, float argsx, float argsy, float argSZ);
        /// <summary>
        /// The query expression of Scope 1 to determine the primitives
        /// that this design rule applies to.
        /// </summary>
        string GetState_Scope1Expression();
        /// <summary>
        /// The query expression of Scope 2 to determine the primitives
        /// that this design rule applies to.
        /// </summary>
        string GetState_Scope2Expression();
        /// <summary>
        /// The DRC check applied to the primitives in the two scopes. 
        /// </summary>
        TRuleKind GetState_RuleKind();
        /// <summary>
        /// The net scope.
        /// </summary>
        TNetScope GetState_NetScope();
        /// <summary>
        /// The layer scope.
        /// </summary>
        TRuleLayerKind GetState_LayerKind();
        /// <summary>
        /// Comments text for a rule (supplementary information, 200 symbols constraint applies).
        /// </summary>
        string GetState_Comment();
        /// <summary>
        /// The name by which the rule is known - limited to 50 symbols. Unique.
        /// AKA nick-name in ADPCB UI but also a body property.
        /// </summary>
        string GetState_Name();
        /// <summary>
        /// Flag to disable the rule (True - enable, False - disable).
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DRCEnabled();
        /// <summary>
        /// A flag used for indicate whether the rule is a logical document rule (DEFINED_BY_LOGICAL_DOCUMENT=TRUE) or a PCB document rule (DEFINED_BY_LOGICAL_DOCUMENT=FALSE).
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DefinedByLogicalDocument();
        /// <summary>
        /// The query expression of Scope 1 to determine the primitives
        /// that this design rule applies to.
        /// </summary>
        void SetState_Scope1Expression([In] string argValue);
        /// <summary>
        /// The query expression of Scope 2 to determine the primitives
        /// that this design rule applies to.
        /// </summary>
        void SetState_Scope2Expression([In] string argValue);
        /// <summary> The DRC check applied to the primitives in the two scopes. </summary>
        void SetState_RuleKind(TRuleKind argValue);
        /// <summary> The net scope. </summary>
        void SetState_NetScope(TNetScope argValue);
        /// <summary> The layer scope. </summary>
        void SetState_LayerKind(TRuleLayerKind argValue);
        /// <summary>
        /// Comments text for a rule (supplementary information, 200 symbols constraint applies).
        /// </summary>
        void SetState_Comment(string argValue);
        /// <summary>
        /// The name by which the rule is known - limited to 50 symbols. Unique.
        /// AKA nick-name in ADPCB UI but also a body property.
        /// </summary>
        void SetState_Name(string argValue);
        /// <summary>
        /// Flag to disable the rule (True - enable, False - disable).
        /// </summary>
        void SetState_DRCEnabled([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// A flag used for indicate whether the rule is a logical document rule (DEFINED_BY_LOGICAL_DOCUMENT=TRUE) or a PCB document rule (DEFINED_BY_LOGICAL_DOCUMENT=FALSE).
        /// </summary>
        void SetState_DefinedByLogicalDocument([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// A property used to indicate the priority of a rule. 
        /// </summary>
        ushort Priority();
        /// <summary>
        /// To check whether the rule`s scope kind (Scope1 or Scope2) is valid.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ScopeKindIsValid(TScopeKind argScopeKind);
        /// <summary>
        /// To Check if a given primitive is within Scope1 of the rule. 
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope1Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        /// <summary>
        /// To Check if a given primitive is within Scope2 of the rule.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Scope2Includes([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        /// <summary>
        /// To Check if two objects` net objects or layer objects match or not.
        /// It will depend on the net scope of the rule.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool NetScopeMatches([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// To Check if two primitives' layer matches.
        /// It will depend on the layer kind of the rule.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckBinaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// To Check if a single primitive is within the scope of the rule. 
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckUnaryScope([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP);
        /// <summary>
        /// In-plane clearance expansion for IPCB_Violation boundry calculation,
        /// </summary>
        int GetState_CollisionExpansion();
        /// <summary>
        /// A string containing the summary values (in effect symbolic representation) of all properties of the constraint.
        /// </summary>
        string GetState_DataSummaryString();
        /// <summary>
        /// A string containing the limited size representation of this constraint. For lists and tables.
        /// </summary>
        string GetState_ShortDescriptorString();
        /// <summary>
        /// A string containing the scope representation of this constraint. For section within constraint table header above list.
        /// </summary>
        string GetState_ScopeDescriptorString();
        /// <summary>
        /// A string containing information about the technical details of a violation resulting from the execution of this constraint.
        /// </summary>
        string GetState_ViolationDescriptorString([MarshalAs(UnmanagedType.Interface)] IPCB_Violation argV);
        /// <summary>
        /// Checks the two primitives and returns the resulting violation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Violation ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2);
        /// <summary>
        /// DRC check. Any DRC check applicable to the rule.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ActualCheck([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP1, [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argP2, [MarshalAs(UnmanagedType.Interface)] rt_basic.IInterfaceList argViolations);
        /// <summary>
        /// Check if rule is unary = Scope2 is disabled!
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsUnary();
        /// <summary>
        /// Retrieve a string summary of the primitive's interface. Used in formats.
        /// </summary>
        void Export_ToParameters_IPCB_Rule([MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder argParams);
        /// <summary>
        /// Compiles a whatsthis help string for the dialog GUI to call
        /// and use to tell the user what the rule does in general.
        /// </summary>
        string GetWhatsThisHelpString();
        /// <summary> Rule's attribute. The maximum distance of SMD pads to all Plane Nets.</summary>
        int GetState_Distance();
        /// <summary> Rule's attribute. The maximum distance of SMD pads to all Plane Nets.</summary>
        void SetState_Distance(int argValue);
        /// <summary>
        /// A function to decide if a specific net is an internal plane net or not.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsInternalPlaneNet([MarshalAs(UnmanagedType.Interface)] IPCB_Net argNet, [MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
    }
}
