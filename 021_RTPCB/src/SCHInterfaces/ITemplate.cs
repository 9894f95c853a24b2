/*
 * Declares a COM-visible, IUnknown-based contract for a template object. Through it a caller reads
 * and writes the object's state, manages the objects it contains and its parameters, copies it,
 * and runs graphical edits such as moving, rotating and mirroring. A caller holds only this
 * interface, so all behaviour lives in whatever class implements it. Strings cross the boundary as
 * BSTRs, booleans as single bytes, and object references as typed interface pointers, as the
 * marshaling attributes direct. Warning 1591 (missing XML documentation) is switched off for the
 * declaration and restored after it.
 */
#pragma warning disable 1591

namespace SCHInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The Guid is the interface ID that QueryInterface matches, so changing it cuts off every
    /// binary client built against it. InterfaceIsIUnknown gives an early-bound vtable with no
    /// IDispatch, so calls go by slot position. Slots follow declaration order after IUnknown's
    /// three methods. Inserting, removing or reordering a member shifts every later slot and breaks
    /// existing callers. Under COM interop the listed base interfaces add no slots to this vtable,
    /// so only the members declared here are reachable through it.
    /// </summary>
    [ComVisible(true)]
    [Guid("BC08B2DE-BEB1-494C-8270-F0F489115E68")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITemplate : SCHInterfaces.IGraphicalObject, SCHInterfaces.IBasicContainer {
        /// <summary>
        /// The argument is a 16-bit unsigned value, so only 0 to 65535 can be passed.
        /// GetState_GeneralField returns the same width.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
    
        /// <summary>
        /// Same 16-bit unsigned width as SetState_GeneralField. It has its own reader in
        /// GetState_GeneralField2.
        /// </summary>
        void SetState_GeneralField2(ushort argValue);
    
        /// <summary>
        /// The argument is a signed 32-bit value. It is paired with GetState_LongGeneralField, and
        /// LongGeneralField2 follows the same shape.
        /// </summary>
        void SetState_LongGeneralField(int argValue);
    
        void SetState_LongGeneralField2(int argValue);
    
        /// <summary>
        /// MarshalAs Interface passes the IGraphicalObject vtable pointer itself, rather than
        /// IUnknown or IDispatch. GetState_GraphicalObjectField hands back a pointer of the same
        /// type.
        /// </summary>
        void SetState_GraphicalObjectField([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);
    
        /// <summary>
        /// UnmanagedType.I1 sends the bool as one byte instead of the default four-byte Win32 BOOL.
        /// For example, true crosses as 1 and false as 0, so an implementation reading four bytes
        /// would see garbage in the upper three.
        /// </summary>
        void SetState_IsAccessible([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    
        /// <summary>
        /// [In] with BStr copies the managed string into a BSTR for the duration of the call only,
        /// and changes made by the callee do not flow back. A null string arrives as a null BSTR.
        /// </summary>
        void SetState_Text([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
    
        void SetState_TextForFindReplace([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
    
        /// <summary>
        /// Signed 32-bit index, paired with GetState_IndexInSheetForSave. The shown code sets no
        /// range, so negative values are accepted at this boundary.
        /// </summary>
        void SetState_IndexInSheetForSave(int argValue);
    
        void SetState_OwnerIndexForSave(int argValue);
    
        /// <summary>
        /// Despite the index-like name, this takes a one-byte boolean, and its reader
        /// GetState_OwnerIndexForSaveAdditionalList returns one too.
        /// </summary>
        void SetState_OwnerIndexForSaveAdditionalList([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    
        /// <summary>
        /// Writes the same state name that GetState_IndexAtDeletion reads. SetIndexAtDeletion and
        /// GetIndexAtDeletion further down are separate vtable slots with the same signatures.
        /// </summary>
        void SetState_IndexAtDeletion(int argValue);
    
        /// <summary>
        /// The argument is named argS and passed as an in-only BSTR. GetState_UniqueId returns the
        /// stored text as a BSTR.
        /// </summary>
        void SetState_UniqueId([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argS);
    
        /// <summary>
        /// TObjectId is returned by value, so the caller gets its own copy and nothing it changes
        /// reaches the object.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();
    
        /// <summary>
        /// The returned reference is marshaled as a typed IBasicContainer pointer. The next four
        /// getters use the same return form, each in its own slot.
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
    
        /// <summary>
        /// The answer comes back as a single byte, 1 for true and 0 for false, like every I1 return
        /// in this interface.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsInContainer();
    
        /// <summary>
        /// Lookup key is an in-only BSTR. The result is an ISchParameter interface pointer, and
        /// what comes back for an unknown name is decided by the implementation.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter GetState_ParameterByName([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName);
    
        /// <summary>
        /// Signed 32-bit count, returned directly rather than through an out parameter.
        /// </summary>
        int GetState_ParameterCount();
    
        /// <summary>
        /// The result is a BSTR, which the interop layer turns into a managed string and frees. A
        /// null BSTR becomes a null string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_ParameterString();
    
        ushort GetState_GeneralField();
    
        ushort GetState_GeneralField2();
    
        int GetState_LongGeneralField();
    
        int GetState_LongGeneralField2();
    
        /// <summary>
        /// Reader for the pointer stored by SetState_GraphicalObjectField, marshaled as the same
        /// interface type.
        /// </summary>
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
    
        /// <summary>
        /// IgnoreOnLoad has its getter here and its setter at SetState_IgnoreOnLoad. The two are
        /// not adjacent, which matters only for slot order.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IgnoreOnLoad();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_IsEditable();
    
        void SetState_IgnoreOnLoad([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_UniqueId();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_Handle();
    
        /// <summary>
        /// The three I_Replicate methods take no arguments and each returns an IBasicContainer
        /// pointer, so any copy they make must come back through that return value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
    
        /// <summary>
        /// The argument is an in-only interface pointer to the container to restore from. The
        /// method returns nothing, so its effect shows only in the object's later state.
        /// </summary>
        void I_RestoreFromCopy([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);
    
        /// <summary>
        /// The ForgetOriginal and KeepOriginal variants share one signature and differ only by
        /// slot. The target container is passed in rather than returned.
        /// </summary>
        void I_CopyTo_ForgetOriginal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
    
        void I_CopyTo_KeepOriginal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
    
        /// <summary>
        /// Returns a signed 32-bit position for the given object. The value for an object that is
        /// not contained is left to the implementation.
        /// </summary>
        int I_IndexOfObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
    
        void AddContainedObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
    
        void RemoveContainedObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
    
        /// <summary>
        /// argi is a signed 32-bit position. No range is enforced in the declaration, so bounds
        /// checking belongs to the implementation.
        /// </summary>
        void InsertObjectAt([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argi);
    
        void RestoreOriginal();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool IsContainedIn([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ContainsAsFieldObject([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
    
        /// <summary>
        /// DeleteAll and FreeAllContainedObjects take no arguments and return nothing. Callers
        /// learn the outcome only by reading state afterwards, for example through ObjectsCount.
        /// </summary>
        void DeleteAll();
    
        void FreeAllContainedObjects();
    
        /// <summary>
        /// The TObjectSet is passed by reference and marked [In]. Where the marshaler has to copy
        /// the value, changes made by the callee are not copied back. Blittable data may instead be
        /// pinned and passed directly.
        /// </summary>
        void RemoveAndFreeChildObjects([System.Runtime.InteropServices.InAttribute()] ref Rt_Schematic.TObjectSet argObjectSet);
    
        /// <summary>
        /// Takes a unit-system enum and two one-byte flags. Each flag crosses as 0 or 1, giving
        /// four combinations for the implementation to handle.
        /// </summary>
        void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIsNewObject, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argByDataObject);
    
        /// <summary>
        /// COM has no overloading, so the two AddParameter overloads occupy separate consecutive
        /// slots: the parameterless one first, then the three-argument one. Type-library export
        /// gives the second a decorated name.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter();
    
        /// <summary>
        /// Takes a TParameterType enum plus name and value as in-only BSTRs. It returns the
        /// resulting ISchParameter pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
    
        /// <summary>
        /// Takes the parameter to remove as an in-only ISchParameter pointer.
        /// </summary>
        void RemoveParameter([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);
    
        /// <summary>
        /// Import_FromUser, its ReadOnly variant and Import_FromUserInPhysicalDocument each return
        /// a one-byte boolean. The Pre/PostProcess methods return nothing.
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
        /// Takes two in-only BSTRs and a one-byte flag and returns nothing, so the incremented text
        /// can only surface through the object's state.
        /// </summary>
        void IncrementString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringA, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argIncStringB, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argRemoveLeadingZero);
    
        void ResetUniqueIds();
    
        /// <summary>
        /// ObjectsCount and ObjectsCount_AllLevels both return signed 32-bit counts from separate
        /// slots.
        /// </summary>
        int ObjectsCount();
    
        int ObjectsCount_AllLevels();
    
        /// <summary>
        /// argIndex is a signed 32-bit position with no range checked in the declaration.
        /// MoveObjectToEnd and MoveObjectToBeginning take no index at all.
        /// </summary>
        void MoveObjectToIndex([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argIndex);
    
        void MoveObjectToEnd([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
    
        void MoveObjectToBeginning([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
    
        /// <summary>
        /// Takes two interface pointers: the object to move, and the reference it is placed
        /// relative to. The Before variant has the same shape in the next slot.
        /// </summary>
        void MoveObjectBehindReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
    
        void MoveObjectBeforeReference([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
    
        void SetOwnerContainerForFieldObjects();
    
        /// <summary>
        /// Returns nothing. The caller supplies the ISafeInterfaceList, so any collected objects
        /// must arrive through that list, which stays owned by the caller.
        /// </summary>
        void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
    
        /// <summary>
        /// Both lists are supplied by the caller as interface pointers. Unlike most interface
        /// arguments here they carry no [In] attribute, though interface pointers marshal in-only
        /// by default.
        /// </summary>
        void AddAllToListForSave([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
    
        void AddAllToListForSave_Additional([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
    
        /// <summary>
        /// argSkipServerParameters is in-only and crosses as a single byte. The comparison result
        /// returns as a single byte too.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ObjectAttributesSame([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argSkipServerParameters);
    
        /// <summary>
        /// The description is a ref BSTR. The callee may free and replace it, and whatever text it
        /// leaves is handed back to the caller, alongside the signed 32-bit return value.
        /// </summary>
        int ReportAttributesDifferences([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string argDiffDescription);
    
        void ExportToDebug();
    
        void SetOwnerContainerFor([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
    
        void BeforeRemoveAsContainedObject();
    
        /// <summary>
        /// GetDocument and GetOwnerDocumentExt both return ISchDocument pointers from separate
        /// slots.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetDocument();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetOwnerDocumentExt();
    
        void CopyUniqueIds([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);
    
        void DestroyObject();
    
        /// <summary>
        /// Returns an ISchDataContainer from the RT_SchDataModel namespace, marshaled as a typed
        /// interface pointer.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
    
        void SetIndexAtDeletion(int argIndex);
    
        int GetIndexAtDeletion();
    
        /// <summary>
        /// TLocation is returned by value, so the caller receives a copy.
        /// </summary>
        rt_basic.TLocation GetState_Location();
    
        /// <summary>
        /// Colours are 32-bit unsigned values. This interface does not define how their bits are
        /// laid out.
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
        /// The display mode is a single byte, so only 0 to 255 fit.
        /// </summary>
        byte GetState_OwnerPartDisplayMode();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_LiveHighlightValue();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_PopupString();
    
        /// <summary>
        /// Returns a TErrorKind enum from the RT_Workspace namespace. SetState_ErrorKind takes the
        /// same type.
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
        /// The flags arrive as one byte. GetState_InSelectionMemory instead takes a signed 32-bit
        /// memory index, and its matching setter comes later.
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
        /// From here the setters mirror the earlier getters: the same widths and marshaling, but
        /// separate slots in a separate block of the vtable.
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
    
        /// <summary>
        /// This BSTR argument has no [In] attribute. Strings passed by value still marshal in-only
        /// by default, so the callee's changes are not returned.
        /// </summary>
        void SetState_LiveHighlightValue([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
    
        void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);
    
        void SetState_ErrorColor(uint argValue);
    
        void SetState_DisplayError([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    
        void SetState_ErrorString([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
    
        void SetState_CompilationMasked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    
        void SetState_SelectionMemoryFlags(byte argValue);
    
        /// <summary>
        /// Takes the same signed 32-bit memory index as GetState_InSelectionMemory plus a one-byte
        /// value.
        /// </summary>
        void SetState_InSelectionMemory(int argMemoryIndex, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    
        void SetState_EnableAddToHotSpots([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    
        void SetState_UnionIndex(int argValue);
    
        void SetState_GraphicallyLocked([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argValue);
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool ChangesEffectOwnerContainer();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool GetState_OwnDisableStatus();
    
        void SetState_xSizeySize();
    
        void SetEnableDraw([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
    
        /// <summary>
        /// TCoordRect is returned by value. HasOwnBoundingRectangle, in the next slot, reports as a
        /// single byte.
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
        /// Takes a TLocation as the centre and a TRotationBy90 enum, both passed by value.
        /// </summary>
        void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
    
        /// <summary>
        /// MoveByXY, MoveToXY and ShiftPositionByXY all take two signed 32-bit integers and return
        /// nothing. They differ only by slot and name.
        /// </summary>
        void MoveByXY(int argX, int argY);
    
        void MoveToXY(int argX, int argY);
    
        /// <summary>
        /// The single TLocation parameter is passed by value.
        /// </summary>
        void Mirror(rt_basic.TLocation argxis);
    
        /// <summary>
        /// Takes a BSTR and reports success as a single byte.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool SetState_FromParameters([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argParameters);
    
        /// <summary>
        /// InitiatePlacementProcess and FinalizePlacementProcess both take an in-only
        /// IGraphicalObject pointer.
        /// </summary>
        void InitiatePlacementProcess([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
    
        void FinalizePlacementProcess([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
    
        void SetState_SelectionFlag([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argB);
    
        /// <summary>
        /// Takes a one-byte flag and a TLocation by value.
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
        /// The three AfterUndoRedo methods take no arguments and return nothing.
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
        /// argWithChildren crosses as a single byte.
        /// </summary>
        void InvalidateBoundsRect([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)] bool argWithChildren);
    
        /// <summary>
        /// The hash comes back as a BSTR that the interop layer turns into a managed string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetHash();
    
        /// <summary>
        /// PushOwnerContainer returns nothing, while PopOwnerContainer reports a one-byte result.
        /// The shown declaration does not tie the two together.
        /// </summary>
        void PushOwnerContainer();
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I1)]
        bool PopOwnerContainer();
    
        /// <summary>
        /// The file name is a BSTR in both directions: SetState_FileName passes it in by value, and
        /// GetState_FileName returns a freshly marshaled string.
        /// </summary>
        void SetState_FileName([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string argValue);
    
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetState_FileName();
    }
}
#pragma warning restore 1591
