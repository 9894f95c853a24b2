/*
 * Declares the COM-visible rectangle contract that native and managed schematic code call through
 * an early-bound IUnknown vtable. It pairs GetState_ readers with SetState_ writers for stored
 * fields, and adds container, parameter, copy, placement, geometry and drawing operations that act
 * on one rectangle object. Each argument and return whose width could differ between the two sides
 * carries an explicit MarshalAs, so both sides agree on the binary layout. A caller gets this
 * interface from an object through QueryInterface with the Guid below and then calls members
 * directly, since there is no IDispatch path.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// InterfaceIsIUnknown lays the methods out as vtable slots in declaration order. Inserting,
    /// removing or reordering any member, the overloads included, shifts every later slot and
    /// breaks callers built against the current order. The Guid is the identity QueryInterface
    /// matches on, and under COM rules a published interface layout does not change under the same
    /// Guid.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("05B5327D-BCAC-4D0D-BD43-C260D9719661")]
    public interface IRectangle
      : IGraphicalObject, IBasicContainer
    {

        /// <summary>
        /// U2 sends the value as an unsigned 16-bit number, so it holds 0 to 65535. The Long
        /// variants below use signed 32-bit I4 instead.
        /// </summary>
        void SetState_GeneralField([In] [MarshalAs(UnmanagedType.U2)] UInt16 argValue);
        void SetState_GeneralField2([In] [MarshalAs(UnmanagedType.U2)] UInt16 argValue);
        void SetState_LongGeneralField([In] [MarshalAs(UnmanagedType.I4)] Int32 argValue);
        void SetState_LongGeneralField2([In] [MarshalAs(UnmanagedType.I4)] Int32 argValue);
        void SetState_GraphicalObjectField([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// I1 sends the bool as a single byte instead of the default four-byte Win32 BOOL. Every
        /// bool parameter and bool return in this interface uses I1, so the native side must read
        /// and write exactly one byte.
        /// </summary>
        void SetState_IsAccessible([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// BStr sends a length-prefixed COM string that the marshaller allocates for the call. The
        /// callee must copy the text if it needs it after returning, and a null managed string
        /// crosses as a null BSTR.
        /// </summary>
        void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_IndexInSheetForSave([In] [MarshalAs(UnmanagedType.I4)] Int32 argValue);
        void SetState_OwnerIndexForSave([In] [MarshalAs(UnmanagedType.I4)] Int32 argValue);
        void SetState_OwnerIndexForSaveAdditionalList([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion([In] [MarshalAs(UnmanagedType.I4)] Int32 argValue);
        void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argS);
        /// <summary>
        /// TObjectId has no MarshalAs, so it crosses with the default marshalling for its type. The
        /// same holds for TLocation, TCoordRect, TSize and the enum-typed members, and enums travel
        /// as their underlying integer type.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        /// <summary>
        /// Interface returns hand back a COM pointer that the runtime wraps. A null native pointer
        /// arrives as a null reference, which callers of these container getters need to allow for.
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
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter GetState_ParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argName);
        /// <summary>
        /// An Int32 return without MarshalAs still crosses as a signed 32-bit value, matching the
        /// explicit I4 arguments elsewhere.
        /// </summary>
        Int32 GetState_ParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();
        UInt16 GetState_GeneralField();
        UInt16 GetState_GeneralField2();
        Int32 GetState_LongGeneralField();
        Int32 GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        Int32 GetState_IndexInSheetForSave();
        Int32 GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        Int32 GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        Int32 I_IndexOfObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void InsertObjectAt([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] [MarshalAs(UnmanagedType.I4)] Int32 argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// ref passes the set by address, and [In] tells the marshaller not to copy it back when it
        /// has to build a copy. The callee's changes therefore reach the caller only when the
        /// struct is pinned in place rather than copied.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
        void SetState_Default([In] Rt_Schematic.TUnitSystem argUnit, [In] [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In] [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// Both AddParameter overloads take their own consecutive slots. COM has no overloading by
        /// name, so an exported type library gives the second one a distinct name while the vtable
        /// order stays as declared.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter([In] Rt_Schematic.TParameterType argParamType, [In] [MarshalAs(UnmanagedType.BStr)] string argName, [In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void RemoveParameter([In] [MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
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
        void IncrementString([In] [MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In] [MarshalAs(UnmanagedType.BStr)] string argIncStringB, [In] [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        Int32 ObjectsCount();
        Int32 ObjectsCount_AllLevels();
        void MoveObjectToIndex([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] [MarshalAs(UnmanagedType.I4)] Int32 argIndex);
        void MoveObjectToEnd([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectToBeginning([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The method returns nothing and has only inbound arguments. Its results can reach the
        /// caller only through the list object passed in or through the rectangle's own state.
        /// </summary>
        void GetIteratedObjects([In] Rt_Schematic.TIterationDepth argIterationDepth,
      [In] [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// These list parameters carry no [In], but as interface pointers they still pass by value.
        /// As with GetIteratedObjects, the only way back to the caller is through the lists
        /// themselves.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In] [MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// ref with BStr makes argDiffDescription in/out: the caller's string is sent, and whatever
        /// BSTR the callee leaves there replaces the managed string after the call. The Int32
        /// result comes back separately as the return value.
        /// </summary>
        Int32 ReportAttributesDifferences([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In] [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// These have the same signatures as SetState_IndexAtDeletion and GetState_IndexAtDeletion
        /// above but are separate vtable entries. Neither pair can be removed without shifting
        /// later slots.
        /// </summary>
        void SetIndexAtDeletion([In] [MarshalAs(UnmanagedType.I4)] Int32 argIndex);
        Int32 GetIndexAtDeletion();
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// Colours use U4 so the full unsigned 32-bit value crosses with no sign change.
        /// GetState_ErrorColor and the three colour setters use the same width.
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
        Int32 GetState_OwnerPartId();
        /// <summary>
        /// U1 limits the mode to one unsigned byte, 0 to 255. Its setter and the selection memory
        /// flags use the same width.
        /// </summary>
        Byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();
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
        /// argMemoryIndex crosses as signed 32-bit, and the matching setter takes the same index
        /// followed by the one-byte value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory([In] [MarshalAs(UnmanagedType.I4)] Int32 argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        Int32 GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        /// <summary>
        /// The location is passed by value, so any change the callee makes to its copy is never
        /// seen by the caller.
        /// </summary>
        void SetState_Location([In] rt_basic.TLocation argLocation);
        void SetState_Color([In] [MarshalAs(UnmanagedType.U4)] UInt32 argColor);
        void SetState_AreaColor([In] [MarshalAs(UnmanagedType.U4)] UInt32 argColor);
        void SetState_Selection([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Thickened([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId([In] [MarshalAs(UnmanagedType.I4)] Int32 argValue);
        void SetState_OwnerPartDisplayMode([In] [MarshalAs(UnmanagedType.U1)] Byte argValue);
        void SetState_LiveHighlightValue([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind([In] RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor([In] [MarshalAs(UnmanagedType.U4)] UInt32 argValue);
        void SetState_DisplayError([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags([In] [MarshalAs(UnmanagedType.U1)] Byte argValue);
        void SetState_InSelectionMemory([In] [MarshalAs(UnmanagedType.I4)] Int32 argMemoryIndex, [In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex([In] [MarshalAs(UnmanagedType.I4)] Int32 argValue);
        void SetState_GraphicallyLocked([In] [MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        void SetEnableDraw([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// The rectangle comes back by value in the return slot, with no MarshalAs and no separate
        /// out parameter.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();
        rt_basic.TLocation GetState_CenterLocation();
        void ResetErrorFields();
        void RotateBy90([In] rt_basic.TLocation argCenter, [In] Rt_Schematic.TRotationBy90 arg);
        /// <summary>
        /// Both offsets are signed 32-bit, so negative moves are representable. For example,
        /// MoveByXY(-10, 5) passes -10 unchanged as I4. MoveToXY and ShiftPositionByXY take the
        /// same pair of widths.
        /// </summary>
        void MoveByXY([In] [MarshalAs(UnmanagedType.I4)] Int32 argX, [In] [MarshalAs(UnmanagedType.I4)] Int32 argY);
        void MoveToXY([In] [MarshalAs(UnmanagedType.I4)] Int32 argX, [In] [MarshalAs(UnmanagedType.I4)] Int32 argY);
        void Mirror([In] rt_basic.TLocation argxis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([In] [MarshalAs(UnmanagedType.BStr)] string argParameters);
        void InitiatePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// Pairs a one-byte selection flag with a location passed by value, in that argument order.
        /// </summary>
        void SetSelectionWithHitLocation([In] [MarshalAs(UnmanagedType.I1)] bool argValue, [In] rt_basic.TLocation argLocation);
        void ShiftPositionByXY([In] [MarshalAs(UnmanagedType.I4)] Int32 argX, [In] [MarshalAs(UnmanagedType.I4)] Int32 argY);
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
        /// <summary>
        /// A single one-byte flag is the only input that separates the rectangle alone from the
        /// rectangle together with its children.
        /// </summary>
        void InvalidateBoundsRect([In] [MarshalAs(UnmanagedType.I1)] bool argWithChildren);
        /// <summary>
        /// The hash comes back as a BSTR that the runtime turns into a managed string and frees.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// Push takes no argument and returns nothing, while Pop reports a one-byte bool result.
        /// They are consecutive slots.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();
        /// <summary>
        /// The corner, line and fill members sit last in the vtable. Appending after
        /// GetState_Transparent is the only change that leaves every existing slot position in
        /// place, and the Guid rule above still applies.
        /// </summary>
        void SetState_Corner([In] rt_basic.TLocation argLocation);
        void SetState_LineStyle([In] Rt_Schematic.TLineStyle argValue);
        /// <summary>
        /// The line width crosses as a TSize struct rather than a plain integer, passed by value
        /// with default marshalling.
        /// </summary>
        void SetState_LineWidth([In] Rt_Schematic.TSize argSize);
        void SetState_IsSolid([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Transparent([In] [MarshalAs(UnmanagedType.I1)] bool argB);
        rt_basic.TLocation GetState_Corner();
        Rt_Schematic.TLineStyle GetState_LineStyle();
        Rt_Schematic.TSize GetState_LineWidth();
        /// <summary>
        /// The solid and transparent flags are stored and read as separate one-byte bools. Setting
        /// one does not, by this signature alone, imply anything about the other.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
    }
}
