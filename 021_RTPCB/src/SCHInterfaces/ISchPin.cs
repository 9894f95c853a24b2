/*
 * Declares ISchPin, the COM contract through which native and .NET code share one pin object. It
 * covers state getters and setters, containment, copy and replicate operations, parameter
 * handling, drawing and placement operations, and pin text, symbol and swap-id properties. Every
 * member is only a slot in an IUnknown-based vtable, so callers reach an implementation by
 * position and the declaration order is the binary contract. Strings cross as BSTR, booleans as
 * single bytes and object references as interface pointers, each fixed by a MarshalAs attribute.
 * Methods that deal in collections return nothing and take an ISafeInterfaceList argument instead.
 */
using RT_SafeInterfaceList;
using RT_SchDataModel;
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// ComVisible(true) exposes the interface to COM even where the assembly default hides types.
    /// InterfaceIsIUnknown gives a vtable of the three IUnknown slots followed by the members below
    /// in source order, with no IDispatch, so late-bound callers cannot use it. The Guid is the IID
    /// passed to QueryInterface, and changing it leaves existing clients unable to obtain the
    /// interface. COM interop does not put the inherited .NET interfaces' members into this vtable,
    /// so every expected slot must be declared here, and inserting, removing or reordering a member
    /// shifts every later slot.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("6AEBE7C3-FB5A-4B1F-90A9-6E5597B98DC5")]
    public interface ISchPin : IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// A ushort crosses as an unsigned 16-bit value and an int as a signed 32-bit value. The
        /// matching getters further down use the same types, so native code must declare the same
        /// widths on both sides.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// UnmanagedType.Interface passes an IGraphicalObject pointer rather than IUnknown. A null
        /// reference arrives as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField(
            [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.I1 sends the bool as one byte instead of the two-byte VARIANT_BOOL that
        /// COM interfaces use by default. Every bool parameter and return value in this interface
        /// carries the attribute, so native code must use a one-byte type on each of them.
        /// </summary>
        void SetState_IsAccessible(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The caller owns this BSTR for the length of the call, so the callee must copy the text
        /// if it keeps it. A null string arrives as a null BSTR, which native code conventionally
        /// treats as empty.
        /// </summary>
        void SetState_Text(
            [MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_TextForFindReplace(
            [MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argS);
        /// <summary>
        /// TObjectId is returned by value as a struct, so its managed declaration must match the
        /// native layout field for field. A mismatch corrupts the result without raising any
        /// marshaling error.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        /// <summary>
        /// For a native object the runtime wraps each returned container pointer in a callable
        /// wrapper. A null pointer comes back as a plain null, so callers must check before use.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_Original();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_Container();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_TopMostContainer();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalTopMostContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsInContainer();
        /// <summary>
        /// The name goes in as a BSTR. If the implementation returns a null pointer, the caller
        /// gets null rather than an exception.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName(
            [MarshalAs(UnmanagedType.BStr), In] string argName);
        int GetState_ParameterCount();
        /// <summary>
        /// The marshaler turns a returned BSTR into a .NET string and frees the native copy. The
        /// implementation must therefore allocate it with the SysAllocString family and give up
        /// ownership.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();
        ushort GetState_GeneralField();
        ushort GetState_GeneralField2();
        int GetState_LongGeneralField();
        int GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        int GetState_IndexInSheetForSave();
        int GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        int GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditable();
        void SetState_IgnoreOnLoad(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// Interface members default to hidden HRESULTs, so a failing HRESULT from any of these
        /// calls is thrown as a COMException rather than returned, and the declared result is the
        /// real out value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// In only sets the marshaling direction for the pointer. It does not stop the callee from
        /// changing the object behind it.
        /// </summary>
        void I_RestoreFromCopy(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer
                argCopyContainer);
        void I_CopyTo_ForgetOriginal(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer
                argContainer);
        void I_CopyTo_KeepOriginal(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer
                argContainer);
        int I_IndexOfObject(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void AddContainedObject(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void RemoveContainedObject(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        /// <summary>
        /// The position follows the object here, and it also follows the object in
        /// MoveObjectToIndex. The interface puts no range on it, so any bounds check is up to the
        /// implementation.
        /// </summary>
        void InsertObjectAt(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The struct is passed by reference as a pointer. In tells the marshaler that changes need
        /// not be copied back, so callers should not rely on seeing modifications to argObjectSet
        /// after the call.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// TUnitSystem is an enum passed as its underlying integer, followed by two one-byte flags,
        /// and the native signature must keep this parameter order.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit,
            [MarshalAs(UnmanagedType.I1)] bool argIsNewObject,
            [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// The two AddParameter overloads fill two consecutive vtable slots, the parameterless one
        /// first. COM has no overloading, so native code tells them apart only by slot, and an
        /// exported type library gives the second one a decorated name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType,
            [MarshalAs(UnmanagedType.BStr), In] string argName,
            [MarshalAs(UnmanagedType.BStr), In] string argValue);
        void RemoveParameter(
            [MarshalAs(UnmanagedType.Interface), In] ISchParameter argParameter);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        void IncrementString([MarshalAs(UnmanagedType.BStr), In] string argIncStringA,
            [MarshalAs(UnmanagedType.BStr), In] string argIncStringB,
            [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        void MoveObjectToIndex(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject,
            int argIndex);
        void MoveObjectToEnd(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void MoveObjectToBeginning(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void MoveObjectBehindReference(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove,
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove,
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// GetIteratedObjects, AddAllToListForSave, AddAllToListForSave_Additional and
        /// GetState_AllParameters all return void. The ISafeInterfaceList pointer is therefore the
        /// only argument through which they can hand objects back.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        void AddAllToListForSave(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        /// <summary>
        /// In adds nothing to a by-value bool. argSkipServerParameters marshals the same as the
        /// other one-byte flags.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame(
            [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
            [MarshalAs(UnmanagedType.I1), In] bool argSkipServerParameters);
        /// <summary>
        /// argDiffDescription travels as a pointer to a BSTR, so the callee may free the incoming
        /// string and store a new one, and the caller sees the replacement after return. The int
        /// result is separate from that text.
        /// </summary>
        int ReportAttributesDifferences(
            [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
            [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes,
            [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds(
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();
        /// <summary>
        /// SetIndexAtDeletion and GetIndexAtDeletion occupy different slots from
        /// SetState_IndexAtDeletion and GetState_IndexAtDeletion. The same holds for SetEnableDraw
        /// against SetState_EnableDraw and for SetState_SelectionFlag against SetState_Selection. A
        /// native vtable must supply every one of them, even if pairs share storage.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        /// <summary>
        /// TLocation, TCoordRect and TSize are exchanged by value, so their managed declarations
        /// must match native layout and packing exactly.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// Colors cross as unsigned 32-bit values with no attribute. The interface does not define
        /// how the bits are packed, so callers and implementation must agree on that convention
        /// themselves.
        /// </summary>
        UInt32 GetState_Color();
        UInt32 GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Thickened();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();
        /// <summary>
        /// TErrorKind is an enum from another namespace passed as its underlying integer, so the
        /// native side must use the same numeric values.
        /// </summary>
        RT_Workspace.TErrorKind GetState_ErrorKind();
        UInt32 GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        Byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// The memory index is a plain int with no bounds at this boundary. The matching setter,
        /// SetState_InSelectionMemory, takes the same index first and the flag second.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        int GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(UInt32 argColor);
        void SetState_AreaColor(UInt32 argColor);
        void SetState_Selection(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Thickened(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        /// <summary>
        /// These string parameters omit In, but a by-value BSTR is input-only anyway, so they
        /// marshal the same as the ones marked In.
        /// </summary>
        void SetState_LiveHighlightValue(
            [MarshalAs(UnmanagedType.BStr)] String argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(UInt32 argValue);
        void SetState_DisplayError(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString(
            [MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_CompilationMasked(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags(Byte argValue);
        void SetState_InSelectionMemory(
            int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(int argValue);
        void SetState_GraphicallyLocked(
            [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        void SetEnableDraw(
            [MarshalAs(UnmanagedType.I1)] bool argB);
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// RotateBy90 takes the center as a location struct and the quarter-turn as an enum.
        /// MoveByXY, MoveToXY and ShiftPositionByXY each take two signed 32-bit ints in x, y order.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// Only the one-byte result comes back. The parameter string is input only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters(
            [MarshalAs(UnmanagedType.BStr)] String argParameters);
        void InitiatePlacementProcess(
            [MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess(
            [MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue,
            rt_basic.TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
        void UpdateHighlightedSpots();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDelete();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();
        void RemoveAllParameters();
        void GetState_AllParameters(
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        void ResetAllSchParametersPosition();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Parameters();
        void OffsetParameters_Default();
        /// <summary>
        /// The name, designator, electrical, symbol and swap-id members come after all the general
        /// members. Their vtable offsets therefore depend on every declaration above them.
        /// </summary>
        void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Designator([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Orientation(Rt_Schematic.TRotationBy90 argValue);
        void SetState_Width(int argValue);
        void SetState_FormalType(Rt_Schematic.TStdLogicState argValue);
        void SetState_DefaultValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Description([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ShowName([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ShowDesignator([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// TPinElectrical comes from the RT_Workspace namespace, not from Rt_Schematic like the
        /// other enums here, and it crosses as its underlying integer.
        /// </summary>
        void SetState_Electrical(RT_Workspace.TPinElectrical argValue);
        void SetState_PinLength(int argValue);
        void SetState_IsHidden([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_HiddenNetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_Symbol_Inner(Rt_Schematic.TIeeeSymbol argValue);
        void SetState_Symbol_Outer(Rt_Schematic.TIeeeSymbol argValue);
        void SetState_Symbol_InnerEdge(Rt_Schematic.TIeeeSymbol argValue);
        void SetState_Symbol_OuterEdge(Rt_Schematic.TIeeeSymbol argValue);
        void SetState_SwapIdPart([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_SwapIdPin([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_SwapIdPartPin([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_SwapIdPair([MarshalAs(UnmanagedType.BStr)] string argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designator();
        Rt_Schematic.TRotationBy90 GetState_Orientation();
        int GetState_Width();
        Rt_Schematic.TStdLogicState GetState_FormalType();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DefaultValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Description();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowDesignator();
        RT_Workspace.TPinElectrical GetState_Electrical();
        int GetState_PinLength();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsHidden();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_HiddenNetName();
        Rt_Schematic.TIeeeSymbol GetState_Symbol_Inner();
        Rt_Schematic.TIeeeSymbol GetState_Symbol_Outer();
        Rt_Schematic.TIeeeSymbol GetState_Symbol_InnerEdge();
        Rt_Schematic.TIeeeSymbol GetState_Symbol_OuterEdge();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SwapIdPart();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SwapIdPin();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SwapIdPartPin();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SwapIdPair();
        /// <summary>
        /// Name and Designator each get the same block of accessors in the same order: position
        /// mode, rotation anchor, relative rotation, margin, font mode, font id and color. The
        /// getter and setter order varies inside a block, since anchor and relative rotation put
        /// the setter first, so a native vtable must follow this exact sequence.
        /// </summary>
        Rt_Schematic.TPinItemMode GetState_Name_PositionMode();
        void SetState_Name_PositionMode(Rt_Schematic.TPinItemMode argValue);
        void SetState_Name_CustomPosition_RotationAnchor(Rt_Schematic.TPinTextRotationAnchor argValue);
        Rt_Schematic.TPinTextRotationAnchor GetState_Name_CustomPosition_RotationAnchor();
        void SetState_Name_CustomPosition_RotationRelative(Rt_Schematic.TRotationBy90 argValue);
        Rt_Schematic.TRotationBy90 GetState_Name_CustomPosition_RotationRelative();
        int GetState_Name_CustomPosition_Margin();
        void SetState_Name_CustomPosition_Margin(int argValue);
        Rt_Schematic.TPinItemMode GetState_Name_FontMode();
        void SetState_Name_FontMode(Rt_Schematic.TPinItemMode argValue);
        int GetState_Name_CustomFontID();
        void SetState_Name_CustomFontID(int argValue);
        UInt32 GetState_Name_CustomColor();
        void SetState_Name_CustomColor(UInt32 argValue);
        Rt_Schematic.TPinItemMode GetState_Designator_PositionMode();
        void SetState_Designator_PositionMode(Rt_Schematic.TPinItemMode argValue);
        void SetState_Designator_CustomPosition_RotationAnchor(Rt_Schematic.TPinTextRotationAnchor argValue);
        Rt_Schematic.TPinTextRotationAnchor GetState_Designator_CustomPosition_RotationAnchor();
        void SetState_Designator_CustomPosition_RotationRelative(Rt_Schematic.TRotationBy90 argValue);
        Rt_Schematic.TRotationBy90 GetState_Designator_CustomPosition_RotationRelative();
        int GetState_Designator_CustomPosition_Margin();
        void SetState_Designator_CustomPosition_Margin(int argValue);
        Rt_Schematic.TPinItemMode GetState_Designator_FontMode();
        void SetState_Designator_FontMode(Rt_Schematic.TPinItemMode argValue);
        int GetState_Designator_CustomFontID();
        void SetState_Designator_CustomFontID(int argValue);
        UInt32 GetState_Designator_CustomColor();
        void SetState_Designator_CustomColor(UInt32 argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_PadDesignator();
        int GetState_PinDesignatorSuperscriptFontID();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchComponent OwnerComponent();
        [return: MarshalAs(UnmanagedType.BStr)]
        String FullDesignator();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusPin();
        /// <summary>
        /// Both members take another ISchPin as an interface pointer; one returns a one-byte flag
        /// and the other nothing. A failing HRESULT from SwapWithPin surfaces as a COMException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Allow_SwapWithPin([MarshalAs(UnmanagedType.Interface)] ISchPin argPin);
        void SwapWithPin([MarshalAs(UnmanagedType.Interface)] ISchPin argPin);
        [return: MarshalAs(UnmanagedType.BStr)]
        String GetState_SwapIdPartAndPartPin();
        void SetState_SwapIdPartAndPartPin([MarshalAs(UnmanagedType.BStr)] String argValue);
        Rt_Schematic.TSize GetState_Symbol_LineWidth();
        void SetState_Symbol_LineWidth(Rt_Schematic.TSize argValue);
        int GetState_PinPackageLength();
        void SetState_PinPackageLength(int argValue);
        /// <summary>
        /// Propagation delay crosses as a 64-bit double, the only floating-point value in the
        /// interface. Its unit is not fixed here.
        /// </summary>
        double GetState_PropagationDelay();
        void SetState_PropagationDelay(double argValue);
    }
}
