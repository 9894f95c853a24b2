/*
 * Declares the COM contract for a polygon schematic object that can be collapsed, exposing all of
 * its state and behaviour as plain methods rather than properties, mostly as GetState_/SetState_
 * pairs. The members fall into groups that a caller uses together: general and save-index fields,
 * the container hierarchy with its replicate, copy and move operations, named parameters, drawing
 * and error state, geometric transforms, the vertex list with hit testing, and finally the
 * collapsed flag with its button rectangle. Data crosses the boundary only in marshaled forms
 * fixed by the attributes: strings as BSTRs, booleans as single bytes, objects as interface
 * pointers and numbers at explicit widths. Because the interface is IUnknown-based, the order in
 * which members are declared is the order of the slots a native caller indexes.
 */
namespace SCHInterfaces
{
    using Basic;
    using rt_basic;
    using Rt_Schematic;
    using TSize = Rt_Schematic.TSize;
    using RT_SafeInterfaceList;
    using RT_SchDataModel;
    using RT_Workspace;
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identity used by QueryInterface, so changing it stops existing
    /// callers from obtaining this interface. InterfaceIsIUnknown gives a vtable-only interface
    /// with no IDispatch late binding, which means each method's slot is fixed by its position in
    /// this list. Inserting, removing or reordering members shifts every later slot and breaks
    /// binary callers, so new members belong at the end.
    /// </summary>
    [System.Runtime.InteropServices.Guid("4EA87D5D-E211-4BA3-8985-9AA2A644CC86"), System.Runtime.InteropServices.InterfaceType(ComInterfaceType.InterfaceIsIUnknown), System.Runtime.InteropServices.ComVisible(true)]
    public interface ICollapsiblePolygon : IStraightPolygon
    {
        /// <summary>
        /// The two general fields are 16-bit unsigned, while the long variants below take 32-bit
        /// signed ints. A C# caller must cast wider values down, and in an unchecked context
        /// (ushort)70000 becomes 4464, since 70000 minus 65536 is 4464.
        /// </summary>
        void SetState_GeneralField([System.Runtime.InteropServices.In] ushort argValue);
        void SetState_GeneralField2([System.Runtime.InteropServices.In] ushort argValue);
        void SetState_LongGeneralField([System.Runtime.InteropServices.In] int argValue);
        void SetState_LongGeneralField2([System.Runtime.InteropServices.In] int argValue);
        /// <summary>
        /// The object crosses as an interface pointer in the caller-to-callee direction only; the
        /// interface itself does not say whether the implementation keeps the reference.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.I1 sends the bool as one byte. Without it, COM interop would marshal a
        /// two-byte VARIANT_BOOL and the argument would no longer match the slot's declared shape.
        /// The other bools in this interface carry the same attribute for that reason.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] [System.Runtime.InteropServices.In] bool argValue);
        /// <summary>
        /// BStr strings are passed as COM BSTRs. For an In argument the marshaler builds the BSTR
        /// for the call and frees it afterwards, so a native callee has to copy the text if it
        /// needs it later.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argValue);
        void SetState_TextForFindReplace([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argValue);
        /// <summary>
        /// These save-index setters and their getters further down take plain 32-bit ints; the
        /// interface sets no range on them, so any bounds are the implementation's to enforce.
        /// </summary>
        void SetState_IndexInSheetForSave([System.Runtime.InteropServices.In] int argValue);
        void SetState_OwnerIndexForSave([System.Runtime.InteropServices.In] int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] [System.Runtime.InteropServices.In] bool argValue);
        /// <summary>
        /// SetState_IndexAtDeletion/GetState_IndexAtDeletion and
        /// SetIndexAtDeletion/GetIndexAtDeletion further down have matching shapes but are separate
        /// slots. Nothing here states whether they share storage, so callers should use one pair
        /// consistently.
        /// </summary>
        void SetState_IndexAtDeletion([System.Runtime.InteropServices.In] int argValue);
        /// <summary>
        /// The unique id travels as a BSTR in both directions, read back through GetState_UniqueId;
        /// CopyUniqueIds takes a source container instead of a string.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argS);
        TObjectId GetState_ObjectId();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_Original();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_Container();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalContainer();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_TopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalTopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsInContainer();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argName);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_ParameterCount();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U2)]
        ushort GetState_GeneralField();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U2)]
        ushort GetState_GeneralField2();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_LongGeneralField();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_LongGeneralField2();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsAccessible();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_Text();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_IndexInSheetForSave();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_OwnerIndexForSave();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_IndexAtDeletion();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] [System.Runtime.InteropServices.In] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// The three replicate calls take no arguments and hand back a container only through their
        /// return value. They differ only by name in this declaration, so the chosen slot alone
        /// selects the behaviour.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// Copy and restore run the other way from replication: the caller supplies the container
        /// to copy into or restore from, as an input-only interface pointer.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argContainer);
        /// <summary>
        /// The index lookup returns a 32-bit int; what it returns for an object that is not
        /// contained is left to the implementation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int I_IndexOfObject([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject);
        void AddContainedObject([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject);
        void RemoveContainedObject([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject);
        /// <summary>
        /// argi has no MarshalAs, but a C# int marshals as a 32-bit signed value by default, so it
        /// matches the explicitly marked ints around it.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The object set goes by reference with an In attribute, which marks it to the marshaler
        /// as input-only; a caller should not count on seeing changes the callee makes to it.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In] ref TObjectSet argObjectSet);
        /// <summary>
        /// All defaults are set in one call whose only inputs are the unit system and two one-byte
        /// flags, so the outcome can vary only with those and the object's current state.
        /// </summary>
        void SetState_Default(TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(TParameterType argParamType, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argName, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argValue);
        void RemoveParameter([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] ISchParameter argParameter);
        /// <summary>
        /// Both import calls report a one-byte bool. The Pre/PostProcess calls below are separate
        /// slots, and nothing in the declaration ties their order to the import call.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();
        void PreProcess_Import_FromUser();
        void PostProcess_Import_FromUser();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_IdentifierString();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_DescriptionString();
        /// <summary>
        /// Takes two BSTR increment strings and a one-byte flag and returns nothing, so its effect
        /// can only show up in the object's own state.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argIncStringA, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argIncStringB, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        /// <summary>
        /// The two count calls have identical signatures returning 32-bit ints, so only the slot
        /// distinguishes them.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int ObjectsCount();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int ObjectsCount_AllLevels();
        /// <summary>
        /// Reordering calls pass the object to move as an input-only interface pointer.
        /// MoveObjectToIndex adds a 32-bit target index, and the Behind/Before variants take a
        /// second object as the reference position.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject);
        void MoveObjectToBeginning([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObject);
        void MoveObjectBehindReference([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObjectToMove, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argObjectToMove, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// Returns nothing, so its only output channel is the ISafeInterfaceList the caller
        /// supplies, filled according to the depth value. The caller owns that list and has to
        /// create it before the call.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        /// <summary>
        /// The save collectors likewise write into caller-owned lists, this one into two separate
        /// lists and the additional variant below into one.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] [System.Runtime.InteropServices.In] bool argSkipServerParameters);
        /// <summary>
        /// Returns a 32-bit int and also passes the description by reference as a BSTR, so the
        /// callee can replace the caller's string. C# requires ref arguments to be definitely
        /// assigned, so the caller must initialize the variable first.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        /// <summary>
        /// The two document getters have identical shapes in separate slots; the declaration does
        /// not say how their results differ.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IBasicContainer argSourceContainer);
        void DestroyObject();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();
        void SetIndexAtDeletion([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argIndex);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetIndexAtDeletion();
        /// <summary>
        /// The location crosses by value as a TLocation with no MarshalAs, so its layout comes from
        /// the type itself.
        /// </summary>
        TLocation GetState_Location();
        /// <summary>
        /// Colors are 32-bit unsigned values marked U4; the interface fixes only the width, not how
        /// the value is packed.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U4)]
        uint GetState_Color();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U4)]
        uint GetState_AreaColor();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Selection();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableDraw();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Disabled();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Dimmed();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Thickened();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_OwnerPartId();
        /// <summary>
        /// Owner part display mode, and the selection memory flags below, are single unsigned
        /// bytes, so only 0 to 255 fit.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
        byte GetState_OwnerPartDisplayMode();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();
        TErrorKind GetState_ErrorKind();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U4)]
        uint GetState_ErrorColor();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)]
        byte GetState_SelectionMemoryFlags();
        /// <summary>
        /// Selection memory membership is queried, and set further down, by a 32-bit index; the
        /// declaration fixes no range for it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_UnionIndex();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        /// <summary>
        /// Most getters above have a setter from here on with the matching marshaled type, so a
        /// value read can be written back unchanged. PopupString and ContextHelpTopicName have no
        /// setter.
        /// </summary>
        void SetState_Location(TLocation argLocation);
        void SetState_Color([System.Runtime.InteropServices.MarshalAs(UnmanagedType.U4)] uint argColor);
        void SetState_AreaColor([System.Runtime.InteropServices.MarshalAs(UnmanagedType.U4)] uint argColor);
        void SetState_Selection([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Disabled([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_Thickened([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argValue);
        void SetState_OwnerPartDisplayMode([System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] byte argValue);
        void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetState_ErrorKind(TErrorKind argValue);
        void SetState_ErrorColor([System.Runtime.InteropServices.MarshalAs(UnmanagedType.U4)] uint argValue);
        void SetState_DisplayError([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] [System.Runtime.InteropServices.In] string argValue);
        void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags([System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] byte argValue);
        void SetState_InSelectionMemory([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argMemoryIndex, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex([System.Runtime.InteropServices.In] int argValue);
        void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        /// <summary>
        /// Takes no argument, so whatever it sets can only be derived from state reachable by the
        /// implementation.
        /// </summary>
        void SetState_xSizeySize();
        /// <summary>
        /// SetEnableDraw and SetState_EnableDraw have identical signatures but occupy separate
        /// slots; the declaration does not say whether they behave alike.
        /// </summary>
        void SetEnableDraw([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// HasOwnBoundingRectangle is a separate bool slot, so a caller can test it before reading
        /// the TCoordRect. The interface does not say what this getter returns when that test is
        /// false.
        /// </summary>
        TCoordRect GetState_OwnBoundingRectangle();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        void GraphicallyInvalidate();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();
        TLocation GetState_CenterLocation();
        void ResetErrorFields();
        /// <summary>
        /// Rotation takes an explicit center location plus a rotation value, so the pivot is chosen
        /// by the caller rather than fixed by the object.
        /// </summary>
        void RotateBy90(TLocation argCenter, TRotationBy90 arg);
        /// <summary>
        /// Coordinates and offsets are 32-bit signed ints, so they range from -2,147,483,648 to
        /// 2,147,483,647. ShiftPositionByXY below has no MarshalAs, but a C# int defaults to the
        /// same width.
        /// </summary>
        void MoveByXY([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argX, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argY);
        void MoveToXY([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argX, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argY);
        void Mirror(TLocation argxis);
        /// <summary>
        /// Takes a single BSTR and reports its outcome as a one-byte bool.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)] string argParameters);
        /// <summary>
        /// Both placement calls take a graphical object as input; nothing in the declaration
        /// enforces that one precedes the other.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] [System.Runtime.InteropServices.In] IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argB);
        /// <summary>
        /// Passes the clicked point together with the new selection state in one call, unlike
        /// SetState_Selection, which takes only the flag.
        /// </summary>
        void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
        void UpdateHighlightedSpots();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();
        void MarkFontEntryInFontTable();
        void MarkStyleEntryInStyleTable();
        /// <summary>
        /// The three undo/redo callbacks take no arguments, so each has to work from state the
        /// object already holds.
        /// </summary>
        void AfterUndoRedoPlace();
        void AfterUndoRedoModify();
        void AfterUndoRedoDelete();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool CanDelete();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();
        void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argWithChildren);
        /// <summary>
        /// The hash comes back as a BSTR string, not a number, so comparing two objects' hashes is
        /// a string comparison.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// Push and Pop are separate slots; only Pop reports a result, as a one-byte bool, and the
        /// declaration does not say what false means.
        /// </summary>
        void PushOwnerContainer();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();
        /// <summary>
        /// TSize here is Rt_Schematic.TSize through the alias among the usings. An alias takes
        /// precedence over same-named types brought in by the namespace imports, so line width
        /// stays bound to that type even if another imported namespace also declares a TSize.
        /// </summary>
        void SetState_LineWidth(TSize argValue);
        void SetState_LineStyle(TLineStyle argValue);
        void SetState_IsSolid([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetState_Transparent([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The selected vertex index is a 32-bit int; GetState_SelectedVertexIndex2 further down is
        /// a second getter with no matching setter.
        /// </summary>
        void SetState_SelectedVertexIndex([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argValue);
        /// <summary>
        /// Vertices are addressed by a 32-bit index, and SetState_VerticesCount sets the count
        /// separately. The interface states no valid index range and no required order between
        /// setting the count and setting vertices.
        /// </summary>
        void SetState_Vertex([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argi, TLocation argLocation);
        void SetState_VerticesCount([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argValue);
        TSize GetState_LineWidth();
        TLineStyle GetState_LineStyle();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_SelectedVertexIndex();
        TLocation GetState_Vertex([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argi);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_VerticesCount();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_SelectedVertexIndex2();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_IsEditing();
        void SetState_IsEditing([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argState);
        /// <summary>
        /// InsertVertex takes its index by value, while RemoveVertex takes it by reference, so the
        /// callee may hand back a changed index. Callers should read the variable again after the
        /// call instead of reusing the old value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool InsertVertex([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argIndex);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool RemoveVertex([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] ref int argIndex);
        /// <summary>
        /// The three vertex comparisons accept any IPolygon, not only this interface, and answer
        /// with a one-byte bool.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool SameVerticesAs([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] IPolygon argP);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool SameVerticesAs_Reverse([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] IPolygon argP);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool VerticesMatch([System.Runtime.InteropServices.MarshalAs(UnmanagedType.Interface)] IPolygon argP);
        void ReverseVertices();
        void ClearAllVertices();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool ClearRedundantVertices();
        void CheckSelectedVertex();
        /// <summary>
        /// Returns a 32-bit segment number for a location and tolerance. GetState_HitVertex takes a
        /// segment number of the same type as its second argument, so this result can be passed
        /// straight in.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_HitSegment(TLocation argHitLocation, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argTolerance);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)]
        int GetState_HitVertex(TLocation argHitLocation, [System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argHitSegment);
        /// <summary>
        /// The vertex to import is chosen by a 32-bit index; the read-only variant below takes no
        /// index.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Vertex([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I4)] int argVertexIndex);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_VertexReadOnly();
        /// <summary>
        /// Both synchronize calls take no arguments, so each works purely on state the object
        /// already holds.
        /// </summary>
        void SynchronizeLocationCountFromInner();
        void SynchronizeLocationCountToInner();
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool CheckSelfIntersection();
        /// <summary>
        /// The collapsed flag and the collapse button rectangle are the last three slots; anything
        /// added later has to go below them so existing slot numbers stay the same.
        /// </summary>
        void SetState_Collapsed([System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(UnmanagedType.I1)]
        bool GetState_Collapsed();
        TCoordRect GetState_CollapseButtonRectangle();
    }
}
