/*
 * Declares a COM-visible, IUnknown-based interface through which managed code reads and writes an
 * object's state, manages the objects it holds, edits its parameters, moves or rotates it and
 * controls how its text is drawn. Calls go straight through a native vtable whose slot order is
 * the order of declaration here, so the members of the four base interfaces are declared again in
 * this list as well. Strings cross as BSTRs, booleans as single bytes and object arguments as COM
 * interface pointers. Each method returns an HRESULT on the native side, and a failing HRESULT
 * reaches managed callers as an exception.
 */
namespace SCHInterfaces
{
    /// <summary>
    /// With an IUnknown-only layout there is no IDispatch, so callers cannot bind late by name.
    /// Each call is an early-bound jump to a fixed vtable slot, and the native implementation must
    /// provide every slot in exactly this order.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("1E21CCEE-2AD5-4CD3-845D-0A5EAA3CFA17")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface ISchPinText : IComplexText, ILabel, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// Slots 0 to 2 are QueryInterface, AddRef and Release, so this method sits at slot 3 and
        /// SetState_GeneralField2 at slot 4. Inserting, removing or reordering any member shifts
        /// every later slot by one and silently breaks binary compatibility.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        void SetState_GeneralField2(ushort argValue);
        /// <summary>
        /// Both long fields take a plain 32-bit int, while the two fields above take a 16-bit
        /// ushort. Values above 65535 cannot be passed to the ushort setters without an explicit
        /// narrowing cast in the caller.
        /// </summary>
        void SetState_LongGeneralField(int argValue);
        void SetState_LongGeneralField2(int argValue);
        /// <summary>
        /// The argument is passed as a native IGraphicalObject pointer. A managed implementation
        /// gets a COM callable wrapper, a wrapped native object is unwrapped, and a null reference
        /// arrives as a null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argValue);
        /// <summary>
        /// UnmanagedType.I1 marshals the bool as one byte, false as 0 and true as 1, instead of the
        /// two-byte VARIANT_BOOL that COM interface methods use by default. The native side must
        /// declare a one-byte boolean here or it will read neighbouring bytes.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// The marshaler copies the managed string into a new BSTR for the call and frees it
        /// afterwards. Because the parameter is In-only, any change the callee makes to that buffer
        /// never reaches the caller's string, and a null string is sent as a null BSTR.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argValue);
        void SetState_TextForFindReplace([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argValue);
        void SetState_IndexInSheetForSave(int argValue);
        void SetState_OwnerIndexForSave(int argValue);
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_IndexAtDeletion(int argValue);
        /// <summary>
        /// The unique id travels as a BSTR like the other string setters, so a caller can pass null
        /// as well as an empty string. These two arrive on the native side as a null pointer and a
        /// zero-length BSTR.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argS);
        /// <summary>
        /// The TObjectId struct comes back by value with no MarshalAs override. Its managed field
        /// layout must therefore match the native struct byte for byte, or the fields will read
        /// shifted data.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        /// <summary>
        /// Each container getter returns an interface pointer that the runtime wraps in a
        /// runtime-callable wrapper. If native code returns a null pointer, the caller gets null,
        /// so a result should be checked before it is dereferenced.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_Original();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_Container();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_TopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer GetState_OriginalTopMostContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsInContainer();
        /// <summary>
        /// The name goes in as an In-only BSTR and the result comes back as an ISchParameter
        /// pointer. A null native result maps to a null reference.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argName);
        int GetState_ParameterCount();
        /// <summary>
        /// The returned BSTR is turned into a managed string, and the marshaler then frees the
        /// native BSTR. The caller owns only the managed copy.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();
        ushort GetState_GeneralField();
        ushort GetState_GeneralField2();
        int GetState_LongGeneralField();
        int GetState_LongGeneralField2();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalObjectField();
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
        /// <summary>
        /// The return type is IGraphicalObject rather than IBasicContainer, unlike the container
        /// getters above. The result can only be used through the graphical-object contract unless
        /// the caller casts it, which triggers another QueryInterface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IGraphicalObject GetState_GraphicalContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsEditable();
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();
        /// <summary>
        /// The three replicate methods take no arguments and each returns an IBasicContainer
        /// pointer. Any object they produce reaches the caller only through that return value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        /// <summary>
        /// The copy container goes in as an In interface pointer. The callee receives a reference
        /// to the caller's object, not a snapshot, so it can read that object's live state.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argContainer);
        /// <summary>
        /// The index comes back as a plain int, returned through the HRESULT's out-value slot. The
        /// signature defines no sentinel for an object that is not found.
        /// </summary>
        int I_IndexOfObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject);
        void AddContainedObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject);
        void RemoveContainedObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject);
        /// <summary>
        /// The object and a 32-bit position go in together. The signature places no range limit on
        /// argi, so any bounds checking is done by the native implementation.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsContainedIn([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// The TObjectSet is passed by reference, so native code receives a pointer to it. The In
        /// attribute limits marshaling to the inbound direction, so whether the callee's writes
        /// reach the caller depends on whether the runtime pins the struct or copies it.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In] ref Rt_Schematic.TObjectSet argObjectSet);
        /// <summary>
        /// The unit system and two one-byte flags go in together. Each flag is marshaled as I1, so
        /// a native reader sees 0 or 1 for each one.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// COM has no overloading, so the two AddParameter overloads are simply consecutive vtable
        /// slots. The parameterless one comes first, and swapping them would send each call to the
        /// other native method with a mismatched stack.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter();
        /// <summary>
        /// This overload takes the parameter type and two In-only BSTRs, and returns the resulting
        /// ISchParameter pointer. A null result maps to null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argValue);
        void RemoveParameter([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     ISchParameter argParameter);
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
        /// Two strings and a one-byte flag go in. Both strings are copied into temporary BSTRs that
        /// are freed when the call returns.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argIncStringA, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argIncStringB, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        /// <summary>
        /// Two separate int counts are exposed, ObjectsCount and ObjectsCount_AllLevels. Each is a
        /// single call returning a 32-bit value.
        /// </summary>
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        /// <summary>
        /// All of the Move methods pass their objects as interface pointers. MoveObjectToIndex also
        /// takes a 32-bit index with no range limit in the signature.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject);
        void MoveObjectToBeginning([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObject);
        void MoveObjectBehindReference([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObjectToMove, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argObjectToMove, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The list is passed as an interface pointer owned by the caller, so anything the callee
        /// adds is visible in the caller's list once the call returns. The depth enum is passed by
        /// value.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// Two separate caller-owned lists go in. Each is a live reference, so the callee can
        /// change either one in place.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// The comparison target is an interface pointer and the skip flag a one-byte In bool. The
        /// result also comes back as a one-byte bool, so the native side must write exactly one
        /// byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    
     IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1), System.Runtime.InteropServices.In]
    
     bool argSkipServerParameters);
        /// <summary>
        /// The description string is marshaled both ways as a BSTR. The caller's current text goes
        /// in, whatever BSTR the callee leaves there replaces it on return, and the marshaler frees
        /// the native copies. The int result is separate from that string.
        /// </summary>
        int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
    
     IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
    
     bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    
     ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();
        /// <summary>
        /// GetDocument and GetOwnerDocumentExt both return an ISchDocument pointer, and each can
        /// map to null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetDocument();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();
        void CopyUniqueIds([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IBasicContainer argSourceContainer);
        void DestroyObject();
        /// <summary>
        /// This return uses a different interface from another namespace, ISchDataContainer. The
        /// wrapper the caller gets supports only that contract until it is cast.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        void SetIndexAtDeletion(int argIndex);
        int GetIndexAtDeletion();
        /// <summary>
        /// TLocation is returned by value with no marshaling override. Its managed layout must
        /// match the native struct, like TObjectId above.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        /// <summary>
        /// Both colours are 32-bit unsigned values passed through unchanged, with no conversion
        /// between managed and native code.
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
        /// The display mode is a single byte, so it holds 0 to 255. The part id beside it is a full
        /// 32-bit int.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();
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
        /// The memory index is a plain int, and the answer is a one-byte bool. The matching setter
        /// below takes the same index plus a one-byte value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        int GetState_UnionIndex();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        /// <summary>
        /// The setters from here to SetState_GraphicallyLocked take the same types that the getters
        /// above return, such as TLocation, uint, byte and one-byte bools.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);
        void SetState_Color(uint argColor);
        void SetState_AreaColor(uint argColor);
        void SetState_Selection([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Disabled([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Dimmed([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_Thickened([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_OwnerPartId(int argValue);
        void SetState_OwnerPartDisplayMode(byte argValue);
        /// <summary>
        /// There is no In attribute here, but a by-value string parameter is marshaled inbound only
        /// by default, so it behaves like the In-only BSTR setters.
        /// </summary>
        void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    
     string argValue);
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        void SetState_ErrorColor(uint argValue);
        void SetState_DisplayError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_ErrorString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argValue);
        void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_SelectionMemoryFlags(byte argValue);
        /// <summary>
        /// The index and flag go in together, the flag as a single byte. The index has no range
        /// limit in the signature.
        /// </summary>
        void SetState_InSelectionMemory(int argMemoryIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_UnionIndex(int argValue);
        void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        void SetState_xSizeySize();
        void SetEnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        /// <summary>
        /// TCoordRect comes back by value, so its managed layout must match the native struct. The
        /// next method reports, as a one-byte bool, whether that object has its own rectangle.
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
        /// RotateBy90 takes a centre location by value and a rotation enum. Mirror below takes a
        /// single location.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        /// <summary>
        /// MoveByXY and MoveToXY each take two 32-bit ints. The signatures give no unit or range
        /// for those values.
        /// </summary>
        void MoveByXY(int argX, int argY);
        void MoveToXY(int argX, int argY);
        void Mirror(rt_basic.TLocation argxis);
        /// <summary>
        /// The parameters arrive as a single BSTR, and success comes back as a one-byte bool. A
        /// native failure HRESULT would raise an exception instead of returning false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    
     string argParameters);
        /// <summary>
        /// Both placement calls take an IGraphicalObject pointer. Because it is a live reference,
        /// the callee can read and change the caller's object in place.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IGraphicalObject argGraphicalObject);
        void FinalizePlacementProcess([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     IGraphicalObject argGraphicalObject);
        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
        void ShiftPositionByXY(int argX, int argY);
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
        void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argWithChildren);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();
        /// <summary>
        /// PushOwnerContainer returns nothing, while PopOwnerContainer reports a one-byte bool
        /// result.
        /// </summary>
        void PushOwnerContainer();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();
        /// <summary>
        /// The text setters from here to SetState_FormulaIsBeingCalculated take ids and sizes as
        /// 32-bit ints, orientation and justification as enums, strings as BSTRs and flags as
        /// single bytes.
        /// </summary>
        void SetState_FontId(int argFontId);
        void SetState_Orientation(Rt_Schematic.TRotationBy90 argRotation);
        void SetState_XSize(int argSize);
        void SetState_YSize(int argSize);
        void SetState_OverrideDisplayString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);
        void SetState_Justification(Rt_Schematic.TTextJustification argValue);
        void SetState_IsMirrored([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_IsMouseOver([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_IsDisplayStringOverridden([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        void SetState_FormulaIsBeingCalculated([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        /// <summary>
        /// Both font ids come back as plain ints. Each of the string getters below returns a BSTR
        /// that the marshaler frees after copying it into a managed string.
        /// </summary>
        int GetState_FontId();
        int GetState_SuperscriptFontId();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_SuperscriptString();
        Rt_Schematic.TRotationBy90 GetState_Orientation();
        int GetState_XSize();
        int GetState_YSize();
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
        /// The argument is typed as ILabel, one of this interface's own bases. Any object that
        /// answers QueryInterface for ILabel can be passed, and a managed implementation is exposed
        /// through a COM callable wrapper.
        /// </summary>
        void CopyTo_DisplayAttributes([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface), System.Runtime.InteropServices.In]
    
     ILabel argL);
        void SetState_SuperscriptString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDisplaySuperScript();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_SimpleCalculatedString();
        /// <summary>
        /// The text goes in as an In-only BSTR, and a new BSTR comes back. Each of the two strings
        /// is a separate allocation on the native side.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_FormulaFromText([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr), System.Runtime.InteropServices.In]
    
     string argText);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerComponentCurrentFootprint();
        /// <summary>
        /// The owner component comes back as an ISchComponent pointer. A null native result maps to
        /// null in the caller.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchComponent GetOwnerComponent();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetOwnerDescription();
        /// <summary>
        /// The last four setters take two one-byte flags and two anchor enums. The four getters
        /// after them return the same types, in the same order.
        /// </summary>
        void SetState_Autoposition([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_IsHidden([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        void SetState_TextHorzAnchor(Rt_Schematic.TTextHorzAnchor arg);
        void SetState_TextVertAnchor(Rt_Schematic.TTextVertAnchor arg);
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Autoposition();
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsHidden();
        Rt_Schematic.TTextHorzAnchor GetState_TextHorzAnchor();
        /// <summary>
        /// As the last declared member, this method occupies the final vtable slot. New members can
        /// be added only after it without moving any existing slot.
        /// </summary>
        Rt_Schematic.TTextVertAnchor GetState_TextVertAnchor();
    }
}
