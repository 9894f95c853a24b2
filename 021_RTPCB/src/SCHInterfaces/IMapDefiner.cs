/*
 * Declares the full COM contract for a container object. It covers scalar and text state through
 * paired GetState_/SetState_ accessors and links to its container, top-most container and
 * original. It also covers replication and copy-back, child management and ordering, parameters,
 * user import, save-list collection, attribute comparison and designator lists. It extends
 * IBasicContainer and passes children, containers and originals alike as IBasicContainer pointers.
 * Strings cross as BSTRs and booleans as one-byte I1 values. Being InterfaceIsIUnknown, its vtable
 * follows member order, so inserting, removing or reordering members, the two AddParameter
 * overloads included, shifts every later slot.
 */
namespace SCHInterfaces {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Represents the _IMapDefiner Interface
    /// </summary>
    [ComVisible(true)]
    [Guid("F9704888-C71B-4EC4-92B5-6C4A6B532FD5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMapDefiner : SCHInterfaces.IBasicContainer {
        
        /// <summary>
        /// GeneralField and GeneralField2 are unsigned 16-bit, so only 0 to 65535 fit; the Long
        /// variants below hold signed 32-bit values.
        /// </summary>
        void SetState_GeneralField(ushort argValue);
        
        void SetState_GeneralField2(ushort argValue);
        
        void SetState_LongGeneralField(int argValue);
        
        void SetState_LongGeneralField2(int argValue);

        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);

        /// <summary>
        /// Sent as a one-byte boolean; GetState_IsAccessible returns the same width.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_Text([In()] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In()] [MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// IndexInSheetForSave, OwnerIndexForSave and the AdditionalList flag are read back through
        /// the matching GetState_ methods further down.
        /// </summary>
        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);
        
        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        
        /// <summary>
        /// SetState_IndexAtDeletion and the later SetIndexAtDeletion both take an int, yet they are
        /// separate vtable slots, as are GetState_IndexAtDeletion and GetIndexAtDeletion.
        /// </summary>
        void SetState_IndexAtDeletion(int argValue);

        /// <summary>
        /// The unique id is written here as a BSTR and read via GetState_UniqueId; ResetUniqueIds
        /// and CopyUniqueIds further down also act on ids.
        /// </summary>
        void SetState_UniqueId([In()] [MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// TObjectId is a value type, so the caller receives its own copy.
        /// </summary>
        Rt_Schematic.TObjectId GetState_ObjectId();

        /// <summary>
        /// Original, Container, OriginalContainer, TopMostContainer and OriginalTopMostContainer
        /// each return an IBasicContainer interface pointer and take no arguments.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Original();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_Container();

        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_TopMostContainer();

        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer GetState_OriginalTopMostContainer();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsInContainer();
        
        /// <summary>
        /// Looks a parameter up by BSTR name; GetState_ParameterCount and GetState_ParameterString
        /// give a count and a single-string form.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter GetState_ParameterByName([In()] [MarshalAs(UnmanagedType.BStr)] string argName);
        int GetState_ParameterCount();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ParameterString();
        ushort GetState_GeneralField();
        
        ushort GetState_GeneralField2();
        int GetState_LongGeneralField();
        
        int GetState_LongGeneralField2();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IGraphicalObject GetState_GraphicalObjectField();
        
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
        SCHInterfaces.IGraphicalObject GetState_GraphicalContainer();
        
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
        /// The three I_Replicate_ methods take no arguments and each return an IBasicContainer
        /// pointer; I_RestoreFromCopy below accepts such a container back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
        
        void I_RestoreFromCopy([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);
        
        /// <summary>
        /// I_CopyTo_ForgetOriginal and I_CopyTo_KeepOriginal write into a container supplied by the
        /// caller instead of returning one.
        /// </summary>
        void I_CopyTo_ForgetOriginal([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        void I_CopyTo_KeepOriginal([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        int I_IndexOfObject([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        void AddContainedObject([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        void RemoveContainedObject([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        /// <summary>
        /// The object comes first and the int position argi second.
        /// </summary>
        void InsertObjectAt([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argi);
        
        void RestoreOriginal();

        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);

        void DeleteAll();
        
        void FreeAllContainedObjects();

        /// <summary>
        /// TObjectSet is passed by reference with [In], so only the caller-to-callee direction is
        /// declared for marshaling.
        /// </summary>
        void RemoveAndFreeChildObjects([In()] ref Rt_Schematic.TObjectSet argObjectSet);

        /// <summary>
        /// Takes the unit system plus two one-byte flags, argIsNewObject and argByDataObject.
        /// </summary>
        void SetState_Default(
                    Rt_Schematic.TUnitSystem argUnit, 
                    [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, 
                    [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        
        /// <summary>
        /// This parameterless AddParameter and the next one, taking type, name and value, are
        /// overloads that occupy two consecutive slots in declaration order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchParameter AddParameter(
                    Rt_Schematic.TParameterType argParamType, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string argName, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string argValue);

        void RemoveParameter([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);

        /// <summary>
        /// Import_FromUser and Import_FromUser_ReadOnly return one-byte booleans;
        /// PreProcess_Import_FromUser and PostProcess_Import_FromUser are separate void calls
        /// declared beside them.
        /// </summary>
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
        /// Takes two BSTR increment strings and a one-byte argRemoveLeadingZero flag.
        /// </summary>
        void IncrementString(
                    [In()] [MarshalAs(UnmanagedType.BStr)] string argIncStringA, 
                    [In()] [MarshalAs(UnmanagedType.BStr)] string argIncStringB, 
                    [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        
        void ResetUniqueIds();
        
        /// <summary>
        /// Return the immediate objects count of this container
        /// </summary>
        int ObjectsCount();
        
        /// <summary>
        /// Return the count of all the objects in this container.
        /// </summary>
        int ObjectsCount_AllLevels();
        
        /// <summary>
        /// Move the object at current index to a different specified index
        /// </summary>
        void MoveObjectToIndex([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argIndex);
        
        /// <summary>
        /// Move the object at current index to the end of the list
        /// </summary>
        void MoveObjectToEnd([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        /// <summary>
        /// Move the object at current index to the beginning of the list (index 0)
        /// </summary>
        void MoveObjectToBeginning([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
        
        /// <summary>
        /// Move an object behind a reference object. Both objects must be in
        /// the same container, else nothing happens.
        /// </summary>
        void MoveObjectBehindReference(
                    [In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
        
        /// <summary>
        /// Move an object in from of a reference object. Both objects must be in
        /// the same container, else nothing happens.
        /// </summary>
        void MoveObjectBeforeReference(
                    [In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, 
                    [In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
        
        void SetOwnerContainerForFieldObjects();
        
        /// <summary>
        /// Fills a caller-supplied ISafeInterfaceList rather than returning one, to the depth given
        /// by TIterationDepth.
        /// </summary>
        void GetIteratedObjects(
                    Rt_Schematic.TIterationDepth argIterationDepth, 
                    [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        
        /// <summary>
        /// Takes separate lists for old and new objects, whereas AddAllToListForSave_Additional
        /// takes a single list.
        /// </summary>
        void AddAllToListForSave(
                    [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, 
                    [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        
        /// <summary>
        /// Compares against another container and returns a one-byte boolean;
        /// argSkipServerParameters is the only option this overload offers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame(
                    [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, 
                    [MarshalAs(UnmanagedType.I1)] [In()] bool argSkipServerParameters);
        
        /// <summary>
        /// Returns an int and also passes a BSTR back through the ref parameter, so the caller's
        /// string variable is replaced on return.
        /// </summary>
        int ReportAttributesDifferences(
                    [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, 
                    [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, 
                    [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        
        void ExportToDebug();
        
        void SetOwnerContainerFor([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
        
        void BeforeRemoveAsContainedObject();
        
        /// <summary>
        /// GetDocument and GetOwnerDocumentExt are distinct slots that both return an ISchDocument
        /// pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetDocument();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        SCHInterfaces.ISchDocument GetOwnerDocumentExt();
        
        void CopyUniqueIds([In()] [MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);
        
        void DestroyObject();
        
        /// <summary>
        /// Returns an ISchDataContainer from RT_SchDataModel, the same namespace as the
        /// ISchDataVertices taken by ILocationArray.AssignLocations.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();
        
        void SetIndexAtDeletion(int argIndex);
        
        int GetIndexAtDeletion();
        
        void SetState_Designator_Interface([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designator_Interface();
        
        /// <summary>
        /// Implementation designators are read one at a time by index, with the count from this
        /// method; GetState_Designators_Implementation_AsString gives a single-string form.
        /// </summary>
        int GetState_Designator_ImplementationCount();
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designator_Implementation(int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Designators_Implementation_AsString();
        
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsTrivial();
        
        /// <summary>
        /// There is no setter by index, so changing the list means calling this and then one
        /// SetState_Designator_ImplementationAdd per value.
        /// </summary>
        void SetState_Designator_ImplementationClear();
        
        void SetState_Designator_ImplementationAdd([MarshalAs(UnmanagedType.BStr)] string argValue);
        
        void SetState_AllFromString([MarshalAs(UnmanagedType.BStr)] string argValue);
    }
}
