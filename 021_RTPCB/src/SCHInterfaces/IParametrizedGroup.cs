/*
 * Declares the COM contract through which managed code drives a schematic object that is both a
 * drawable item and a container of child objects and parameters. Callers read and write its state
 * through paired GetState_ and SetState_ slots, manage children and parameters, copy or replicate
 * it, and move, rotate or mirror it, while the implementation stays behind the interface pointer.
 * Each member is a vtable slot placed by declaration order, and the marshalling attributes on each
 * parameter fix its binary shape. The interface itself enforces no call order between paired
 * members such as the placement, import or owner-container calls.
 */
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
    /// <summary>
    /// This GUID is the interface ID that QueryInterface matches, so changing it stops existing
    /// objects and clients from binding to this interface.
    /// </summary>
    [Guid("903E0C79-A0B5-4710-B428-EA8D9381BEAE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IParametrizedGroup : IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The general fields come in two widths: ushort slots carry 0 to 65535, while the Long
        /// slots carry signed 32-bit ints, so a value such as 70000 only fits through
        /// SetState_LongGeneralField.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// The managed reference crosses as a raw COM interface pointer, and a null reference
        /// crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// I1 makes the bool a single byte. Without it, COM interop would use a two-byte
        /// VARIANT_BOOL, and the native side would read the wrong width.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// With [In], the string is copied to a temporary BSTR for the call only, and any change
        /// the callee makes is not copied back.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// The identifier struct is returned by value, so the caller gets its own copy rather than
        /// a reference into the object.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// A returned interface pointer is wrapped in a managed proxy, and a null pointer comes
        /// back as null.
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
        ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// The callee allocates the returned BSTR, and the marshaller converts it to a managed
        /// string and then frees it.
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

        void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_UniqueId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// The three replicate slots share one signature and differ only by name and position. A
        /// slot mismatch would therefore call the wrong method without any marshalling error.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);

        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();

        /// <summary>
        /// The object set is passed by reference, so the native side receives an address of the
        /// caller's struct rather than a copy of its value.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// All three arguments are pushed in declaration order, and each bool is narrowed to one
        /// byte by I1.
        /// </summary>
        void SetState_Default(
            Rt_Schematic.TUnitSystem argUnit,
            [MarshalAs(UnmanagedType.I1)] bool argIsNewObject,
            [MarshalAs(UnmanagedType.I1)] bool argByDataObject
        );

        /// <summary>
        /// COM has no overloading, so the two AddParameter overloads are separate consecutive
        /// slots, with the parameterless one first.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        /// <summary>
        /// The parameter type goes as a plain enum value, and the name and value strings are
        /// one-way BSTR copies.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(
            Rt_Schematic.TParameterType argParamType,
            [In][MarshalAs(UnmanagedType.BStr)] string argName,
            [In][MarshalAs(UnmanagedType.BStr)] string argValue
        );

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

        void IncrementString(
            [In][MarshalAs(UnmanagedType.BStr)] string argIncStringA,
            [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB,
            [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero
        );

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

        void MoveObjectBehindReference(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove,
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject
        );

        void MoveObjectBeforeReference(
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove,
            [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject
        );

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// The method returns nothing and has no out parameters, so whatever it produces can reach
        /// the caller only through the passed list object.
        /// </summary>
        void GetIteratedObjects(
            Rt_Schematic.TIterationDepth argIterationDepth,
            [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList
        );

        /// <summary>
        /// The two lists are distinct arguments in a fixed order, and swapping them at a call site
        /// compiles but passes each list in the other's role.
        /// </summary>
        void AddAllToListForSave(
            [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList,
            [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList
        );

        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Only the flag is marked [In]; the compared object crosses as an interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame(
            [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
            [In][MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters
        );

        /// <summary>
        /// The description is an in/out BSTR, so the callee can replace the caller's string, and
        /// the new text comes back along with the int result.
        /// </summary>
        int ReportAttributesDifferences(
            [MarshalAs(UnmanagedType.Interface)] IBasicContainer argG,
            [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes,
            [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription
        );

        void ExportToDebug();

        void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

        void DestroyObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// Location is returned by value, so modifying the returned struct does not move the
        /// object; SetState_Location must be called.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// Colors travel as unsigned 32-bit values and are passed through unchanged by the
        /// marshaller.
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

        byte GetState_OwnerPartDisplayMode();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_PopupString();

        RT_Workspace.TErrorKind GetState_ErrorKind();

        uint GetState_ErrorColor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ErrorString();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_CompilationMasked();

        /// <summary>
        /// Selection memory flags fit in a single byte, so at most eight flags travel through this
        /// pair of slots.
        /// </summary>
        byte GetState_SelectionMemoryFlags();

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
        /// The location struct is copied into the call, so later changes to the caller's variable
        /// have no effect on the object.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);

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

        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor(uint argValue);

        void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags(byte argValue);

        /// <summary>
        /// The memory index comes first and the one-byte flag second, and this order must match the
        /// native slot's parameter order.
        /// </summary>
        void SetState_InSelectionMemory(
            int argMemoryIndex,
            [MarshalAs(UnmanagedType.I1)] bool argValue
        );

        void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex(int argValue);

        void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();

        void SetState_xSizeySize();

        void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

        /// <summary>
        /// The bounding rectangle comes back as a struct copy. HasOwnBoundingRectangle is a
        /// separate slot, so this call alone reports nothing about whether the rectangle applies.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();

        [return: MarshalAs(UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();

        void GraphicallyInvalidate();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_LocationString();

        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();

        /// <summary>
        /// The centre location is passed by value and the rotation step as an enum, so both are
        /// copied into the call.
        /// </summary>
        void RotateBy90(
            rt_basic.TLocation argCenter,
            Rt_Schematic.TRotationBy90 arg
        );

        /// <summary>
        /// MoveByXY and MoveToXY have identical signatures, so only slot position tells them apart.
        /// Swapping their declarations would still compile and run, but it would silently move
        /// objects the wrong way.
        /// </summary>
        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void Mirror(rt_basic.TLocation argxis);

        /// <summary>
        /// The whole parameter text goes in as one BSTR, and success or failure comes back as a
        /// one-byte bool.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// Initiate and finalize placement are independent slots taking the same argument type, and
        /// nothing in this declaration ties one call to the other.
        /// </summary>
        void InitiatePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([In][MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

        void SetSelectionWithHitLocation(
            [MarshalAs(UnmanagedType.I1)] bool argValue,
            rt_basic.TLocation argLocation
        );

        void ShiftPositionByXY(int argX, int argY);

        void UpdateHighlightedSpots();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CanDragWires();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsBusObject();

        void MarkFontEntryInFontTable();

        void MarkStyleEntryInStyleTable();

        /// <summary>
        /// The three undo/redo hooks are parameterless void slots with the same shape, so their
        /// relative order is the only thing keeping each call on its intended method.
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

        /// <summary>
        /// The single I1 flag is the only input, and the method returns nothing.
        /// </summary>
        void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHash();

        void PushOwnerContainer();

        /// <summary>
        /// Pop reports its outcome as a one-byte bool, while its companion PushOwnerContainer
        /// returns nothing.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool PopOwnerContainer();

        void RemoveAllParameters();

        /// <summary>
        /// Like GetIteratedObjects, this void method can hand back results only through the list
        /// argument.
        /// </summary>
        void GetState_AllParameters(
            [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList
        );

        void ResetAllSchParametersPosition();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FromUser_Parameters();

        /// <summary>
        /// This is the last slot, so appending new members after it leaves every earlier slot
        /// position unchanged.
        /// </summary>
        void OffsetParameters_Default();
    }
}
