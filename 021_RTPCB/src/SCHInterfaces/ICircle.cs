/*
 * Declares the COM-visible contract for a schematic circle as one flat list of methods. It covers
 * state getters and setters, container and copy operations, graphical editing calls, and line,
 * fill and radius settings. Because the interface is IUnknown-based with a fixed GUID, COM callers
 * reach each member by its slot position, and that position is fixed by the order of declaration
 * here. Inserting, removing or reordering any member shifts every later slot and breaks clients
 * built against this GUID. The MarshalAs attributes pin the binary form of each argument: bool as
 * one byte, string as BSTR, and object references as interface pointers.
 */
#region Imports

using System.Runtime.InteropServices;

using rt_basic;

using RT_SafeInterfaceList;

using RT_SchDataModel;

using RT_Workspace;

using Basic;

#endregion

namespace SCHInterfaces
{
    #region ICircle Interface

    /// <summary>
    /// Represents a circle object on a schematic sheet
    /// </summary>
    [ComVisible(true)]
    [GuidAttribute("3C577AD1-16A4-4745-BA21-2882871ED927")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICircle : IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// In .NET COM interop, members inherited from IGraphicalObject and IBasicContainer are not
        /// laid into this interface's vtable. The slots COM sees for ICircle therefore start here
        /// and follow this list in order.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// Interface-marshaled arguments are handed over as COM interface pointers rather than as
        /// managed references.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// Booleans throughout are marshaled as I1, a single byte where nonzero means true, instead
        /// of the four-byte Win32 BOOL the marshaler uses by default. Dropping or changing one of
        /// these attributes changes that call's native signature.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// BStr with [In] sends the string as a length-prefixed COM BSTR, copied one way only.
        /// Changes the callee makes are not copied back into the caller's string.
        /// </summary>
        void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);

        void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr), In] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argS);

        /// <summary>
        /// Returns the Rt_Schematic.TObjectId value type directly with no MarshalAs, so its native
        /// layout comes from that struct's own declaration.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// The Original and Container getters return IBasicContainer rather than ICircle. Callers
        /// need a cast, which is a QueryInterface under COM, to reach circle members again.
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
        ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr), In] string argName);

        int GetState_ParameterCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();

        /// <summary>
        /// The GeneralField getters use the same widths as the setters above: ushort for the two
        /// short fields and int for the two long ones. A value therefore round-trips only within 0
        /// to 65535 for the ushort pair.
        /// </summary>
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

        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// Each of the three Replicate calls returns an IBasicContainer reference, not an ICircle.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// The copy and restore calls pass containers in one direction only ([In]), as interface
        /// pointers chosen by the caller.
        /// </summary>
        void I_RestoreFromCopy([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);

        int I_IndexOfObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void AddContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void RemoveContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        /// <summary>
        /// argi is a plain 32-bit index, and the signature itself enforces no range on it.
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
        /// TObjectSet is passed by reference but marked [In]. For a non-blittable type, the
        /// marshaler copies the value in and does not copy changes back. For a blittable type it
        /// pins the caller's memory, so changes are visible.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// The two flags share the same one-byte bool type and are matched only by position, so
        /// swapping argIsNewObject and argByDataObject at a call site still compiles.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject,
            [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// COM has no overloading, so these two AddParameter overloads occupy consecutive separate
        /// slots. Type-library export gives the second one a decorated name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType,
            [MarshalAs(UnmanagedType.BStr), In] string argName, [MarshalAs(UnmanagedType.BStr), In] string argValue);

        void RemoveParameter([MarshalAs(UnmanagedType.Interface), In] ISchParameter argParameter);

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
        /// Both strings share the BSTR type and are matched only by position, so argIncStringA and
        /// argIncStringB can be swapped without a compile error.
        /// </summary>
        void IncrementString([MarshalAs(UnmanagedType.BStr), In] string argIncStringA,
            [MarshalAs(UnmanagedType.BStr), In] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);

        void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove,
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove,
            [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// Results go into the caller-supplied ISafeInterfaceList rather than coming back as a
        /// return value, so the caller must supply a list object.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        /// <summary>
        /// Takes two lists of the same type, old objects first and new objects second; swapping
        /// them still compiles.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList,
            [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
            [MarshalAs(UnmanagedType.I1), In] bool argSkipServerParameters);

        /// <summary>
        /// argDiffDescription is a ref BSTR, so the callee can replace the caller's string, and the
        /// new value is copied back after the call alongside the int result.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
            [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes,
            [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);

        void ExportToDebug();

        void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argSourceContainer);

        void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation passes by value as a struct. Colors travel as 32-bit unsigned integers, which
        /// keeps the full 0 to 4294967295 range with no sign issues.
        /// </summary>
        TLocation GetState_Location();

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
        /// Display mode is a single byte, limited to 0 to 255; the matching setter below takes the
        /// same width.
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
        /// Reads one indexed entry. The matching setter below takes the same int index followed by
        /// the bool value.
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
        /// These setters follow the getters above in the same order but sit in separate slots after
        /// them, so each getter and setter pair is not adjacent in the vtable.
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

        void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind(TErrorKind argValue);

        void SetState_ErrorColor(uint argValue);

        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In] string argValue);

        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags(byte argValue);

        void SetState_InSelectionMemory(int argMemoryIndex,
            [MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex(int argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        /// <summary>
        /// Unlike the other SetState members, this one takes no argument.
        /// </summary>
        void SetState_xSizeySize();

        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Returns a TCoordRect struct by value; HasOwnBoundingRectangle is declared as its own
        /// bool query next to it.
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
        /// Rotation takes a center point and an Rt_Schematic.TRotationBy90 value rather than a free
        /// numeric angle.
        /// </summary>
        void RotateBy90(TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

        /// <summary>
        /// Takes two 32-bit ints, x then y. MoveToXY and ShiftPositionByXY further down have the
        /// same signature in their own slots.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void Mirror(TLocation argxis);

        /// <summary>
        /// The BStr parameter has no [In] marker, but a by-value string still travels in one
        /// direction only, so the callee's edits are not returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

        void InitiatePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// The selection bool comes first and the hit TLocation second.
        /// </summary>
        void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue,
            TLocation argLocation);

        void ShiftPositionByXY(int argX, int argY);

        void UpdateHighlightedSpots();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();

        void MarkFontEntryInFontTable();

        void MarkStyleEntryInStyleTable();

        /// <summary>
        /// The three AfterUndoRedo calls take no arguments and return nothing.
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

        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// PushOwnerContainer returns nothing, while PopOwnerContainer returns a one-byte bool, so
        /// only the pop reports a result to the caller.
        /// </summary>
        void PushOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// Line width uses the Rt_Schematic.TSize type, radius a plain int, and solid and
        /// transparent one-byte bools. Their getters follow in the same order after the setters.
        /// </summary>
        void SetState_LineWidth(Rt_Schematic.TSize argWidth);

        void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argSolid);

        void SetState_Radius(int argRadius);

        void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argValue);

        Rt_Schematic.TSize GetState_LineWidth();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsSolid();

        /// <summary>
        /// The getter returns the same int type the setter takes, so any int radius round-trips
        /// through the signature without narrowing.
        /// </summary>
        int GetState_Radius();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_Transparent();
    }

    #endregion
}
