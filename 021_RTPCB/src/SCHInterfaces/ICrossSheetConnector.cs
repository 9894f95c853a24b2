/*
 * Declares the COM contract for one object reached through an IUnknown pointer. It covers state
 * getters and setters, container and child-object bookkeeping, parameters, copy and replicate
 * calls, placement and transforms, label text and font state, and power-object and connector
 * style. The interface holds no state itself: every value a getter reports lives in whatever
 * object implements it. The GUID and the exact declaration order form the binary contract, and the
 * marshaling attributes fix each argument's native format. Warning 1591 is switched off because no
 * public member here carries XML documentation.
 */
#pragma warning disable 1591

namespace SCHInterfaces
{
    /// <summary>
    /// Makes the interface visible to COM whatever the assembly-wide ComVisible setting is, so it
    /// can be exported to a type library and passed as an interface pointer.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.Runtime.InteropServices.GuidAttribute("2261973F-EAFD-4CE7-A28B-72E8B3D5DC51")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface ICrossSheetConnector : SCHInterfaces.ISchPowerObject, SCHInterfaces.ILabel, SCHInterfaces.IGraphicalObject, SCHInterfaces.IBasicContainer
    {    
        /// <summary>
        /// ushort crosses as a 16-bit unsigned value, so a wider int must be range-checked to
        /// 0..65535 before the cast; an unchecked cast of 70000 yields 4464. InAttribute on a
        /// by-value value type changes nothing, since such arguments already flow inward only.
        /// </summary>
        void SetState_GeneralField([System.Runtime.InteropServices.InAttribute()] ushort argValue);
        
        void SetState_GeneralField2([System.Runtime.InteropServices.InAttribute()] ushort argValue);
        
        /// <summary>
        /// int crosses as a plain 32-bit signed value, and the signature carries no range limit.
        /// </summary>
        void SetState_LongGeneralField([System.Runtime.InteropServices.InAttribute()] int argValue);
        
        void SetState_LongGeneralField2([System.Runtime.InteropServices.InAttribute()] int argValue);
        
        /// <summary>
        /// UnmanagedType.Interface passes the argument as an IGraphicalObject interface pointer to
        /// the same object, not a copy. A managed implementer is wrapped for the native side, and
        /// null crosses as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);
        
        /// <summary>
        /// I1 marshals the bool as one byte instead of the default four-byte Win32 BOOL, so the
        /// native side of this slot has to read a single byte; any non-zero byte reads back as
        /// true.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// BStr makes the marshaler allocate a BSTR for the call and free it afterwards, so the
        /// callee must copy the text if it keeps it. A null string crosses as a null BSTR.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetState_TextForFindReplace([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetState_IndexInSheetForSave([System.Runtime.InteropServices.InAttribute()] int argValue);
        
        void SetState_OwnerIndexForSave([System.Runtime.InteropServices.InAttribute()] int argValue);
        
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_IndexAtDeletion([System.Runtime.InteropServices.InAttribute()] int argValue);
        
        void SetState_UniqueId([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);
        
        /// <summary>
        /// Returns the struct by value, so Rt_Schematic.TObjectId's managed layout has to match the
        /// native struct byte for byte.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        
        /// <summary>
        /// A returned interface pointer is wrapped in a runtime callable wrapper, and a null
        /// pointer arrives as a null reference. The other container getters below follow the same
        /// rule.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Original();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Container();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalContainer();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_TopMostContainer();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();
        
        /// <summary>
        /// The I1 return carries a one-byte flag back; every bool return marked this way below does
        /// the same.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsInContainer();
        
        /// <summary>
        /// The name goes in as a BSTR and the result comes out as an interface pointer. A null
        /// pointer from the callee becomes a null reference rather than an exception.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
        
        /// <summary>
        /// The count returns as a plain 32-bit int.
        /// </summary>
        int GetState_ParameterCount();
        
        /// <summary>
        /// For a BSTR return the marshaler builds the managed string and then frees the native
        /// BSTR, so the callee hands over ownership of the buffer it returns.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();
        
        /// <summary>
        /// The 16-bit getters pair in type with SetState_GeneralField and SetState_GeneralField2
        /// above, but each occupies its own slot.
        /// </summary>
        ushort GetState_GeneralField();
        
        ushort GetState_GeneralField2();
        
        int GetState_LongGeneralField();
        
        int GetState_LongGeneralField2();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAccessible();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Text();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        
        int GetState_IndexInSheetForSave();
        
        int GetState_OwnerIndexForSave();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        
        int GetState_IndexAtDeletion();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsEditable();
        
        /// <summary>
        /// SetState_IgnoreOnLoad sits among getters rather than beside the other setters. Because
        /// slot numbers follow declaration order, moving it next to its getter would renumber every
        /// slot after it.
        /// </summary>
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();
        
        /// <summary>
        /// The three I_Replicate_ members take no arguments and each hands back an IBasicContainer
        /// pointer; reordering them changes which native function a caller reaches.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
        
        /// <summary>
        /// The copy container arrives as a pointer to the caller's own object, so the callee reads
        /// its live state rather than a snapshot.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);
        
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        /// <summary>
        /// Returns a plain 32-bit int; the signature defines no sentinel for an object that is
        /// absent, so that meaning rests with the implementation.
        /// </summary>
        int I_IndexOfObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        void AddContainedObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        void RemoveContainedObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// The object comes first and the int index second. This order must match the native
        /// signature exactly, since COM binds by slot position and not by parameter name.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, [System.Runtime.InteropServices.InAttribute()] int argi);

        void RestoreOriginal();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsContainedIn([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        void DeleteAll();
        
        void FreeAllContainedObjects();
        
        /// <summary>
        /// [In] with ref passes the struct by reference but marshals it inward only. If TObjectSet
        /// is blittable the marshaler pins it instead, and writes made by the callee then reach the
        /// caller's variable anyway.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.InAttribute()] ref Rt_Schematic.TObjectSet argObjectSet);
        
        /// <summary>
        /// Enum arguments cross as their underlying integer type. The two bools lack InAttribute,
        /// but by-value parameters are inbound by default, so they behave like the attributed ones.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);
        
        /// <summary>
        /// COM has no overloading: the two AddParameter declarations get two consecutive slots, and
        /// a type library export renames the second one with a numeric suffix.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter();
        
        /// <summary>
        /// This overload takes the parameter type as an enum and the name and value as two BSTRs,
        /// and returns an ISchParameter pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void RemoveParameter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();
        
        void PreProcess_Import_FromUser();
        
        void PostProcess_Import_FromUser();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_IdentifierString();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DescriptionString();
        
        /// <summary>
        /// Two BSTRs and a one-byte flag travel in this exact order. Because both strings share a
        /// type, swapping argIncStringA and argIncStringB still compiles but changes what the
        /// native side receives.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);
        
        void ResetUniqueIds();
        
        /// <summary>
        /// Both count methods return plain 32-bit ints with no argument, so any depth choice
        /// between them is fixed by which slot is called.
        /// </summary>
        int ObjectsCount();
        
        int ObjectsCount_AllLevels();
        
        /// <summary>
        /// The object pointer comes first, then a 32-bit index; the signature sets no bounds on
        /// that index.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, [System.Runtime.InteropServices.InAttribute()] int argIndex);
        
        void MoveObjectToEnd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        void MoveObjectToBeginning([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// Both arguments are IBasicContainer pointers, so a swapped call compiles silently.
        /// argObjectToMove must come first and argReferenceObject second, as in
        /// MoveObjectBeforeReference below.
        /// </summary>
        void MoveObjectBehindReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();
        
        /// <summary>
        /// The list goes in as a pointer to the caller's own list object, so any entries the callee
        /// adds are visible after return without a copy-back step.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        /// <summary>
        /// Both lists travel as pointers to live objects, old list first and new list second;
        /// swapping them compiles because the types match.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        
        /// <summary>
        /// argG has no InAttribute, but an interface pointer is inbound by default. The bool
        /// argument and the bool return both cross as one byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argSkipServerParameters);
        
        /// <summary>
        /// ref with BStr passes a pointer to a BSTR. The callee may free the incoming string and
        /// store a new one, which the marshaler converts and writes back to argDiffDescription
        /// after the call.
        /// </summary>
        int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);
        
        void ExportToDebug();
        
        void SetOwnerContainerFor([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        void BeforeRemoveAsContainedObject();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetDocument();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetOwnerDocumentExt();
        
        void CopyUniqueIds([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);

        /// <summary>
        /// The wrapper the caller holds stays valid as a managed reference after this call; the
        /// runtime releases its COM reference only when the wrapper is released or collected.
        /// </summary>
        void DestroyObject();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        
        void SetIndexAtDeletion([System.Runtime.InteropServices.InAttribute()] int argIndex);
        
        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation is returned by value, and the same struct type goes by value into
        /// SetState_Location, RotateBy90, Mirror and SetSelectionWithHitLocation, so its layout
        /// must agree across all these slots.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        
        /// <summary>
        /// Colours cross as unsigned 32-bit values; uint needs no MarshalAs because it is already a
        /// plain four-byte integer.
        /// </summary>
        uint GetState_Color();
        
        uint GetState_AreaColor();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selection();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Disabled();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Dimmed();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Thickened();
        
        int GetState_OwnerPartId();
        
        /// <summary>
        /// byte crosses as one unsigned byte, so only 0..255 fits; SetState_OwnerPartDisplayMode
        /// and SetState_SelectionMemoryFlags take the same width.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();
        
        /// <summary>
        /// RT_Workspace.TErrorKind crosses as its underlying integer, so adding or renumbering enum
        /// members on one side without the other changes which value the receiver sees.
        /// </summary>
        RT_Workspace.TErrorKind GetState_ErrorKind();
        
        uint GetState_ErrorColor();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DisplayError();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ErrorString();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        
        byte GetState_SelectionMemoryFlags();
        
        /// <summary>
        /// The memory index is a plain int, and nothing in the signature limits its range.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory([System.Runtime.InteropServices.InAttribute()] int argMemoryIndex);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        
        /// <summary>
        /// The union index returns as a plain 32-bit int and is set through SetState_UnionIndex
        /// with the same width.
        /// </summary>
        int GetState_UnionIndex();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        
        /// <summary>
        /// The struct goes by value without InAttribute; a by-value struct is already inbound only
        /// by default.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);
        
        void SetState_Color([System.Runtime.InteropServices.InAttribute()] uint argColor);
        
        void SetState_AreaColor([System.Runtime.InteropServices.InAttribute()] uint argColor);
        
        void SetState_Selection([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_EnableDraw([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_Disabled([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_Dimmed([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_Thickened([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_OwnerPartId([System.Runtime.InteropServices.InAttribute()] int argValue);
        
        void SetState_OwnerPartDisplayMode([System.Runtime.InteropServices.InAttribute()] byte argValue);
        
        void SetState_LiveHighlightValue([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        
        void SetState_ErrorColor([System.Runtime.InteropServices.InAttribute()] uint argValue);
        
        void SetState_DisplayError([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_ErrorString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetState_CompilationMasked([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_SelectionMemoryFlags([System.Runtime.InteropServices.InAttribute()] byte argValue);
        
        /// <summary>
        /// The index comes first and the flag second, and the index has the same int type that
        /// GetState_InSelectionMemory takes.
        /// </summary>
        void SetState_InSelectionMemory([System.Runtime.InteropServices.InAttribute()] int argMemoryIndex, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_UnionIndex([System.Runtime.InteropServices.InAttribute()] int argValue);
        
        void SetState_GraphicallyLocked([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        
        /// <summary>
        /// Takes no arguments, so whatever it sets must come from state the object already holds.
        /// </summary>
        void SetState_xSizeySize();
        
        void SetEnableDraw([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        /// <summary>
        /// Basic.TCoordRect is returned by value, so its managed layout has to match the native
        /// rectangle struct.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        
        void GraphicallyInvalidate();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LocationString();
        
        rt_basic.TLocation GetState_CenterLocation();
        
        void ResetErrorFields();
        
        /// <summary>
        /// The centre struct and the rotation enum both go by value, and the enum crosses as its
        /// underlying integer.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        
        /// <summary>
        /// MoveByXY, MoveToXY and ShiftPositionByXY share the same two-int signature, so calling
        /// one in place of another compiles silently.
        /// </summary>
        void MoveByXY([System.Runtime.InteropServices.InAttribute()] int argX, [System.Runtime.InteropServices.InAttribute()] int argY);
        
        void MoveToXY([System.Runtime.InteropServices.InAttribute()] int argX, [System.Runtime.InteropServices.InAttribute()] int argY);
        
        void Mirror(rt_basic.TLocation argxis);
        
        /// <summary>
        /// The parameter string has no InAttribute but is still inbound, because strings go in by
        /// default; the result is a one-byte flag.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
        
        /// <summary>
        /// InitiatePlacementProcess and FinalizePlacementProcess share one signature taking an
        /// IGraphicalObject pointer, and nothing in the interface enforces calling them as a pair.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
        
        void FinalizePlacementProcess([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
        
        void SetState_SelectionFlag([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetSelectionWithHitLocation([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
        
        void ShiftPositionByXY([System.Runtime.InteropServices.InAttribute()] int argX, [System.Runtime.InteropServices.InAttribute()] int argY);
        
        void UpdateHighlightedSpots();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDragWires();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsBusObject();
        
        void MarkFontEntryInFontTable();
        
        void MarkStyleEntryInStyleTable();
        
        void AfterUndoRedoPlace();
        
        void AfterUndoRedoModify();
        
        void AfterUndoRedoDelete();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDelete();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();
        
        void InvalidateBoundsRect([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argWithChildren);
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// PushOwnerContainer takes and returns nothing, while PopOwnerContainer reports a one-byte
        /// flag; neither signature carries a container value.
        /// </summary>
        void PushOwnerContainer();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();

        
        /// <summary>
        /// Font ids and the sizes set below cross as plain 32-bit ints, and the signatures carry no
        /// unit or range.
        /// </summary>
        void SetState_FontId([System.Runtime.InteropServices.InAttribute()] int argFontId);

        void SetState_Orientation(Rt_Schematic.TRotationBy90 argRotation);

        /// <summary>
        /// SetState_XSize and SetState_YSize share one signature, so swapping them compiles;
        /// GetState_XSize and GetState_YSize return the same width.
        /// </summary>
        void SetState_XSize([System.Runtime.InteropServices.InAttribute()] int argSize);
        
        void SetState_YSize([System.Runtime.InteropServices.InAttribute()] int argSize);

        /// <summary>
        /// Like the other string setters near it, this one carries InAttribute, while
        /// SetState_SuperscriptString does not; both forms marshal an inbound BSTR the same way.
        /// </summary>
        void SetState_OverrideDisplayString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);

        /// <summary>
        /// Rt_Schematic.TTextJustification crosses as its underlying integer, as do the
        /// TRotationBy90 values taken by SetState_Orientation and returned by GetState_Orientation
        /// and GetState_DrawOrientation.
        /// </summary>
        void SetState_Justification(Rt_Schematic.TTextJustification argValue);
        
        void SetState_IsMirrored([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_IsMouseOver([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_IsDisplayStringOverridden([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_FormulaIsBeingCalculated([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        int GetState_FontId();

        int GetState_SuperscriptFontId();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_SuperscriptString();

        Rt_Schematic.TRotationBy90 GetState_Orientation();
	
        int GetState_XSize();

        int GetState_YSize();

        /// <summary>
        /// Each string getter in this group returns its own BSTR, and the marshaler frees each one
        /// after converting it.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DisplayString();

        int GetState_DisplayFontId();

        uint GetState_DisplayColor();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Formula();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_CalculatedValueString();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_OverrideDisplayString();

        Rt_Schematic.TTextJustification GetState_Justification();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsMirrored();

        Rt_Schematic.TRotationBy90 GetState_DrawOrientation();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_SuperScriptDisplayString();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Url();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsMouseOver();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsDisplayStringOverridden();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_FormulaIsBeingCalculated();

        void UpDateFontFromOrientation();

        /// <summary>
        /// Takes the narrower ILabel pointer rather than IBasicContainer, so any object
        /// implementing ILabel fits, though only its ILabel slots are reachable through that
        /// pointer.
        /// </summary>
        void CopyTo_DisplayAttributes([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ILabel argL);

        /// <summary>
        /// Has no InAttribute, but a BSTR parameter is inbound by default, so this behaves like the
        /// attributed setters.
        /// </summary>
        void SetState_SuperscriptString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDisplaySuperScript();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_SimpleCalculatedString();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_FormulaFromText([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argText);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerComponentCurrentFootprint();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchComponent GetOwnerComponent();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerDescription();

        /// <summary>
        /// The setter and its getter sit in different slots, and both bools cross as single bytes.
        /// </summary>
        void SetState_IsCrossSheetConnector([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        /// <summary>
        /// Rt_Schematic.TPowerObjectStyle and Rt_Schematic.TCrossSheetConnectorStyle are separate
        /// enum types, each set through its own slot and each crossing as its underlying integer.
        /// </summary>
        void SetState_Style(Rt_Schematic.TPowerObjectStyle argStyle);

        void SetState_ShowNetName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsCrossSheetConnector();

        Rt_Schematic.TPowerObjectStyle GetState_Style();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_ShowNetName();

        /// <summary>
        /// The connector style getter and setter drop the GetState_ and SetState_ prefixes used
        /// elsewhere, yet still fill the last two slots of the vtable in this order.
        /// </summary>
        Rt_Schematic.TCrossSheetConnectorStyle GetCrossSheetConnectorStyle();

        void SetCrossSheetConnectorStyle([System.Runtime.InteropServices.InAttribute()] Rt_Schematic.TCrossSheetConnectorStyle argValue);
    }
}
