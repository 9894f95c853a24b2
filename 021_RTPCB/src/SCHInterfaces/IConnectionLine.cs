/*
 * Declares the COM contract for a connection line object. Through one IUnknown-based vtable,
 * callers reach its state, its contained objects and parameters, its copy-and-original links,
 * geometry edits and undo/redo notices. Most state moves through single-value GetState_ and
 * SetState_ calls, while the container, copy and list methods pass other objects as COM interface
 * pointers. Every bool crosses as one byte and every string as a BSTR, so a native declaration of
 * this interface must use the same widths. Callers bind by slot position, so the order of the
 * declarations below is itself the contract.
 */
namespace SCHInterfaces
{
    /// <summary>
    /// The Guid is the interface ID a caller passes to QueryInterface; changing it means existing
    /// clients no longer find the interface. InterfaceIsIUnknown provides no IDispatch, so only
    /// early-bound callers can use it, and its slots begin right after QueryInterface, AddRef and
    /// Release. The base interfaces after the colon add no slots to this vtable for COM. Only the
    /// members declared below are laid out, in this order, so inserting, removing or reordering one
    /// shifts every later slot and breaks compiled clients.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.Guid("6E138F83-D5DB-4854-AFDE-E5FD4CAA3000")]
    public interface IConnectionLine : ISchLine, IGraphicalObject, IBasicContainer
    {
        /// <summary>
        /// The two short fields carry 16-bit unsigned values (0 to 65535), and the two long fields
        /// carry 32-bit signed values. A wider value has to be narrowed by the caller before the
        /// call. Their getters sit further down in their own slots, in the same order.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        
        void SetState_GeneralField2(ushort argValue);
        
        void SetState_LongGeneralField(int argValue);
        
        void SetState_LongGeneralField2(int argValue);
        
        /// <summary>
        /// The object crosses as a COM interface pointer, and a null reference crosses as a null
        /// pointer; this declaration does not fix what the implementation does with it.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IGraphicalObject argValue);
        
        /// <summary>
        /// UnmanagedType.I1 passes the flag as a single byte, where a COM interface method would
        /// otherwise default to the two-byte VARIANT_BOOL. The native side must read exactly one
        /// byte, or true and false get misread. The same override is on every bool in this
        /// interface.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// This is an in-only BSTR. Under COM rules the caller keeps ownership and frees it after
        /// the call, so an implementation that keeps the text must copy it.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetState_TextForFindReplace([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        /// <summary>
        /// The save and deletion indexes are plain 32-bit ints; nothing in the signature bounds
        /// them, so any range rule lives in the implementation.
        /// </summary>
        void SetState_IndexInSheetForSave(int argValue);
        
        void SetState_OwnerIndexForSave(int argValue);
        
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// IndexAtDeletion also has SetIndexAtDeletion and GetIndexAtDeletion further down, in
        /// separate slots; this declaration does not say whether both pairs reach the same value.
        /// </summary>
        void SetState_IndexAtDeletion(int argValue);


        /// <summary>
        /// Its getter, GetState_UniqueId, sits many slots later, next to GetState_Handle.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);

        
        /// <summary>
        /// TObjectId comes back by value, so its managed definition must match the native type in
        /// size and layout.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
        
        /// <summary>
        /// Each container getter returns an interface pointer that the runtime wraps in a managed
        /// reference, and a null pointer arrives as null rather than raising an error. The Original
        /// variants sit beside the plain ones and follow the same rules.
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
        /// The name goes in as an in-only BSTR and the parameter comes back as an interface
        /// pointer. The implementation decides whether an unknown name yields null.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
        
        /// <summary>
        /// No member of this interface reads a parameter by position. The count and the combined
        /// string take no index, so a single parameter is reached only through
        /// GetState_ParameterByName.
        /// </summary>
        int GetState_ParameterCount();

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
        /// Unlike the container getters above, this one returns an IGraphicalObject pointer rather
        /// than an IBasicContainer.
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

        /// <summary>
        /// Returned strings come back as BSTRs owned by the receiver under COM rules; on the
        /// managed side the marshaler converts them to strings and frees the native copy.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// The three I_Replicate_ calls take no argument and hand back a container pointer.
        /// I_RestoreFromCopy and the two I_CopyTo_ calls instead take the other container as input.
        /// The CopyTo pair have identical signatures and differ only in name and slot.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();
        
        void I_RestoreFromCopy([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
                                        IBasicContainer argCopyContainer);

        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argContainer);

        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argContainer);

        int I_IndexOfObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argObject);

        /// <summary>
        /// AddContainedObject, RemoveContainedObject and InsertObjectAt each take the child as an
        /// in-only interface pointer. InsertObjectAt adds a 32-bit position argi, which the
        /// marshaler passes through without any range check.
        /// </summary>
        void AddContainedObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IBasicContainer argObject);

        void RemoveContainedObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IBasicContainer argObject);

        void InsertObjectAt([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IBasicContainer argObject, int argi);

        void RestoreOriginal();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsContainedIn([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IBasicContainer argObject);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IBasicContainer argObject);

        void DeleteAll();

        void FreeAllContainedObjects();
        
        /// <summary>
        /// TObjectSet is passed by reference and marked In, so the marshaler is asked only to copy
        /// it into the call. If its layout is not blittable, changes the callee makes are not
        /// copied back.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.In] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// The unit system goes by value, followed by two separate one-byte flags, argIsNewObject
        /// then argByDataObject.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);

        /// <summary>
        /// COM has no overloading, so the two AddParameter members take consecutive slots in
        /// declaration order. A type library export gives the second one a decorated name, so
        /// native callers tell them apart by slot, not by name.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void RemoveParameter([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ISchParameter argParameter);

        /// <summary>
        /// Import_FromUser and its read-only and physical-document variants return one-byte
        /// results. PreProcess_ and PostProcess_Import_FromUser take nothing and return nothing, so
        /// a caller learns their outcome only from later state reads.
        /// </summary>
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
        /// Both increment strings are in-only BSTRs and the flag is one byte. Nothing is returned,
        /// so the result is visible only through the object's state afterwards.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);

        void ResetUniqueIds();

        int ObjectsCount();

        int ObjectsCount_AllLevels();

        /// <summary>
        /// Every Move call takes the object to move first. The Behind and Before variants add a
        /// second pointer for the reference object, so swapping the two arguments still compiles
        /// and marshals but moves the wrong object.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argObject);

        void MoveObjectToBeginning([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argObject);

        void MoveObjectBehindReference([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argObjectToMove, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();

        /// <summary>
        /// GetIteratedObjects returns nothing, so whatever it gathers can reach the caller only
        /// through argList, a list the caller supplies and keeps.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        
        /// <summary>
        /// The old-objects list comes first and the new-objects list second. Lacking [In] changes
        /// nothing here, because interface references not passed by ref are in-only anyway.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argG, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
            bool argSkipServerParameters);

        /// <summary>
        /// argDiffDescription is a ref BSTR, so its current text goes in and the string the callee
        /// leaves there comes back, replacing the caller's variable. Under COM in/out rules, the
        /// callee frees the old BSTR before storing a new one.
        /// </summary>
        int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argG, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);

        void ExportToDebug();

        void SetOwnerContainerFor([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IBasicContainer argContainer);

        void BeforeRemoveAsContainedObject();

        /// <summary>
        /// GetDocument and GetOwnerDocumentExt share the same empty argument list and return type,
        /// so how they differ rests entirely with the implementation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetDocument();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            IBasicContainer argSourceContainer);

        void DestroyObject();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();
        
        /// <summary>
        /// The getters from here to GetState_GraphicallyLocked are mirrored by setters further
        /// down, in the same order. The exceptions are GetState_PopupString and
        /// GetState_ContextHelpTopicName, which have no setter in this interface and are read-only
        /// to its callers.
        /// </summary>
        rt_basic.TLocation GetState_Location();
        
        /// <summary>
        /// Colours cross as 32-bit unsigned ints, passed unchanged by the marshaler.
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
        
        /// <summary>
        /// OwnerPartId is a 32-bit int but OwnerPartDisplayMode is a single byte, so the native
        /// side must declare them with those exact widths.
        /// </summary>
        int GetState_OwnerPartId();
        
        byte GetState_OwnerPartDisplayMode();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();
        
        /// <summary>
        /// TErrorKind crosses by value, so its width must match the native type.
        /// </summary>
        RT_Workspace.TErrorKind GetState_ErrorKind();
        
        uint GetState_ErrorColor();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DisplayError();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ErrorString();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        
        /// <summary>
        /// SelectionMemoryFlags is a single byte, read and written as a whole.
        /// GetState_InSelectionMemory and its setter instead address one entry by a 32-bit index.
        /// </summary>
        byte GetState_SelectionMemoryFlags();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();
        
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        
        int GetState_UnionIndex();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();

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

        void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

        void SetState_ErrorColor(uint argValue);

        void SetState_DisplayError([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_ErrorString([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] 
            string argValue);

        void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_SelectionMemoryFlags(byte argValue);

        void SetState_InSelectionMemory(int argMemoryIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        void SetState_UnionIndex(int argValue);
        
        void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        
        /// <summary>
        /// SetState_xSizeySize takes no argument, so whatever it sets must come from state the
        /// object already holds.
        /// </summary>
        void SetState_xSizeySize();

        /// <summary>
        /// SetEnableDraw has its own slot, apart from SetState_EnableDraw; this declaration does
        /// not say how the two differ.
        /// </summary>
        void SetEnableDraw([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        /// <summary>
        /// The bounding rectangle comes back by value as Basic.TCoordRect; HasOwnBoundingRectangle
        /// is a separate one-byte query.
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
        /// The geometry calls take 32-bit int offsets or positions and TLocation values by value,
        /// and each returns nothing. A caller that needs the new position reads it back with
        /// GetState_Location or GetState_CenterLocation.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

        void MoveByXY(int argX, int argY);

        void MoveToXY(int argX, int argY);

        void Mirror(rt_basic.TLocation argxis);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// Both placement calls take an in-only IGraphicalObject pointer and return nothing.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IGraphicalObject argGraphicalObject);

        void FinalizePlacementProcess([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] 
            IGraphicalObject argGraphicalObject);

        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] 
            bool argValue, rt_basic.TLocation argLocation);

        void ShiftPositionByXY(int argX, int argY);
        
        void UpdateHighlightedSpots();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDragWires();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsBusObject();

        void MarkFontEntryInFontTable();

        void MarkStyleEntryInStyleTable();

        /// <summary>
        /// The three AfterUndoRedo notices take no argument and return nothing, so the object must
        /// act on its own state.
        /// </summary>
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

        /// <summary>
        /// The hash is returned as a BSTR rather than a number.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();

        /// <summary>
        /// PushOwnerContainer takes nothing, so anything it records comes from the object's current
        /// state. PopOwnerContainer reports its outcome as a one-byte bool that a caller can check.
        /// </summary>
        void PushOwnerContainer();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();
        
        /// <summary>
        /// Line-specific state closes the vtable. The Corner, LineWidth and LineStyle getters come
        /// first, then setters for those three and for IsInferred, DisplayString and the two
        /// connection types, then the remaining getters. Appending after them leaves earlier slots
        /// intact; inserting among them does not.
        /// </summary>
        rt_basic.TLocation GetState_Corner();
        
        Rt_Schematic.TSize GetState_LineWidth();
        
        Rt_Schematic.TLineStyle GetState_LineStyle();

        void SetState_Corner(rt_basic.TLocation argLocation);

        void SetState_LineWidth(Rt_Schematic.TSize argSize);

        void SetState_LineStyle(Rt_Schematic.TLineStyle argStyle);

        void SetState_IsInferred([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);

        void SetState_DisplayString([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string argString);

        /// <summary>
        /// Start and end use separate slots with the same TConnectionNodeType argument, so the
        /// signature does not catch a value sent to the wrong end.
        /// </summary>
        void SetState_ConnectionType_Start(Rt_Schematic.TConnectionNodeType argConnectionType);

        void SetState_ConnectionType_End(Rt_Schematic.TConnectionNodeType argConnectionType);

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsInferred();

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DisplayString();

        Rt_Schematic.TConnectionNodeType GetState_ConnectionType_Start();

        Rt_Schematic.TConnectionNodeType GetState_ConnectionType_End();

    }
}
