/*
 * Declares two COM interop interfaces, each bound by its Guid to an IUnknown-based vtable, with no
 * managed logic of their own. The first reads and writes a via shielding settings object: nets, a
 * template via, step, row and distance values, flags and a list of primitives, plus import and
 * export through parameter lists. The second reaches the smart-union object on the board through
 * its primitive, placeholder and union members. Each call goes to the native slot that its
 * position in the declaration gives it, so member order, parameter widths and the MarshalAs
 * attributes together form the binary contract.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
    // -----------------------------------------------------------------------
    //  IPCB_ViaShieldingOptions — Via Shielding options object.
    // -----------------------------------------------------------------------
    [Guid("194603BA-3F83-47EE-914F-5AC0C4636801"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_ViaShieldingOptions
    {
        // Basic identity
        IntPtr I_ObjectAddress();

        // State accessors.
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Board GetState_Board();
        /// <summary>
        /// The net and the via net are read through separate slots and can hold different IPCB_Net
        /// references. Nothing in this interface ties the two together.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Net GetState_Net();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Net GetState_ViaNet();
        /// <summary>
        /// The numeric suffix matches the zero-based position among this interface's own members.
        /// I_ObjectAddress is 0, GetState_Board 1, GetState_Net 2 and GetState_ViaNet 3, so this
        /// slot is 4 and the next is 5. These members are declared with no parameters and no
        /// result, so they only reserve the slot and keep every later member in place.
        /// </summary>
        void DoNotUse_GetState_NetName_4();
        void DoNotUse_GetState_ViaNetName_5();

        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Via GetState_TemplateVia();

        int GetState_Step();
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as a single byte instead of the default COM
        /// VARIANT_BOOL. Removing it would misread the result and, for parameters, pass the wrong
        /// width.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Stagger();
        /// <summary>
        /// The distances and counts here are plain 32-bit ints; the type gives no unit or range
        /// check, so any value reaches the native side unchanged.
        /// </summary>
        int GetState_ViaPadClearance();
        int GetState_Pullback();
        int GetState_RowStep();
        int GetState_RowCount();
        int GetState_Distance();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_MultipleObjects();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_AddCopper();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_AddPolyCutout();
        /// <summary>
        /// The object count and the indexed getter below are separate calls. How out-of-range
        /// indexes are handled is decided by the implementation, not by this declaration.
        /// </summary>
        int GetState_ObjectCount();
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Primitive GetState_Objects(int argIndex);

        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argValue);
        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_ViaNet([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        /// <summary>
        /// The suffix 22 follows the same count: GetState_Objects is 18, and the three setters
        /// above take 19 to 21. Reordering any member before this line would break that match and
        /// shift every later slot.
        /// </summary>
        void DoNotUse_SetState_NetName_22();
        void DoNotUse_SetState_ViaNetName_23();
        void SetState_TemplateVia([MarshalAs(UnmanagedType.Interface)] IPCB_Via argValue);
        void SetState_Step(int argValue);
        void SetState_Stagger([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ViaPadClearance(int argValue);
        void SetState_Pullback(int argValue);
        void SetState_RowStep(int argValue);
        void SetState_RowCount(int argValue);
        void SetState_Distance(int argValue);
        void SetState_MultipleObjects([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_AddCopper([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_AddPolyCutout([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Default();

        /// <summary>
        /// Neither method takes an argument, so the caller supplies no reader or writer. Which
        /// store is used is chosen entirely by the implementation.
        /// </summary>
        void Import_FromOptionsReader();
        void Export_ToOptionsWriter();
        /// <summary>
        /// The copy comes back as an untyped object marshaled as an interface pointer, so the
        /// caller must cast it to the interface it needs. The smart-union interface below declares
        /// its own Replicate returning IPCB_Primitive.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        object Replicate();

        /// <summary>
        /// [In] marks the parameter list as passed one way, so no reference is marshaled back after
        /// the call. The list type comes from the RT_ParameterList namespace, not from this one.
        /// </summary>
        void Import_FromParameters(
            [In][MarshalAs(UnmanagedType.Interface)] RT_ParameterList.IParameterList argParameters);
        void Export_ToParameters(
            [In][MarshalAs(UnmanagedType.Interface)] RT_ParameterList.IParameterList argParameters);
        /// <summary>
        /// This has the same signature as Export_ToParameters but is a separate vtable slot, so the
        /// two cannot be swapped without changing which native method runs.
        /// </summary>
        void Export_ToParameters_SelectedObjects(
            [In][MarshalAs(UnmanagedType.Interface)] RT_ParameterList.IParameterList argParameters);
        void AddObject([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
    }

    // -----------------------------------------------------------------------
    //  IPCB_ViaShieldingSU — ViaShielding SmartUnionObject.
    // -----------------------------------------------------------------------
    [Guid("C8AE9F3F-F174-41CA-A0F9-54510F18131A"),
     InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IPCB_ViaShieldingSU :
        IPCB_SmartUnionObject,
        IPCB_SmartUnionPlaceHolder,
        IPCB_RectangularPrimitive,
        IPCB_Primitive
    {
        /// <summary>
        /// Members already named by the base interfaces are declared again here. A COM interop
        /// interface gets its vtable only from its own declarations in source order; the
        /// inheritance list gives C# type compatibility but adds no slots. Moving or removing any
        /// line below therefore shifts every later call to the wrong native method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Board GetState_Board();

        /// <summary>
        /// TObjectId and TV6_Layer are passed by value, so their underlying sizes must match what
        /// the native side returns.
        /// </summary>
        TObjectId GetState_ObjectID();
        TV6_Layer GetState_Layer();

        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Selected();
        void SetState_Selected([MarshalAs(UnmanagedType.I1)] bool argb);

        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsPreRoute();
        void SetState_IsPreRoute([MarshalAs(UnmanagedType.I1)] bool argb);

        /// <summary>
        /// The selection-memory flag is indexed by an int. This declaration sets no bounds on that
        /// index.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InSelectionMemory(int argIndex);
        void SetState_InSelectionMemory(int argIndex,
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)] bool GetState_PadCacheRobotFlag();
        void SetState_PadCacheRobotFlag([MarshalAs(UnmanagedType.I1)] bool argValue);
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
        /// SetState_Board sits after the getters rather than next to GetState_Board because slot
        /// order follows the native layout, not a logical grouping.
        /// </summary>
        void SetState_Board([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void SetState_Layer(TV6_Layer argLayer);
        /// <summary>
        /// These string results use the default COM marshaling as BSTR. The marshaler copies each
        /// one into a managed string and frees the native buffer.
        /// </summary>
        string GetState_ObjectIDString();
        string GetState_Identifier();
        string GetState_DescriptorString();
        string GetState_DetailString();
        string GetState_UniqueId();
        string GetState_Handle();
        /// <summary>
        /// The [In] string is marshaled one way as a BSTR for the duration of the call.
        /// </summary>
        void SetState_UniqueID([In] string argValue);
        /// <summary>
        /// The index is a 16-bit ushort while the union index below is a 32-bit int. These widths
        /// must stay exactly as declared for the stack layout to match.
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
        TViewableObjectID GetState_ViewableObjectID();

        void SetState_Net([MarshalAs(UnmanagedType.Interface)] IPCB_Net argValue);
        void SetState_Component([MarshalAs(UnmanagedType.Interface)] IPCB_Component argValue);
        void SetState_Polygon([MarshalAs(UnmanagedType.Interface)] IPCB_Polygon argValue);
        void SetState_Coordinate([MarshalAs(UnmanagedType.Interface)] IPCB_Coordinate argValue);
        void SetState_Dimension([MarshalAs(UnmanagedType.Interface)] IPCB_Dimension argValue);

        // IPCB_Primitive
        IntPtr I_ObjectAddress();
        /// <summary>
        /// TCoordRect comes back by value as a struct from the Basic namespace. Its field layout
        /// must match the native record.
        /// </summary>
        Basic.TCoordRect BoundingRectangle();
        Basic.TCoordRect BoundingRectangleForSelection();
        Basic.TCoordRect BoundingRectangleForPainting();
        [return: MarshalAs(UnmanagedType.I1)] bool IsHidden();
        [return: MarshalAs(UnmanagedType.I1)] bool IsFreePrimitive();
        /// <summary>
        /// Saveability is checked against a specific file-format version passed in, so the same
        /// primitive can answer differently for different versions.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool IsSaveable(TAdvPCBFileFormatVersion argVer);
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
        /// The StringBuilder is marshaled as a writable wide-character buffer. The callee can write
        /// only up to its Capacity, so the caller must size it before the call.
        /// </summary>
        void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParams);
        int RequiredParamterSpace();
        void SetState_V7Layer(Basic.TV7_Layer argL);
        Basic.TV7_Layer GetState_V7Layer();
        Basic.TCoordRect BoundingRectangleChildren();
        /// <summary>
        /// This overload-free redeclaration returns a typed IPCB_Primitive, unlike the options
        /// interface, whose Replicate yields a plain object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IPCB_Primitive Replicate();
        /// <summary>
        /// Eight values are pushed in this fixed order with mixed widths: one-byte bool, uint,
        /// float and int. Changing any type, for example float to double, misaligns every argument
        /// after it.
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
        int GetState_XLocation();
        int GetState_YLocation();
        int GetState_X1Location();
        int GetState_Y1Location();
        int GetState_X2Location();
        int GetState_Y2Location();
        /// <summary>
        /// Rotation is a double while every location is an int. Both RotateBy and RotateAroundXY
        /// take their angle as a double as well.
        /// </summary>
        double GetState_Rotation();
        void SetState_XLocation(int argX);
        void SetState_YLocation(int argY);
        void SetState_X1Location(int argX1);
        void SetState_Y1Location(int argY1);
        void SetState_X2Location(int argX2);
        void SetState_Y2Location(int argY2);
        void SetState_Rotation(double argRotation);
        void RotateAroundXY(int argX, int argY, double argngle);
        [return: MarshalAs(UnmanagedType.I1)] bool IsRedundant();
        [return: MarshalAs(UnmanagedType.I1)] bool SetState_XSizeYSize();
        void DoDraw([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void Invalidate();
        /// <summary>
        /// AddLine returns the created track as an IPCB_Track and AddArc returns an IPCB_Arc. The
        /// bool argRelative is marshaled as one byte like every other flag here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Track AddLine(int argX1, int argY1, int argX2, int argY2, int argLineWidth,
            [MarshalAs(UnmanagedType.I1)] bool argRelative);
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Arc AddArc(int argCX, int argCY, int argRadius, int argLineWidth,
            float argAngle1, float argAngle2);
        /// <summary>
        /// These two placeholders keep their slots between AddArc and FreePrimitives. Here the
        /// suffix does not match the position within this interface, so it carries no slot number
        /// to rely on.
        /// </summary>
        void DoNotUse_AddText_4();
        void DoNotUse_AddText_5();
        void FreePrimitives();
        void RegisterWithGroupWarehouse([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
        void CancelGroupWarehouseRegistration([MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
        void RegisterOnBoard([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);
        void UnRegisterFromBoard([MarshalAs(UnmanagedType.Interface)] IPCB_Board argBoard);

        // IPCB_SmartUnionObject
        TCoordPoint GetState_BasePoint();
        /// <summary>
        /// The placeholder comes back as a generic IPCB_Primitive, so callers cast it to any more
        /// specific interface they need.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IPCB_Primitive GetState_Placeholder();
        /// <summary>
        /// The move offsets come first and the primitive that moved comes last, matching the native
        /// parameter order.
        /// </summary>
        void NotifyPrimitiveMove(int argX, int argY,
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
        void SetState_PrimitivesLocked(
            [MarshalAs(UnmanagedType.I1)] bool argLocked);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_PrimitivesLocked();

        /// <summary>
        /// Like the other DoNotUse_ members, this declares no parameters or result and only holds
        /// its place in the union section.
        /// </summary>
        void DoNotUse_FromString_16();
        void MoveByPlaceHolder();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Valid();
        void SetState_Alignment(TSmartUnionAlignmentType argValue);
        int GetState_MaxHeight();
        [return: MarshalAs(UnmanagedType.I1)] bool IsAccessible(TEditingAction argAction);
        void RebuildAfterLoad();
        void DeleteObjectFromUnion();
        void HandleBeforeClear();
        [return: MarshalAs(UnmanagedType.I1)] bool AllowSelectPrimsInUnion();
        void ExplodeToPrimitives();
        [return: MarshalAs(UnmanagedType.I1)] bool IsPrimitiveValidForUnion(
            [MarshalAs(UnmanagedType.Interface)] IPCB_Primitive argPrimitive);
        [return: MarshalAs(UnmanagedType.I1)] bool EditingHandlesEnabled();
        /// <summary>
        /// The three RotationHandle overloads each take their own slot in the order shown. C# picks
        /// an overload by argument count, so a call with two ref ints reaches the second of the
        /// three slots. The ref ints pass addresses that the native side writes the coordinates
        /// into.
        /// </summary>
        TCoordPoint GetState_RotationHandle();
        void GetState_RotationHandle(ref int argPntX, ref int argPntY);
        void GetState_RotationHandle(ref int argPntX, ref int argPntY,
            ref int argPnt1X, ref int argPnt1Y);
        /// <summary>
        /// The rotation centre has a struct-returning form and a ref-pair form in separate slots.
        /// Both must stay in this order.
        /// </summary>
        TCoordPoint GetState_RotationCenter();
        void GetState_RotationCenter(ref int argPntX, ref int argPntY);
        TSmartUnionObjectType GetState_UnionType();
        TCoordPoint GetState_Size();
        TSmartUnionAlignmentType GetState_Alignment();
        /// <summary>
        /// This placeholder sits between GetState_Alignment and GetState_ShowUnionShape and keeps
        /// the remaining union members in place.
        /// </summary>
        void DoNotUse_GetState_Primitives_37();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_ShowUnionShape();
        void SetState_ShowUnionShape(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_ExpansionEnabled();
        void SetState_ExpansionEnabled(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_RotationHandleEnabled();
        void SetState_RotationHandleEnabled(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_UseMiddleHandles();
        void SetState_UseMiddleHandles(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The rotation-handle offset is a plain int setter and getter pair. The order of the pair,
        /// getter first, must match the native slots.
        /// </summary>
        int GetState_RotationHandleOffset();
        void SetState_RotationHandleOffset(int argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_SilentRotate();
        void SetState_SilentRotate(
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        // IPCB_SmartUnionPlaceHolder
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_MultipleObjects();
        /// <summary>
        /// The placeholder section ends the vtable. Anything appended after Rebuild would need a
        /// matching native slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsFilled();
        /// <summary>
        /// The options are returned as an untyped object, so the caller must cast the result to the
        /// interface it expects before using it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] object GetState_Options();
        /// <summary>
        /// MultipleObjects is also declared on the options interface. Here it is a separate slot on
        /// the union object, reached only through this interface.
        /// </summary>
        void SetState_MultipleObjects(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void Rebuild();
    }
}
