/*
 * Declares the COM interface that managed code uses to drive a schematic parameter object. The
 * object is reached only through a COM pointer, and the interface holds no state of its own. The
 * members are mostly paired GetState_/SetState_ accessors, plus container, copy, placement,
 * drawing, undo and text operations. The interface is IUnknown-based, so a native caller finds
 * each method by its position in the declaration, and the order of members is part of the binary
 * contract. Strings cross the boundary as BSTRs, booleans as single bytes and object references as
 * interface pointers, as each MarshalAs attribute spells out.
 */
using System;
using System.Runtime.InteropServices;
using Basic;
using rt_basic;
using rt_panel;
using Rt_Schematic;
using RT_SafeInterfaceList;
using RT_Workspace;
using RT_SchDataModel;
using SCHInterfaces;
namespace SCHInterfaces
{
    /// <summary>
    /// The Guid is the interface ID that QueryInterface uses when a runtime callable wrapper is
    /// cast to this type. InterfaceIsIUnknown means there is no IDispatch and no late binding.
    /// Vtable slots follow IUnknown's three methods in exactly the order declared below, so
    /// inserting, removing or reordering a member shifts every later slot and breaks callers built
    /// against the old layout.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("D104691A-D0BF-49D9-98A8-B73CDD419DA0")]

    public interface ISchParameter : IComplexText, ILabel, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The value is a 16-bit unsigned number, and GetState_GeneralField reads it back. No range
        /// is enforced on this side of the boundary.
        /// </summary>
        void SetState_GeneralField([In] ushort argValue);

        void SetState_GeneralField2([In] ushort argValue);

        /// <summary>
        /// These long variants carry a 32-bit signed int, unlike the ushort pair above, and are
        /// read back through GetState_LongGeneralField and GetState_LongGeneralField2.
        /// </summary>
        void SetState_LongGeneralField([In] int argValue);

        void SetState_LongGeneralField2([In] int argValue);

        /// <summary>
        /// The managed object is passed as a COM interface pointer. Passing null sends a null
        /// pointer, and how the object handles that is up to the implementation.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argValue);

        /// <summary>
        /// UnmanagedType.I1 sends a one-byte boolean instead of the two-byte VARIANT_BOOL that COM
        /// interface methods use by default. Changing this attribute without changing the native
        /// side would misread the value.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1), In] bool argValue);

        /// <summary>
        /// The managed string is converted to a BSTR for the duration of the call, and the
        /// marshaller frees that copy afterwards. A null string becomes a null BSTR.
        /// </summary>
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);

        void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr), In] string argValue);

        /// <summary>
        /// These save and deletion index setters each take a plain 32-bit int and have matching
        /// GetState_ getters further down. OwnerIndexForSaveAdditionalList is a boolean flag, not
        /// an index.
        /// </summary>
        void SetState_IndexInSheetForSave([In] int argValue);

        void SetState_OwnerIndexForSave([In] int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1), In] bool argValue);

        void SetState_IndexAtDeletion([In] int argValue);

        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argS);

        /// <summary>
        /// The result has no MarshalAs attribute, so TObjectId crosses the boundary with its type's
        /// default marshalling and is returned by value.
        /// </summary>
        TObjectId GetState_ObjectId();

        /// <summary>
        /// A returned interface pointer is wrapped in a runtime callable wrapper, and a null
        /// pointer comes back as null. Original, Container, OriginalContainer and both TopMost
        /// variants are separate slots and can return different objects.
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
        /// The name goes in as a BSTR, and the result is typed as this same interface, so whatever
        /// comes back can be queried through every member here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr), In] string argName);
        int GetState_ParameterCount();
        /// <summary>
        /// The returned BSTR is converted to a managed string, and the marshaller frees the native
        /// buffer, so callers own only the managed copy.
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

        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1), In] bool argValue);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// Each I_Replicate_ call returns a container interface pointer that the caller receives as
        /// a managed wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// The copy and restore calls take the other container as an inbound pointer. The
        /// difference between ForgetOriginal and KeepOriginal lies only in the implementation.
        /// </summary>
        void I_RestoreFromCopy([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
        int I_IndexOfObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void AddContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void RemoveContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        /// <summary>
        /// The object comes first and the int position second; the position has no MarshalAs and is
        /// passed by value.
        /// </summary>
        void InsertObjectAt([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The [In] on this ref parameter limits marshalling to the inbound direction, so a caller
        /// should not rely on the set coming back changed.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
        /// <summary>
        /// TUnitSystem is passed by value, and both flags are one-byte booleans in the order
        /// IsNewObject then ByDataObject.
        /// </summary>
        void SetState_Default([In] TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1), In] bool argIsNewObject, [MarshalAs(UnmanagedType.I1), In] bool argByDataObject);
        /// <summary>
        /// COM has no overloading, so each AddParameter overload occupies its own vtable slot in
        /// declaration order and is bound by position, not by name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        /// <summary>
        /// The parameter type, name and value go in as one enum and two BSTRs. The new parameter
        /// comes back as a pointer to this same interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter([In] TParameterType argParamType, [MarshalAs(UnmanagedType.BStr), In] string argName, [MarshalAs(UnmanagedType.BStr), In] string argValue);
        void RemoveParameter([MarshalAs(UnmanagedType.Interface), In] ISchParameter argParameter);
        /// <summary>
        /// Import_FromUser and its ReadOnly variant each return a one-byte boolean that the caller
        /// reads as a managed bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();

        /// <summary>
        /// Pre- and post-processing are separate calls, and the interface itself enforces no order
        /// between them and Import_FromUser.
        /// </summary>
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        /// <summary>
        /// Two BSTR inputs are followed by a one-byte flag; all three are inbound only.
        /// </summary>
        void IncrementString([MarshalAs(UnmanagedType.BStr), In] string argIncStringA, [MarshalAs(UnmanagedType.BStr), In] string argIncStringB, [MarshalAs(UnmanagedType.I1), In] bool argRemoveLeadingZero);

        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
        void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// The list is passed as an interface pointer rather than copied, so anything the callee
        /// adds through that pointer is visible to the caller afterwards.
        /// </summary>
        void GetIteratedObjects([In] TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        /// <summary>
        /// Two separate lists are supplied, and the callee decides which objects go into which.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        /// <summary>
        /// The other container goes in as an interface pointer, followed by a one-byte flag.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1), In] bool argSkipServerParameters);
        /// <summary>
        /// The ref BSTR is marshalled both ways, so the callee can hand back a new description
        /// string. The marshaller then converts it to managed text and frees the native string.
        /// </summary>
        int ReportAttributesDifferences([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1), In] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();

        void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        /// <summary>
        /// GetDocument and GetOwnerDocumentExt are distinct slots returning the same interface
        /// type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
        void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// SetIndexAtDeletion and GetIndexAtDeletion are separate slots from
        /// SetState_IndexAtDeletion and GetState_IndexAtDeletion, even though they carry the same
        /// kind of int.
        /// </summary>
        void SetIndexAtDeletion([In] int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation is returned by value with its type's default marshalling.
        /// </summary>
        TLocation GetState_Location();
        /// <summary>
        /// Colors travel as 32-bit unsigned integers, with no conversion on this side.
        /// </summary>
        uint GetState_Color();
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

        int GetState_OwnerPartId();
        /// <summary>
        /// The display mode is a single byte.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();
        TErrorKind GetState_ErrorKind();
        uint GetState_ErrorColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// The memory index is a plain int passed by value. The matching setter takes the index
        /// first and then the one-byte flag.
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

        /// <summary>
        /// TLocation has no [In] attribute, but a value passed by value is inbound by default.
        /// </summary>
        void SetState_Location(TLocation argLocation);
        void SetState_Color([In] uint argColor);
        void SetState_AreaColor([In] uint argColor);
        void SetState_Selection([MarshalAs(UnmanagedType.I1), In] bool argB);
        void SetState_EnableDraw([MarshalAs(UnmanagedType.I1), In] bool argB);
        void SetState_Disabled([MarshalAs(UnmanagedType.I1), In] bool argB);
        void SetState_Dimmed([MarshalAs(UnmanagedType.I1), In] bool argB);
        void SetState_Thickened([MarshalAs(UnmanagedType.I1), In] bool argB);

        void SetState_OwnerPartId([In] int argValue);
        void SetState_OwnerPartDisplayMode([In] byte argValue);
        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_ErrorKind([In] TErrorKind argValue);
        void SetState_ErrorColor([In] uint argValue);
        void SetState_DisplayError([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In] string argValue);
        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_SelectionMemoryFlags([In] byte argValue);
        /// <summary>
        /// Argument order is index, then value, mirroring GetState_InSelectionMemory.
        /// </summary>
        void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_UnionIndex([In] int argValue);
        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1), In] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        /// <summary>
        /// SetState_xSizeySize takes no arguments, unlike the single-axis SetState_XSize and
        /// SetState_YSize setters further down.
        /// </summary>
        void SetState_xSizeySize();
        void SetEnableDraw([MarshalAs(UnmanagedType.I1), In] bool argB);

        /// <summary>
        /// TCoordRect is returned by value. HasOwnBoundingRectangle is a separate one-byte query.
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
        /// The centre is passed by value before the rotation step.
        /// </summary>
        void RotateBy90(TLocation argCenter, [In] TRotationBy90 arg);

        /// <summary>
        /// MoveByXY and MoveToXY take the same two ints but occupy different slots.
        /// </summary>
        void MoveByXY([In] int argX, [In] int argY);
        void MoveToXY([In] int argX, [In] int argY);

        void Mirror([In] TLocation argxis);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr), In] string argParameters);

        /// <summary>
        /// Both placement calls take the same kind of graphical object pointer as their single
        /// argument.
        /// </summary>
        void InitiatePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1), In] bool argB);

        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1), In] bool argValue, [In] TLocation argLocation);
        void ShiftPositionByXY([In] int argX, [In] int argY);
        void UpdateHighlightedSpots();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();

        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();

        /// <summary>
        /// The three undo/redo hooks take no arguments.
        /// </summary>
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDelete();
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();

        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1), In] bool argWithChildren);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// PushOwnerContainer returns nothing, while PopOwnerContainer returns a one-byte boolean
        /// result.
        /// </summary>
        void PushOwnerContainer();
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// These text setters take plain ints, enums or one-byte flags; only the override display
        /// string is a BSTR.
        /// </summary>
        void SetState_FontId([In] int argFontId);
        void SetState_Orientation([In] TRotationBy90 argRotation);
        void SetState_XSize([In] int argSize);
        void SetState_YSize([In] int argSize);
        void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr), In] string argS);
        void SetState_Justification([In] TTextJustification argValue);
        void SetState_IsMirrored([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_IsMouseOver([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_IsDisplayStringOverridden([MarshalAs(UnmanagedType.I1), In] bool argValue);
        void SetState_FormulaIsBeingCalculated([MarshalAs(UnmanagedType.I1), In] bool argValue);
        int GetState_FontId();
        int GetState_SuperscriptFontId();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SuperscriptString();
        TRotationBy90 GetState_Orientation();
        int GetState_XSize();
        int GetState_YSize();
        /// <summary>
        /// Display, formula, calculated value and override strings are separate BSTR getters, each
        /// returning its own managed copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_DisplayString();
        int GetState_DisplayFontId();
        uint GetState_DisplayColor();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Formula();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_CalculatedValueString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_OverrideDisplayString();
        TTextJustification GetState_Justification();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMirrored();
        TRotationBy90 GetState_DrawOrientation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SuperScriptDisplayString();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Url();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsMouseOver();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsDisplayStringOverridden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_FormulaIsBeingCalculated();

        /// <summary>
        /// UpDateFontFromOrientation takes no arguments and returns nothing.
        /// </summary>
        void UpDateFontFromOrientation();

        /// <summary>
        /// CopyTo_DisplayAttributes takes the target as an ILabel pointer.
        /// CopyTo_PreferenceAttributes at the end of the interface takes the same kind of pointer.
        /// </summary>
        void CopyTo_DisplayAttributes([MarshalAs(UnmanagedType.Interface), In] ILabel argL);

        void SetState_SuperscriptString([MarshalAs(UnmanagedType.BStr), In] string argS);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDisplaySuperScript();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_SimpleCalculatedString();
        /// <summary>
        /// One BSTR goes in and one comes back, both converted by the marshaller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_FormulaFromText([MarshalAs(UnmanagedType.BStr), In] string argText);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerComponentCurrentFootprint();
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchComponent GetOwnerComponent();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOwnerDescription();
        void SetState_Autoposition([MarshalAs(UnmanagedType.I1), In] bool argB);
        void SetState_IsHidden([MarshalAs(UnmanagedType.I1), In] bool argB);
        void SetState_TextHorzAnchor([In] TTextHorzAnchor arg);
        void SetState_TextVertAnchor([In] TTextVertAnchor arg);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Autoposition();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsHidden();

        TTextHorzAnchor GetState_TextHorzAnchor();

        TTextVertAnchor GetState_TextVertAnchor();
        /// <summary>
        /// These parameter-specific setters mix an enum, BSTRs, one-byte flags and an
        /// IVariantOption pointer, and each has a matching getter below.
        /// </summary>
        void SetState_ReadOnlyState([In] TParameter_ReadOnlyState argR);
        void SetState_Description([MarshalAs(UnmanagedType.BStr), In] string argS);
        void SetState_AllowLibrarySynchronize([MarshalAs(UnmanagedType.I1), In] bool argB);
        void SetState_AllowDatabaseSynchronize([MarshalAs(UnmanagedType.I1), In] bool argB);
        void SetState_Name([MarshalAs(UnmanagedType.BStr), In] string argS);
        void SetState_ShowName([MarshalAs(UnmanagedType.I1), In] bool argN);
        void SetState_ParamType([In] TParameterType argN);
        void SetState_VariantOption([MarshalAs(UnmanagedType.Interface), In] IVariantOption argV);
        TParameter_ReadOnlyState GetState_ReadOnlyState();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Description();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowLibrarySynchronize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_AllowDatabaseSynchronize();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Name();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ShowName();
        TParameterType GetState_ParamType();
        [return: MarshalAs(UnmanagedType.Interface)]
        IVariantOption GetState_VariantOption();
        /// <summary>
        /// Name and value read-only state are reported as separate one-byte booleans, alongside the
        /// enum from GetState_ReadOnlyState.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_NameIsReadOnly();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_ValueIsReadOnly();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSystemParameter();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsRule();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsConfigurable();
        /// <summary>
        /// This is the last vtable slot. A new member added after it leaves every earlier slot
        /// position unchanged, while one inserted anywhere above shifts them.
        /// </summary>
        void CopyTo_PreferenceAttributes([MarshalAs(UnmanagedType.Interface), In] ILabel argL);
    }
}
