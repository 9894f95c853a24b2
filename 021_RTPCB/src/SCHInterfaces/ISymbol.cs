/*
 * Declares the COM contract for a schematic symbol object. It covers scalar state accessors, text
 * and id strings, container and ownership queries, editing of the child-object list, parameters,
 * save and deletion bookkeeping, and graphical placement and transforms. The interface is
 * IUnknown-based, so callers bind by vtable slot and the declaration order of members is the
 * binary layout. Strings cross as BSTRs and booleans as single bytes. The marshaling attributes on
 * each signature are therefore part of the contract, and any COM caller or implementer must match
 * them.
 */
using System;
using System.Runtime.InteropServices;
using Rt_Schematic;
using rt_basic;
using Basic;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using RT_Workspace;

namespace SCHInterfaces
{
    /// <summary>
    /// ComVisible exposes the interface to COM. InterfaceIsIUnknown gives early-bound vtable
    /// dispatch with no IDispatch, so late-bound script callers cannot use it. The Guid is the IID
    /// that QueryInterface matches, and changing it makes existing clients fail to obtain the
    /// interface.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B89C033C-94E9-4A8C-A1AB-E36298CC5BFE")]
    public interface ISymbol : IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// For a COM interface the runtime assigns slots only to members declared in this body,
        /// after the three IUnknown slots. The base interfaces listed above add no slots, so this
        /// method is slot 3. Inserting, removing or reordering any member shifts every later slot
        /// and breaks binary callers.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        /// <summary>
        /// The plain fields cross as 16-bit unsigned values and the Long variants as 32-bit signed
        /// ints. A value such as 70000 must be cast to fit the ushort setters, and the cast
        /// truncates it to 4464.
        /// </summary>
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// MarshalAs I1 sends the bool as one byte rather than the default four-byte Win32 BOOL.
        /// The COM side must read a single byte here, or it will misread the argument.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The string is sent as a length-prefixed BSTR allocated for the call. [In] means nothing
        /// is copied back to the managed string.
        /// </summary>
        void SetState_Text([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_TextForFindReplace([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        void SetState_UniqueId([In] [MarshalAs(UnmanagedType.BStr)] string argS);
        TObjectId GetState_ObjectId();
        /// <summary>
        /// Interface results come back as COM pointers that the runtime wraps in a callable
        /// wrapper. Under COM rules the reference returned is owned by the caller, and the wrapper
        /// releases it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Original();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Container();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalContainer();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_TopMostContainer();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalTopMostContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsInContainer();
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter GetState_ParameterByName([In] [MarshalAs(UnmanagedType.BStr)] string argName);
        int GetState_ParameterCount();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ParameterString();
        ushort GetState_GeneralField();
        ushort GetState_GeneralField2();
        int GetState_LongGeneralField();
        int GetState_LongGeneralField2();
        [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalObjectField();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsAccessible();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Text();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_TextForFindReplace();
        int GetState_IndexInSheetForSave();
        int GetState_OwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnerIndexForSaveAdditionalList();
        int GetState_IndexAtDeletion();
        [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_Handle();
        /// <summary>
        /// The three replicate methods have identical signatures and differ only by slot. Swapping
        /// two declarations would compile cleanly but call the wrong method at run time.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_SetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_TransferOriginal();
        void I_RestoreFromCopy([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        /// <summary>
        /// The ForgetOriginal and KeepOriginal copy methods share one signature and are told apart
        /// only by their slot position.
        /// </summary>
        void I_CopyTo_ForgetOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        int I_IndexOfObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void InsertObjectAt([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)] bool IsContainedIn([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)] bool ContainsAsFieldObject([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The set is passed by reference, so the COM side receives a pointer to it. [In]
        /// suppresses copying changes back when the struct needs marshaling, so edits to
        /// argObjectSet may not reach the caller.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
        void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// COM has no overloading, so the two AddParameter forms occupy two consecutive slots in
        /// this order. The parameterless form comes first, and swapping the declarations changes
        /// which slot each form binds to.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter();
        [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter(TParameterType argParamType, [In] [MarshalAs(UnmanagedType.BStr)] string argName, [In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void RemoveParameter([In] [MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser();
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_DescriptionString();
        void IncrementString([In] [MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In] [MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        void MoveObjectToIndex([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectToBeginning([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The list is passed as an interface pointer, so the callee works on the caller's own list
        /// object and not a copy. Anything it adds is visible to the caller after the call, and the
        /// same holds for both save-list methods below.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        [return: MarshalAs(UnmanagedType.I1)] bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In] [MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
        /// <summary>
        /// The BStr by ref gives the callee a pointer to a BSTR that it may free and replace. On
        /// return the marshaler turns the new BSTR into argDiffDescription and discards the old
        /// one. The int result is returned separately from that text.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([In] [MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: MarshalAs(UnmanagedType.Interface)] ISchDataContainer GetSchDataContainer();
        /// <summary>
        /// These occupy separate slots from SetState_IndexAtDeletion and GetState_IndexAtDeletion,
        /// which have the same signatures. Each is bound purely by position, so callers reach
        /// whichever implementation sits in that slot.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        TLocation GetState_Location();
        /// <summary>
        /// Colors cross as unsigned 32-bit values, so every bit pattern, including those with the
        /// top bit set, passes without sign conversion.
        /// </summary>
        uint GetState_Color();
        uint GetState_AreaColor();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Selection();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableDraw();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Disabled();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Dimmed();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_Thickened();
        int GetState_OwnerPartId();
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_PopupString();
        TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_CompilationMasked();
        byte GetState_SelectionMemoryFlags();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableAddToHotSpots();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_ContextHelpTopicName();
        int GetState_UnionIndex();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_GraphicallyLocked();
        /// <summary>
        /// These setters follow the order of the getters above, except that PopupString and
        /// ContextHelpTopicName have no setter in this interface. Those two values are read-only
        /// through it.
        /// </summary>
        void SetState_Location(TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        /// <summary>
        /// Unlike ErrorString this parameter has no [In]. For a string passed by value [In] is
        /// already the default, so both marshal the same way.
        /// </summary>
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([In] [MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags(byte argValue);
        void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(int argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: MarshalAs(UnmanagedType.I1)] bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        /// <summary>
        /// This is a separate slot from SetState_EnableDraw despite the identical signature. At the
        /// binary level the two are distinct entry points.
        /// </summary>
        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
        TCoordRect GetState_OwnBoundingRectangle();
        [return: MarshalAs(UnmanagedType.I1)] bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: MarshalAs(UnmanagedType.BStr)] string GetState_LocationString();
        TLocation GetState_CenterLocation();
        void ResetErrorFields();
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(TLocation argxis);
        /// <summary>
        /// The parameter string crosses as a BSTR, and the one-byte bool result is the only outcome
        /// this signature reports.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
        void InitiatePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([In] [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
        void UpdateHighlightedSpots();
        [return: MarshalAs(UnmanagedType.I1)] bool CanDragWires();
        [return: MarshalAs(UnmanagedType.I1)] bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAs(UnmanagedType.I1)] bool CanDelete();
        [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUserInPhysicalDocument();
        [return: MarshalAs(UnmanagedType.I1)] bool IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)] string GetHash();
        /// <summary>
        /// Push takes no arguments and returns nothing. Pop returns a one-byte bool, so callers
        /// must read that byte to learn the outcome of each pop.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)] bool PopOwnerContainer();
        /// <summary>
        /// This block is last in the vtable, and it is the only place where members can be appended
        /// without shifting earlier slots. Setters come before their getters here, in the same
        /// Orientation, Symbol, IsMirrored, LineWidth, ScaleFactor order.
        /// </summary>
        void SetState_Orientation(TRotationBy90 argValue);
        void SetState_Symbol(TIeeeSymbol argValue);
        void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// TSize is passed by value with no MarshalAs, so its layout comes from the type's own
        /// definition and must match the COM side field for field.
        /// </summary>
        void SetState_LineWidth(TSize argValue);
        void SetState_ScaleFactor(int argValue);
        TRotationBy90 GetState_Orientation();
        TIeeeSymbol GetState_Symbol();
        [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsMirrored();
        TSize GetState_LineWidth();
        int GetState_ScaleFactor();
    }
}
