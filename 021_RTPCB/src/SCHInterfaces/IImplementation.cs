/*
 * Declares a COM-visible contract for reading and changing the state of one schematic object. It
 * covers paired SetState_/GetState_ accessors, container and child-object operations, parameter
 * handling, model and datafile-link settings, and calls that hand back model type and editor
 * interfaces. Because the interface is IUnknown-based, callers bind by vtable slot, so inserting
 * or moving a member shifts every later slot and breaks binaries built against the current layout.
 * Strings cross as BSTRs, booleans as one-byte values and objects as COM interface pointers, so
 * each setter and its getter must keep matching marshaling attributes.
 */
using Rt_Schematic;
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace SCHInterfaces
{
    /// <summary>
    /// The GUID is the interface identifier callers request through QueryInterface; changing it
    /// stops existing callers from obtaining this interface.
    /// </summary>
    [Guid("F36BDF49-EEDE-4E92-B906-152FF93F7258")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IImplementation : IBasicContainer
    {
        /// <summary>
        /// The general fields are 16-bit unsigned and the long general fields 32-bit signed; each
        /// setter pairs with the getter of the same name further down.
        /// </summary>
        void SetState_GeneralField(ushort argValue);

        void SetState_GeneralField2(ushort argValue);

        void SetState_LongGeneralField(int argValue);

        void SetState_LongGeneralField2(int argValue);

        /// <summary>
        /// Passed as a COM interface pointer, so a null reference crosses as a null pointer and the
        /// callee receives the caller's object, not a copy.
        /// </summary>
        void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

        /// <summary>
        /// UnmanagedType.I1 sends the bool as a single byte, as every bool in this interface does;
        /// without it the default multi-byte boolean marshaling would apply and the two sides would
        /// disagree on size.
        /// </summary>
        void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

        /// <summary>
        /// With [In] and BStr, the managed string is converted to a BSTR for the duration of the
        /// call only, and a null string crosses as a null BSTR.
        /// </summary>
        void SetState_Text([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_TextForFindReplace([In][MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IndexInSheetForSave(int argValue);

        void SetState_OwnerIndexForSave(int argValue);

        void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IndexAtDeletion(int argValue);

        void SetState_UniqueId([In][MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// No MarshalAs is given, so TObjectId is returned with the default marshaling for its
        /// type.
        /// </summary>
        TObjectId GetState_ObjectId();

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
        /// The name goes in as an input-only BSTR and the result comes back as an ISchParameter
        /// pointer, which can be null when no parameter matches only if the implementation returns
        /// one.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter GetState_ParameterByName([In][MarshalAs(UnmanagedType.BStr)] string argName);

        int GetState_ParameterCount();

        /// <summary>
        /// Under COM rules the callee allocates a returned BSTR and the receiving side frees it; on
        /// the managed side the marshaler converts and releases it.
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
        /// The three I_Replicate_ calls take no argument and each returns an IBasicContainer
        /// pointer, which native callers must release like any COM reference.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_SetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_ForgetOriginal();

        [return: MarshalAs(UnmanagedType.Interface)]
        IBasicContainer I_Replicate_TransferOriginal();

        /// <summary>
        /// The I_CopyTo_ pair and I_RestoreFromCopy each take one container as input-only, so the
        /// callee gets the caller's object through its interface pointer.
        /// </summary>
        void I_RestoreFromCopy([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
        void I_CopyTo_ForgetOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void I_CopyTo_KeepOriginal([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        int I_IndexOfObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void AddContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void RemoveContainedObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        /// <summary>
        /// argi is the int position for argObject; MoveObjectToIndex below takes the same
        /// object-then-index order.
        /// </summary>
        void InsertObjectAt([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);
        void RestoreOriginal();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsContainedIn([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        [return: MarshalAs(UnmanagedType.I1)]
        bool ContainsAsFieldObject([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void DeleteAll();
        void FreeAllContainedObjects();
        /// <summary>
        /// TObjectSet goes by reference, but the [In] attribute limits marshaling to the
        /// caller-to-callee direction, so changes made by the callee are not guaranteed to be
        /// copied back.
        /// </summary>
        void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
        /// <summary>
        /// The TUnitSystem argument comes first, then two one-byte booleans whose order must match
        /// the callee's.
        /// </summary>
        void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
        /// <summary>
        /// The two AddParameter overloads take two separate vtable slots in declaration order; the
        /// first takes no data, the second receives type, name and value as input BSTRs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchParameter AddParameter(TParameterType argParamType, [In][MarshalAs(UnmanagedType.BStr)] string argName, [In][MarshalAs(UnmanagedType.BStr)] string argValue);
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


        /// <summary>
        /// Two input BSTRs followed by a one-byte flag; both strings have the same type, so a call
        /// with them swapped still compiles.
        /// </summary>
        void IncrementString([In][MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In][MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
        void ResetUniqueIds();
        int ObjectsCount();
        int ObjectsCount_AllLevels();
        void MoveObjectToIndex([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);
        void MoveObjectToEnd([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectToBeginning([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
        void MoveObjectBehindReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void MoveObjectBeforeReference([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
        void SetOwnerContainerForFieldObjects();
        /// <summary>
        /// The ISafeInterfaceList is supplied by the caller as an interface pointer, so the callee
        /// works on that same list object; TIterationDepth uses default marshaling.
        /// </summary>
        void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// Both lists are caller-supplied interface pointers, as in GetIteratedObjects, and must be
        /// passed in the old-then-new order declared here.
        /// </summary>
        void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
        void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
        /// <summary>
        /// [In] on argSkipServerParameters matches the default for by-value parameters, so it does
        /// not change marshaling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] [In] bool argSkipServerParameters);
        /// <summary>
        /// argDiffDescription is a ref BSTR marshaled in both directions: the caller's string goes
        /// in and the callee may replace it, while the int result is returned separately.
        /// </summary>
        int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
        void ExportToDebug();
        void SetOwnerContainerFor([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
        void BeforeRemoveAsContainedObject();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetDocument();

        /// <summary>
        /// Returns an ISchDocument pointer like GetDocument, but through its own vtable slot, so
        /// the two cannot be swapped at the binary level.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISchDocument GetOwnerDocumentExt();

        void CopyUniqueIds([In][MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

        void DestroyObject();

        /// <summary>
        /// Returns an interface from the RT_SchDataModel namespace rather than from Rt_Schematic.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_SchDataModel.ISchDataContainer GetSchDataContainer();

        /// <summary>
        /// This int pair sits beside the SetState_/GetState_IndexAtDeletion pair above; both pairs
        /// are part of the layout and occupy their own slots.
        /// </summary>
        void SetIndexAtDeletion(int argIndex);

        int GetIndexAtDeletion();

        /// <summary>
        /// From here the string setters omit [In]; by-value BSTR parameters are input-only by
        /// default, so marshaling is unchanged.
        /// </summary>
        void SetState_Description([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_UseComponentLibrary([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_ModelName([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ModelType([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_IntegratedModel([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DatabaseModel([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DatalinksLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_DatabaseDatalinksLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_IsCurrent([MarshalAs(UnmanagedType.I1)] bool argValue);

        void SetState_MapAsString([MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// The GUID-named values cross as plain BSTR strings rather than System.Guid, so no format
        /// is enforced by the marshaler.
        /// </summary>
        void SetState_ModelVaultGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ModelItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        void SetState_ModelRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Description();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_UseComponentLibrary();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelType();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IntegratedModel();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DatabaseModel();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DatalinksLocked();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_DatabaseDatalinksLocked();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetState_IsCurrent();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_MapAsString();

        /// <summary>
        /// Looked up by a BSTR designator; AddDefiner and RemoveAndFreeDefiner below take the
        /// interface designator as their first or only string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IMapDefiner GetState_DefinerByInterfaceDesignator([MarshalAs(UnmanagedType.BStr)] string argS);

        /// <summary>
        /// argi is an int index; callers enumerating links pair it with GetState_DatafileLinkCount.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISch_ModelDatafileLink GetState_SchDatafileLink(int argi);

        int GetState_DatafileLinkCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelRevisionGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelItemGUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_ModelVaultGUID();

        [return: MarshalAs(UnmanagedType.Interface)]
        IMapDefiner AddDefiner([MarshalAs(UnmanagedType.BStr)] string argDesignator_Interface, [MarshalAs(UnmanagedType.BStr)] string argDesignator_Implementation);

        void RemoveAndFreeDefiner([MarshalAs(UnmanagedType.BStr)] string argDesignator_Interface);

        void RemoveTrivialDefiners();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Map_Import_FromUser([MarshalAs(UnmanagedType.I1)] bool arglowOneToMany);

        void Map_Update_FromString([MarshalAs(UnmanagedType.BStr)] string argString);

        /// <summary>
        /// Three input BSTRs in fixed order; since all are strings, swapped arguments still
        /// compile, so call sites must follow the parameter names.
        /// </summary>
        void AddDataFileLink([MarshalAs(UnmanagedType.BStr)] string argnEntityName, [MarshalAs(UnmanagedType.BStr)] string argLocation, [MarshalAs(UnmanagedType.BStr)] string argFileKind);

        /// <summary>
        /// Takes another IImplementation pointer, so the source object must expose this same
        /// interface; CopyParametersTo below does the same for its target.
        /// </summary>
        void CopyDatafileLinksFrom([MarshalAs(UnmanagedType.Interface)] IImplementation argnImplementation);

        void ClearAllDatafileLinks();

        void CopyParametersTo([MarshalAs(UnmanagedType.Interface)] IImplementation argnImplementation);

        void LockImplementation();

        void LockDatabaseImplementation();

        void UnLockImplementation();

        void UnLockDatabaseImplementation();

        /// <summary>
        /// The three SetState_From calls share a component pointer and a BSTR as leading arguments;
        /// the design-library and GUID forms add an int index, so matching argument types do not
        /// tell them apart.
        /// </summary>
        void SetState_FromDatabaseParameters([MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent, [MarshalAs(UnmanagedType.BStr)] string argParameters);

        void SetState_FromDesignLibraryParameters([MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent, [MarshalAs(UnmanagedType.BStr)] string argParameters, int argIndex);

        void SetState_FromGUIDParameters([MarshalAs(UnmanagedType.Interface)] ISchComponent argComponent, [MarshalAs(UnmanagedType.BStr)] string argParameters, int argIndex);

        [return: MarshalAs(UnmanagedType.I1)]
        bool UpdateForChange();

        /// <summary>
        /// These three return interfaces from RT_IntegratedLibrary as COM interface pointers, each
        /// in its own slot at the end of the layout.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.IModelType ModelTypeInfo();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.IModelEditor ModelEditor();

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_IntegratedLibrary.IHighlightedModelEditor HighlightedModelEditor();

    }
}
