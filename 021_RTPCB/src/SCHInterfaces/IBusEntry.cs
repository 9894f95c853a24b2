/*
 * Declares the COM interface through which managed code works with a bus entry object of the
 * schematic model. It covers state getters and setters, container and copy operations, parameter
 * handling, drawing and error state, and the line geometry of corner, width and style. Each call
 * goes through the native vtable slot whose position matches the method's place in this
 * declaration. Strings cross as BSTRs, booleans as single bytes and object references as interface
 * pointers, so every signature must match the native one exactly.
 */
namespace SCHInterfaces {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// InterfaceIsIUnknown gives a vtable with the three IUnknown slots followed by the methods
    /// below, in declaration order, with no IDispatch, so callers cannot bind late by name. The
    /// Guid is the interface ID used when asking the native object for this interface. The
    /// inherited ISchLine adds no slots to this vtable, so only the order here sets the layout.
    /// Inserting, removing or reordering a member shifts every later slot, and calls would then
    /// land in the wrong native method.
    /// </summary>
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.GuidAttribute("8451C1DF-C0D6-4E74-AF10-04D1B0FA1DF1")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public interface IBusEntry : SCHInterfaces.ISchLine {
        /// <summary>
        /// The two GeneralField values are 16-bit unsigned and the two LongGeneralField values are
        /// 32-bit signed. Their getters sit later, in the same order, so each setter and its getter
        /// occupy separate slots.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        
        void SetState_GeneralField2(ushort argValue);
        
        void SetState_LongGeneralField(int argValue);
        
        void SetState_LongGeneralField2(int argValue);
        
        /// <summary>
        /// Marshalled as a raw interface pointer, so a null reference reaches the native side as a
        /// null pointer.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);
        
        /// <summary>
        /// I1 marshals the bool as one byte instead of the default four-byte Win32 BOOL. If it did
        /// not match a one-byte native boolean, the callee would read the wrong width. The same
        /// attribute recurs on every bool in this interface.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// For the call, the marshaller builds a BSTR copy of the managed string and frees it
        /// afterwards. A null string goes over as a null BSTR. In only keeps the data flowing
        /// toward the callee.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The index and owner-index values for saving are plain 32-bit ints. Nothing in the
        /// signature limits their range.
        /// </summary>
        void SetState_IndexInSheetForSave(int argValue);
        
        void SetState_OwnerIndexForSave(int argValue);
        
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_IndexAtDeletion(int argValue);
        
        /// <summary>
        /// Takes the ID as a BSTR input, paired with GetState_UniqueId further down. CopyUniqueIds
        /// and ResetUniqueIds also act on these IDs.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);

        /// <summary>
        /// Returned by value, so the managed TObjectId layout must match the native one field for
        /// field, or the result is misread.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// The returned interface pointer is wrapped in a managed object, and a null pointer comes
        /// back as null. The five container getters that follow share this return shape.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Original();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Container();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalContainer();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_TopMostContainer();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsInContainer();
        
        /// <summary>
        /// The lookup name crosses as an input BSTR. The result comes back as an interface pointer
        /// wrapped like the container getters.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
        
        int GetState_ParameterCount();

        /// <summary>
        /// The returned BSTR is copied into a managed string and then freed by the marshaller, so
        /// the caller owns nothing native. Every BStr return in this interface works this way.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();

        ushort GetState_GeneralField();
        
        ushort GetState_GeneralField2();
        
        int GetState_LongGeneralField();
        
        int GetState_LongGeneralField2();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsAccessible();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Text();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_TextForFindReplace();
        
        int GetState_IndexInSheetForSave();
        
        int GetState_OwnerIndexForSave();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnerIndexForSaveAdditionalList();
        
        int GetState_IndexAtDeletion();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsEditable();
        
        /// <summary>
        /// This setter sits among the getters rather than with the other setters, and its slot
        /// position depends on that place, so it must stay there.
        /// </summary>
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();

        /// <summary>
        /// Each of the three I_Replicate_ methods takes no argument and hands back an
        /// IBasicContainer as an interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
        
        /// <summary>
        /// The copy and restore methods below each take one container as an input interface pointer
        /// and return nothing. Any result can only show up as a change in object state.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);
        
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        /// <summary>
        /// Returns a 32-bit int position for the given object. The signature does not show which
        /// value marks an object that is absent.
        /// </summary>
        int I_IndexOfObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        void AddContainedObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        void RemoveContainedObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        /// <summary>
        /// Takes the object and a 32-bit insert position. The signature does not bound the
        /// position.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argi);
        
        void RestoreOriginal();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsContainedIn([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        void DeleteAll();
        
        void FreeAllContainedObjects();
        
        /// <summary>
        /// The set is passed by reference with In, which limits copying to the inbound direction. A
        /// caller should not rely on the marshaller copying changes to the set back.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.InAttribute()] ref Rt_Schematic.TObjectSet argObjectSet);
        
        /// <summary>
        /// Takes a unit system and two one-byte flags, one for a new object and one for creation by
        /// data object.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);
        
        /// <summary>
        /// Both AddParameter overloads are separate vtable slots in declaration order, with the
        /// parameterless one first. C# picks between them by the arguments given, so their order
        /// here matters only to the vtable.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter();

        /// <summary>
        /// Takes a parameter type plus name and value as input BSTRs, and returns the added
        /// parameter as an interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);

        void RemoveParameter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);
        
        /// <summary>
        /// The Import_FromUser variants each return a one-byte bool. PreProcess_ and PostProcess_
        /// bracket them by name only; nothing in the signatures enforces an order.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUser_ReadOnly();

        void PreProcess_Import_FromUser();
        
        void PostProcess_Import_FromUser();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_IdentifierString();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_DescriptionString();

        /// <summary>
        /// Takes two input strings and a one-byte flag, and returns nothing, so any result stays on
        /// the object.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);
        
        void ResetUniqueIds();

        /// <summary>
        /// Two counts, each returned as a 32-bit int: ObjectsCount and ObjectsCount_AllLevels.
        /// </summary>
        int ObjectsCount();

        int ObjectsCount_AllLevels();

        /// <summary>
        /// The MoveObject methods below take the object to move plus an index, or a reference
        /// object for the before and behind variants.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argIndex);

        void MoveObjectToEnd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        void MoveObjectToBeginning([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        void MoveObjectBehindReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);

        void MoveObjectBeforeReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);

        void SetOwnerContainerForFieldObjects();
        
        /// <summary>
        /// Returns void, so the caller-supplied list is the only channel for the objects found at
        /// the requested iteration depth.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        
        /// <summary>
        /// Both lists come from the caller and are passed as interface pointers without In. Results
        /// can come back only through the lists or object state.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        
        /// <summary>
        /// In on a by-value bool changes nothing in marshalling, because the one byte already flows
        /// only inward.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argSkipServerParameters);

        /// <summary>
        /// The description string is passed by reference as a BSTR. The marshaller sends the
        /// current string in and replaces the managed string with whatever BSTR the callee leaves
        /// there. The int return is separate from that text.
        /// </summary>
        int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);

        void ExportToDebug();
        
        void SetOwnerContainerFor([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        void BeforeRemoveAsContainedObject();
        
        /// <summary>
        /// GetDocument and GetOwnerDocumentExt share the same shape and both return an ISchDocument
        /// interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetDocument();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);
        
        void DestroyObject();

        /// <summary>
        /// Returns the data container as an interface pointer from a separate model namespace. It
        /// is wrapped like the other interface returns.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        
        /// <summary>
        /// This setter and getter take and return a plain 32-bit index, separate from the
        /// GetState_IndexAtDeletion and SetState_IndexAtDeletion slots above.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);
        
        int GetIndexAtDeletion();

        /// <summary>
        /// TLocation is returned and passed by value here and in the setters and geometry methods
        /// below. Its managed layout must match the native struct.
        /// </summary>
        rt_basic.TLocation GetState_Location();

        /// <summary>
        /// Colors are 32-bit unsigned values. The signature does not show how their bits are split.
        /// </summary>
        uint GetState_Color();

        uint GetState_AreaColor();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Selection();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableDraw();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Disabled();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Dimmed();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_Thickened();
        
        int GetState_OwnerPartId();
        
        /// <summary>
        /// Returned as a single unsigned byte, with the setter taking the same width.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();

        /// <summary>
        /// The error kind is an enum from the workspace namespace. Its underlying size must match
        /// the native type for the return to read correctly.
        /// </summary>
        RT_Workspace.TErrorKind GetState_ErrorKind();

        uint GetState_ErrorColor();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_DisplayError();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ErrorString();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_CompilationMasked();
        
        /// <summary>
        /// The selection-memory flags travel as one byte. GetState_InSelectionMemory and
        /// SetState_InSelectionMemory address single memory slots by a 32-bit index instead.
        /// </summary>
        byte GetState_SelectionMemoryFlags();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_InSelectionMemory(int argMemoryIndex);
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_EnableAddToHotSpots();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ContextHelpTopicName();
        
        int GetState_UnionIndex();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_GraphicallyLocked();
        
        /// <summary>
        /// The setters from here to SetState_GraphicallyLocked follow the same order as the getters
        /// above. Both runs are fixed vtable positions.
        /// </summary>
        void SetState_Location(rt_basic.TLocation argLocation);
        
        void SetState_Color(uint argColor);
        
        void SetState_AreaColor(uint argColor);
        
        void SetState_Selection([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_EnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_Disabled([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_Dimmed([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_Thickened([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        void SetState_OwnerPartId(int argValue);
        
        void SetState_OwnerPartDisplayMode(byte argValue);
        
        void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
        
        void SetState_ErrorColor(uint argValue);
        
        void SetState_DisplayError([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_ErrorString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
        
        void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_SelectionMemoryFlags(byte argValue);
        
        /// <summary>
        /// Takes the memory index and the one-byte value together. The signature does not bound the
        /// index.
        /// </summary>
        void SetState_InSelectionMemory(int argMemoryIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        void SetState_UnionIndex(int argValue);
        
        void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// Takes no argument and returns a one-byte bool.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
        
        void SetState_xSizeySize();
        
        void SetEnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        /// <summary>
        /// The rectangle struct comes from the Basic namespace and is returned by value.
        /// HasOwnBoundingRectangle is a separate query.
        /// </summary>
        Basic.TCoordRect GetState_OwnBoundingRectangle();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool HasOwnBoundingRectangle();
        
        void GraphicallyInvalidate();

        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LocationString();

        rt_basic.TLocation GetState_CenterLocation();

        void ResetErrorFields();
        
        /// <summary>
        /// Takes a center location and a rotation value; both are passed by value.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
        
        /// <summary>
        /// MoveByXY, MoveToXY and ShiftPositionByXY each take two 32-bit ints. Any overflow of the
        /// coordinates is left to the native side.
        /// </summary>
        void MoveByXY(int argX, int argY);
        
        void MoveToXY(int argX, int argY);
        
        void Mirror(rt_basic.TLocation argxis);
        
        /// <summary>
        /// Without In, a by-value string is still marshalled inward only. The one-byte result
        /// reports the outcome.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
        
        /// <summary>
        /// InitiatePlacementProcess and FinalizePlacementProcess pair by name, and each takes the
        /// graphical object as an input interface pointer.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
        
        void FinalizePlacementProcess([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
        
        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
        
        /// <summary>
        /// Takes the selection value together with the hit location, both passed by value.
        /// </summary>
        void SetSelectionWithHitLocation([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
        
        void ShiftPositionByXY(int argX, int argY);
        
        void UpdateHighlightedSpots();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDragWires();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsBusObject();
        
        void MarkFontEntryInFontTable();
        
        void MarkStyleEntryInStyleTable();
        
        /// <summary>
        /// The three AfterUndoRedo methods take no arguments and return nothing, so they act only
        /// on object state.
        /// </summary>
        void AfterUndoRedoPlace();
        
        void AfterUndoRedoModify();
        
        void AfterUndoRedoDelete();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool CanDelete();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool Import_FromUserInPhysicalDocument();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsEditableInPhysicalDocument();
        
        /// <summary>
        /// The one-byte flag chooses whether child objects are included.
        /// </summary>
        void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argWithChildren);

        /// <summary>
        /// The hash is returned as a BSTR and copied into a managed string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();
        
        /// <summary>
        /// PushOwnerContainer pairs by name with PopOwnerContainer, which returns a one-byte bool.
        /// Nothing in the signatures enforces their call order.
        /// </summary>
        void PushOwnerContainer();
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();

        /// <summary>
        /// The corner, width and style members below carry the line geometry. TSize and TLineStyle
        /// come from the schematic namespace and cross by value.
        /// </summary>
        rt_basic.TLocation GetState_Corner();

        Rt_Schematic.TSize GetState_LineWidth();

        Rt_Schematic.TLineStyle GetState_LineStyle();

        void SetState_Corner(rt_basic.TLocation argLocation);

        void SetState_LineWidth(Rt_Schematic.TSize argSize);

        void SetState_LineStyle(Rt_Schematic.TLineStyle argStyle);

        /// <summary>
        /// The underlying color for drawing is a 32-bit unsigned value. These last two members
        /// close the vtable, so a new member added at the end leaves every earlier slot in place.
        /// </summary>
        uint GetState_UnderlineColorForDrawing();
        
        void SetState_UnderlineColorForDrawing(uint argValue);
    }
}
