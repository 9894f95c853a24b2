/*
 * Declares a COM interface, fixed by the IID in its Guid attribute, over an object that holds
 * parameters, contained child objects, parts, display modes, pins, aliases and implementations,
 * and exposes its location, colours, selection, error and library state. Calls are bound early
 * through a vtable, so each member's slot comes from its place in the declaration order. Managed
 * callers and the object behind the pointer must agree on that order, on each signature and on
 * each MarshalAs choice. Strings cross as BSTRs, bools as single bytes, colours as unsigned 32-bit
 * values, and interface references as COM pointers.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using RT_Workspace;
using Rt_Schematic;
using rt_basic;

namespace SCHInterfaces
{
    /// <summary>
    /// InterfaceIsIUnknown gives a vtable-only interface with no IDispatch, so only early-bound
    /// callers can use it. The runtime builds its slots from the members declared here, after the
    /// three IUnknown slots. Members of the listed base interfaces do not enter this layout.
    /// Adding, removing or reordering any member below shifts every later slot and breaks binary
    /// agreement with the object.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("F9D2D109-2D4A-4B7E-AD59-E3B474A35BAA")]
    public interface ISchComponent : IParametrizedGroup, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// This is the first declared member, so it takes vtable slot 3, after QueryInterface,
        /// AddRef and Release. A ushort with no MarshalAs crosses as two unsigned bytes.
        /// </summary>
        void SetState_GeneralField([In] ushort argValue);

        /// <summary>
        /// This takes slot 4, one past the member above. Inserting a member anywhere above it would
        /// move this one to slot 5, and the object would then run the wrong method.
        /// </summary>
        void SetState_GeneralField2([In] ushort argValue);

        void SetState_LongGeneralField([In] int argValue);

        void SetState_LongGeneralField2([In] int argValue);

        /// <summary>
        /// Passes a COM interface pointer to the graphical object. A null reference goes across as
        /// a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// I1 makes the bool a single byte, where zero means false. Without it, the default bool
        /// marshaling uses a four-byte BOOL, and the two sides would read different widths.
        /// </summary>
        void SetState_IsAccessible([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The string crosses as a length-prefixed UTF-16 BSTR allocated for the call.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave([In] int argValue);

        void SetState_OwnerIndexForSave([In] int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion([In] int argValue);

        /// <summary>
        /// The getter for this value is declared much further down. Slot numbers follow declaration
        /// order, not pairing, so the two members sit far apart in the vtable.
        /// </summary>
        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// The struct comes back by value. Its managed layout must match what the object writes, or
        /// every field after the first mismatch is read from the wrong bytes.
        /// </summary>
        TObjectId GetState_ObjectId();

        /// <summary>
        /// The returned interface pointer is wrapped as a managed reference, and a null pointer
        /// arrives as null. Callers must check for null before using it.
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
        /// The parameter is looked up by a BSTR name. The result comes back as an interface
        /// pointer, which may be null like the other interface returns here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_ParameterCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();

        /// <summary>
        /// The setter above has no MarshalAs and this return uses I2, but both move exactly two
        /// bytes. The 16 bits therefore round-trip unchanged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I2)]
        ushort GetState_GeneralField();

        [return: MarshalAs(UnmanagedType.I2)]
        ushort GetState_GeneralField2();

        /// <summary>
        /// I4 states the default for int explicitly, so the return is four bytes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_LongGeneralField();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_LongGeneralField2();

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAccessible();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_IndexInSheetForSave();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_OwnerIndexForSave();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_IndexAtDeletion();

        [return: MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditable();

        void SetState_IgnoreOnLoad([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// The three replicate members take no arguments and each returns a container pointer.
        /// Anything they produce reaches the caller only through that return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// The copy and restore members from here on take a container pointer and return nothing.
        /// Any effect shows up in the argument or in this object, never in a return value.
        /// </summary>
        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        /// <summary>
        /// Takes a container pointer and returns a plain int, four bytes by default, giving its
        /// position.
        /// </summary>
        int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        /// <summary>
        /// Takes both the object to insert and a four-byte integer position, in that order.
        /// </summary>
        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// The set is passed by reference with [In], which tells the marshaler to copy data into
        /// the call only. For a type it must copy rather than pin, changes made by the callee are
        /// not copied back.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);

        /// <summary>
        /// Takes a unit-system value and two single-byte flags in this order. Swapping the two
        /// bools compiles but passes each value to the other's meaning.
        /// </summary>
        void SetState_Default([In] TUnitSystem argUnit, [In][MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [In][MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// This overload and the next are resolved by C# at compile time, but COM sees them as two
        /// separate consecutive slots. The parameterless one comes first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        /// <summary>
        /// Takes a parameter-type value, then a name and a value as BSTRs, and returns the new
        /// parameter's interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter([In] TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void RemoveParameter([In][MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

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

        /// <summary>
        /// The first two strings are BSTR inputs. The bool carries I1 but no [In], which changes
        /// nothing for a by-value argument.
        /// </summary>
        void IncrementString([In][MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        /// <summary>
        /// The two count methods return four-byte ints with no MarshalAs, which is the default
        /// width for int.
        /// </summary>
        int ObjectsCount();

        int ObjectsCount_AllLevels();

        void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, [In] int argIndex);

        void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectBehindReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// Returns nothing, so any objects it reports can reach the caller only through the
        /// supplied list. The caller creates and owns that list.
        /// </summary>
        void GetIteratedObjects([In] TIterationDepth argIterationDepth, [In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Takes two caller-supplied lists in a fixed order, old objects then new objects. Passing
        /// them the other way round compiles without error.
        /// </summary>
        void AddAllToListForSave([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Compares against another container. The single-byte flag selects whether server
        /// parameters are skipped.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// The BSTR is passed by ref, so the callee may free the incoming string and hand back a
        /// new one, which replaces the caller's variable. The four-byte int return comes back
        /// alongside it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int ReportAttributesDifferences([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In][MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

        void ExportToDebug();

        void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        /// <summary>
        /// Both document getters return an interface pointer, which may be null like the other
        /// interface returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

        void DestroyObject();

        /// <summary>
        /// The return type is qualified with its namespace, and the value comes back as a COM
        /// interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// This method pair and the SetState_IndexAtDeletion and GetState_IndexAtDeletion pair are
        /// four distinct slots with the same signatures.
        /// </summary>
        void SetIndexAtDeletion([In] int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// Location comes back by value, so the struct must match the native layout exactly.
        /// </summary>
        TLocation GetState_Location();

        /// <summary>
        /// U4 keeps the full 32-bit unsigned range. A value with the high bit set, such as
        /// 0x80000000, comes back as 2147483648, not as a negative number.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U4)]
        uint GetState_Color();

        [return: MarshalAs(UnmanagedType.U4)]
        uint GetState_AreaColor();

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

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_OwnerPartId();

        /// <summary>
        /// U1 carries the display mode as one unsigned byte, so values range from 0 to 255.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();

        TErrorKind GetState_ErrorKind();

        [return: MarshalAs(UnmanagedType.U4)]
        uint GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        /// <summary>
        /// The flags travel as one unsigned byte. The getter below reads a single entry by a
        /// four-byte index.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        byte GetState_SelectionMemoryFlags();

        /// <summary>
        /// The index goes across as a plain four-byte int. Its valid range is not stated here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory([In] int argMemoryIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_UnionIndex();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

        /// <summary>
        /// The location struct is copied in by value, so the callee's changes to that copy never
        /// reach the caller.
        /// </summary>
        void SetState_Location([In] TLocation argLocation);

        void SetState_Color([In][MarshalAs(UnmanagedType.U4)] uint argColor);

        void SetState_AreaColor([In][MarshalAs(UnmanagedType.U4)] uint argColor);

        void SetState_Selection([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_EnableDraw([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Disabled([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Dimmed([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_Thickened([In][MarshalAs(UnmanagedType.I1)] bool argB);

        void SetState_OwnerPartId([In] int argValue);

        void SetState_OwnerPartDisplayMode([In][MarshalAs(UnmanagedType.U1)] byte argValue);

        void SetState_LiveHighlightValue([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind([In] TErrorKind argValue);

        void SetState_ErrorColor([In][MarshalAs(UnmanagedType.U4)] uint argValue);

        void SetState_DisplayError([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags([In][MarshalAs(UnmanagedType.U1)] byte argValue);

        /// <summary>
        /// The int index comes before the bool, matching the order of the getter above.
        /// </summary>
        void SetState_InSelectionMemory([In] int argMemoryIndex, [In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex([In] int argValue);

        void SetState_GraphicallyLocked([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        /// <summary>
        /// Takes no arguments and returns nothing, so any effect is on this object's own state.
        /// </summary>
        void SetState_xSizeySize();

        void SetEnableDraw([In][MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// The rectangle struct comes back by value. The bool method after it is a separate slot.
        /// </summary>
        TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        TLocation GetState_CenterLocation();

        void ResetErrorFields();

        /// <summary>
        /// The rotation value crosses as its underlying integer, after the location struct passed
        /// by value.
        /// </summary>
        void RotateBy90([In] TLocation argCenter, [In] TRotationBy90 arg);

        /// <summary>
        /// Both move methods take two four-byte ints. This one and MoveToXY differ only by name and
        /// slot, so a call sent to the wrong slot would still marshal cleanly.
        /// </summary>
        void MoveByXY([In] int argX, [In] int argY);

        void MoveToXY([In] int argX, [In] int argY);

        void Mirror([In] TLocation argxis);

        /// <summary>
        /// Takes one BSTR holding the parameters and returns a single-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([In][MarshalAs(UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// Initiate and Finalize take the same kind of argument in adjacent slots. Nothing in this
        /// declaration enforces calling them in that order.
        /// </summary>
        void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([In][MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Passes a single-byte flag, then a location struct by value.
        /// </summary>
        void SetSelectionWithHitLocation([In][MarshalAs(UnmanagedType.I1)] bool argValue, [In] TLocation argLocation);

        void ShiftPositionByXY([In] int argX, [In] int argY);

        void UpdateHighlightedSpots();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();

        /// <summary>
        /// The two Mark methods take no arguments and return nothing.
        /// </summary>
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
        /// The single-byte flag chooses whether child bounds are included.
        /// </summary>
        void InvalidateBoundsRect([In][MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// Push returns nothing, while Pop returns a single-byte bool. That result is the only way
        /// a caller can learn the outcome of a pop.
        /// </summary>
        void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        void RemoveAllParameters();

        /// <summary>
        /// Returns nothing, so results can reach the caller only through the supplied list.
        /// </summary>
        void GetState_AllParameters([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        void ResetAllSchParametersPosition();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Parameters();

        void OffsetParameters_Default();

        /// <summary>
        /// The display mode is a byte, matching the width used by the getter and by
        /// DeleteDisplayMode.
        /// </summary>
        void SetState_DisplayMode([In][MarshalAs(UnmanagedType.U1)] byte argValue);

        /// <summary>
        /// The Check and CheckValidity setters here and the NoCheck setters further down each take
        /// one int. They are separate slots, so choosing between them is the only way to choose the
        /// variant.
        /// </summary>
        void SetState_DisplayModeCount_Check([In] int argValue);

        void SetState_ShowHiddenPins([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DisplayFieldNames([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_CurrentPartID([In] int argValue);

        /// <summary>
        /// Takes one four-byte part count.
        /// </summary>
        void SetState_PartCount_CheckValidity([In] int argValue);

        /// <summary>
        /// The orientation crosses as the integer behind the enum value.
        /// </summary>
        void SetState_Orientation([In] TRotationBy90 argValue);

        void SetState_DesignatorLocked([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PartIdLocked([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_PinsMoveable([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The pin colour is an unsigned 32-bit value, like the other colours.
        /// </summary>
        void SetState_PinColor([In][MarshalAs(UnmanagedType.U4)] uint argValue);

        void SetState_OverideColors([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IsMirrored([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ShowHiddenFields([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ComponentKind([In] TComponentKind argValue);

        void SetState_LibraryPath([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SourceLibraryName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_DatabaseTableName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UseLibraryName([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UseDBTableName([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DesignItemId([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SymbolReference([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_LibReference([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SheetPartFileName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TargetFileName([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ComponentDescription([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_AliasAsText([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// Takes an int position and a BSTR. The matching count and getter appear later in the
        /// getter block.
        /// </summary>
        void SetState_AliasAt([In] int argi, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_FilePosition([In] int argValue);

        void SetState_FromDatabaseParameters([In][MarshalAs(UnmanagedType.BStr)] string argParameters);

        void SetState_FromDesignLibraryParameters([In][MarshalAs(UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// Passes the variant option as a COM interface pointer, qualified with its namespace.
        /// </summary>
        void SetState_VariantOption([In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.IVariantOption argValue);

        void SetState_IsUserConfigurable([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// The vault, item and revision identifiers from here on are plain BSTRs. The interface
        /// does no format check on them.
        /// </summary>
        void SetState_VaultGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ItemGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_RevisionGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SymbolVaultGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SymbolItemGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SymbolRevisionGUID([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_SmartUpdateParams([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Takes a byte display mode and a BSTR name. The matching getter takes the same byte.
        /// </summary>
        void SetState_CustomDisplayModeName([In][MarshalAs(UnmanagedType.U1)] byte argDisplayMode, [In][MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The getters from here mirror the setters above. Their slots still follow this second
        /// block's own order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        byte GetState_DisplayMode();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_DisplayModeCount();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowHiddenPins();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayFieldNames();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_CurrentPartID();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PartCount();

        /// <summary>
        /// The enum comes back by value as its underlying integer.
        /// </summary>
        TRotationBy90 GetState_Orientation();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DesignatorLocked();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PartIdLocked();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_PinsMoveable();

        [return: MarshalAs(UnmanagedType.U4)]
        uint GetState_PinColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OverideColors();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMirrored();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowHiddenFields();

        TComponentKind GetState_ComponentKind();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LibraryPath();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SourceLibraryName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DatabaseTableName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseLibraryName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseDBTableName();

        /// <summary>
        /// The enum type is qualified with its namespace and comes back by value.
        /// </summary>
        RT_Library.TLibIdentifierKind GetState_LibIdentifierKind();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LibraryIdentifier();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DesignItemId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SymbolReference();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LibReference();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SheetPartFileName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_TargetFileName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ComponentDescription();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_AliasAsText();

        /// <summary>
        /// Returns a four-byte count, which pairs with the alias getter and setter that take an int
        /// index.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_AliasCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_AliasAt([In] int argi);

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_FilePosition();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ConfiguratorName();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsUserConfigurable();

        /// <summary>
        /// The three implementation lookups take one or two BSTRs and return an interface pointer,
        /// which may be null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation GetState_ImplementationByModelName([In][MarshalAs(UnmanagedType.BStr)] string argS);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation GetState_ImplementationByModelNameAndType([In][MarshalAs(UnmanagedType.BStr)] string argModelName, [In][MarshalAs(UnmanagedType.BStr)] string argModelType);

        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation GetState_ImplementationCurrentByModelType([In][MarshalAs(UnmanagedType.BStr)] string argModelType);

        [return: MarshalAs(UnmanagedType.Interface)]
        IDesignator GetState_Designator();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_Comment();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_Workspace.IVariantOption GetState_VariantOption();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_VaultGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_RevisionGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SymbolVaultGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SymbolItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SymbolRevisionGUID();

        /// <summary>
        /// Returns a single-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_HasOnlyCurrentPartInfo();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SaveItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SaveVaultGUID();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SmartUpdateParams();

        /// <summary>
        /// Takes the same byte display mode as the setter and returns its name as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CustomDisplayModeName([In][MarshalAs(UnmanagedType.U1)] byte argDisplayMode);

        /// <summary>
        /// Alias_Remove takes a string, while Alias_Delete takes an int index.
        /// </summary>
        void Alias_Add([In][MarshalAs(UnmanagedType.BStr)] string argS);

        void Alias_Remove([In][MarshalAs(UnmanagedType.BStr)] string argS);

        void Alias_Delete([In] int argi);

        void Alias_Clear();

        void AddPart();

        void AddDisplayMode();

        /// <summary>
        /// The part id is a four-byte int.
        /// </summary>
        void DeletePart([In] int argPartId);

        /// <summary>
        /// A byte with no MarshalAs still crosses as one unsigned byte, the same width as the U1
        /// used elsewhere.
        /// </summary>
        void DeleteDisplayMode([In] byte argMode);

        /// <summary>
        /// The bit set is passed as an interface pointer.
        /// </summary>
        void PurgeUnusedDisplayModes([In][MarshalAs(UnmanagedType.Interface)] IBits argBits);

        /// <summary>
        /// There is no [In] here, but a by-value int only ever flows into the call, so nothing
        /// changes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string FullPartDesignator(int argPartId);

        /// <summary>
        /// This and the next two setters form the NoCheck variants of setters declared earlier.
        /// Each is its own slot.
        /// </summary>
        void SetState_CurrentPartID_NoCheck([In] int argValue);

        void SetState_PartCount_NoCheck([In] int argPartCount);

        void SetState_DisplayModeCount_NoCheck([In] int argCount);

        /// <summary>
        /// Takes another object of this same interface type as a COM pointer.
        /// </summary>
        void AddDisplayModesFromReference_Symbol([In][MarshalAs(UnmanagedType.Interface)] ISchComponent argSymbol);

        /// <summary>
        /// The pin count methods return four-byte ints. Some take a part id as an int and a mode as
        /// a byte, in that order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PinsForAllParts_ForCurrentMode_Count();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PinsForPart_ForCurrentMode_Count([In] int argPartId);

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PinsForPartId_ForMode_Count([In] int argPartId, [In] byte argMode);

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PinsByDesignator_ForAllModes_Count([In][MarshalAs(UnmanagedType.BStr)] string argPinDes);

        [return: MarshalAs(UnmanagedType.I4)]
        int GetState_PinsForAllParts_ForMode_Count([In] byte argMode);

        /// <summary>
        /// Returns a pin interface pointer for an int index. The index range is not stated here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchPin GetState_Pins_Pin([In] int argIndex);

        /// <summary>
        /// The pin is looked up by a BSTR designator.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchPin GetState_PinByDesignator_ForCurrentMode([In][MarshalAs(UnmanagedType.BStr)] string argPinDesignator);

        void SetHiddenNetForHiddenPins();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_NewPinDesignator();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowHiddenPins();

        [return: MarshalAs(UnmanagedType.I4)]
        int ImplementationCount();

        /// <summary>
        /// These two overloads take adjacent slots, the parameterless one first. The second takes
        /// the model name, model type and description as three BSTRs in that order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation AddImplementation();

        [return: MarshalAs(UnmanagedType.Interface)]
        IImplementation AddImplementation([In][MarshalAs(UnmanagedType.BStr)] string argModelName, [In][MarshalAs(UnmanagedType.BStr)] string argModelType, [In][MarshalAs(UnmanagedType.BStr)] string argDescription);

        void RemoveAllImplementations();

        /// <summary>
        /// Passes the implementation to remove as an interface pointer.
        /// </summary>
        void RemoveImplementation([In][MarshalAs(UnmanagedType.Interface)] IImplementation argnImplementation);

        void ValidateImplementationsCurrentState();

        /// <summary>
        /// The three list methods here return nothing. Their results can reach the caller only
        /// through the supplied list.
        /// </summary>
        void GetState_AllImplementations([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        void GetState_ImplementationsByModelType([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList, [In][MarshalAs(UnmanagedType.BStr)] string argModelType);

        void GetState_ImplementationsByModelNameAndType([In][MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList, [In][MarshalAs(UnmanagedType.BStr)] string argModelName, [In][MarshalAs(UnmanagedType.BStr)] string argModelType);

        /// <summary>
        /// Takes one BSTR and returns nothing.
        /// </summary>
        void RemoveAndFreeDefinerFromAllImplementations([In][MarshalAs(UnmanagedType.BStr)] string argDesignator_Interface);

        void RebuildCurrentImplementationsList();

        void LockImplementationsIfIntegrated();

        void UnlockAllImplementations();

        /// <summary>
        /// These two rotate variants take the same arguments as RotateBy90 but sit in separate
        /// slots.
        /// </summary>
        void RotateBy90DontMoveParams([In] TLocation argCenter, [In] TRotationBy90 arg);

        void RotateBy90DontMoveAutoposParams([In] TLocation argCenter, [In] TRotationBy90 arg);

        /// <summary>
        /// These two mirror variants take the same location argument as Mirror but sit in separate
        /// slots.
        /// </summary>
        void MirrorDontMoveParams([In] TLocation argxis);

        void MirrorDontMoveAutoposParams([In] TLocation argxis);

        void UpdatePrimitivesAccessibility();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsIntegratedComponent();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsMultiPartComponent();

        [return: MarshalAs(UnmanagedType.I1)]
        bool InSheet();

        [return: MarshalAs(UnmanagedType.I1)]
        bool InLibrary();

        void SetCommentForLoad([In][MarshalAs(UnmanagedType.Interface)] ISchParameter argComment);

        [return: MarshalAs(UnmanagedType.BStr)]
        string PartIdString(int argPartId);

        /// <summary>
        /// Each CopyTo method takes the target as an interface pointer of this same type and
        /// returns nothing.
        /// </summary>
        void CopyTo_ImplementationsOnly([In][MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent);

        void CopyTo_PrimitivesOnly([In][MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent);

        void CopyTo_ParametersOnlyForLibUpdate([In][MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent, [In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.IUpdateParameterOptions argUpdateParameterOptions);

        /// <summary>
        /// Takes a BSTR, then a single-byte quiet flag, then an options interface pointer, in that
        /// order.
        /// </summary>
        void UpdateComponentFromLibrary([In][MarshalAs(UnmanagedType.BStr)] string argSaveDesignItemID, [In][MarshalAs(UnmanagedType.I1)] bool argQuiet, [In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.IUpdateParameterOptions argUpdateParameterOptions);

        /// <summary>
        /// Returns an interface pointer to a different interface type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchSheetSymbol CopyAsSheetSymbol();

        /// <summary>
        /// Takes a converter interface pointer and returns the result as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchSheetSymbol ConvertToSheetSymbol([In][MarshalAs(UnmanagedType.Interface)] ITransformPinNameToPortName argTransformPinNameToPortName);

        /// <summary>
        /// Takes a four-byte part id and returns a single-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Allow_SwapToPart([In] int argPartId);

        void SetCommentToLibRefIfNecessary();

        void ResetReferenceLocation();

        void ResetOrientation();

        void AddConfiguratorNameIfNecessary();

        void ConvertLibraryData_OldToNew();

        /// <summary>
        /// The rotation value crosses as the integer behind the enum value.
        /// </summary>
        void SetState_OrientationWithoutRotating([In] TRotationBy90 argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string SuggestedSearchKeywords();

        /// <summary>
        /// Getter and setter both carry the configuration parameters as one BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ConfigurationParameters();

        void SetState_ConfigurationParameters([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void ResetDesignator();

        /// <summary>
        /// Returns an interface pointer of this same type, paired with the has-variant check below.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchComponent GetState_VariantComponent();

        /// <summary>
        /// The library link is passed as an interface pointer, qualified with its namespace.
        /// </summary>
        void SetVariantComponentFromLibLink([In][MarshalAs(UnmanagedType.Interface)] RT_Workspace.IComponentLibraryLink argLibraryLink);

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_HasVariantComponent();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_SelectedInLibrary();

        void SetState_SelectedInLibrary([In][MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// Takes two BSTRs in order, the parameters text and then the parameter name, and returns a
        /// single-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool UserParameterExists([In][MarshalAs(UnmanagedType.BStr)] string argParameters, [In][MarshalAs(UnmanagedType.BStr)] string argParameterName);

        void DeleteInactivePartPrimitives();

        [return: MarshalAs(UnmanagedType.I4)]
        int GetAllPinCount();

        /// <summary>
        /// Takes the parameters as one BSTR. The single-byte bool is the only way the outcome comes
        /// back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool TrySetCurrentFootprintFromParameters([In][MarshalAs(UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// Takes one BSTR and returns nothing.
        /// </summary>
        void PrepareForPlacingFromDesignLibrary([In][MarshalAs(UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// Takes the component to compare as an interface pointer of this same type and returns a
        /// single-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsDifferentFrom([In][MarshalAs(UnmanagedType.Interface)] ISchComponent argOriginalComponent);

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsGenericComponent();

        /// <summary>
        /// The template identifier comes back as a BSTR, with a setter of the same type after it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_GenericComponentTemplateGuid();

        /// <summary>
        /// This is the last slot. A new member added below it leaves every existing slot number
        /// unchanged.
        /// </summary>
        void SetState_GenericComponentTemplateGuid([In][MarshalAs(UnmanagedType.BStr)] string argValue);
    }
}
