namespace SCHInterfaces
{
  using System;
  using System.Runtime.InteropServices;
  
  using Rt_Schematic;
  using RT_Workspace;
  using rt_basic;
  using Basic;
  using RT_SafeInterfaceList;

  using RT_SchDataModel;


  /// <summary>
  /// <para>ISheetFileName is an interface to TSheetFileName that is a child object of a sheet document. The sheet file name uniquely defines the sheet document on disk.</para>
  /// <para></para>
  /// <para>The hierarchy of the interface is</para>
  /// <para>IComplexText</para>
  /// <para>-IGraphicalObject</para>
  /// <para>--IBasicContainer/ILabel</para>
  /// <para>---ISheetFileName</para>
  /// <para></para>
  /// <para>Access to the interface is done via OpenSchDocument, OpenSchDocument2, OpenSchDocument3 dispatch methods.</para>
  /// <para>Example</para>
  /// <para>doc : ISchDocument;</para>
  /// <para>obj : IBasicContainer;</para>
  /// <para>sheetFileName : ISheetFileName;</para>
  /// <para></para>
  /// <para>Begin</para>
  /// <para>doc := Client.OpenSchDocument &quot;Sch&quot;, &quot;C:\Prototype\Sch_1.SchDoc&quot;;</para>
  /// <para>obj := doc.FirstSchObject[eSheetFileNameObject];</para>
  /// <para></para>
  /// <para>While obj &lt;&gt; Null do</para>
  /// <para>Begin</para>
  /// <para>  If obj.I_ObjectID = eSheetFileNameObject Then</para>
  /// <para>    Begin</para>
  /// <para>      sheetFileName := obj;</para>
  /// <para>      ...</para>
  /// <para>      Break;</para>
  /// <para>    End;</para>
  /// <para>  obj := doc.NextSchObject[obj, eSheetFileNameObject];</para>
  /// <para>End;</para>
  /// <para>End;</para>
  /// </summary>
  /// <remarks>
  /// TSheetFileName'FileName is always specified in the US ASCII codepage. This is required to maintain consistency between Simple and Advanced SCH Server document. Please note that US ASCII designates the 7-bit ASCII codepage where the extended characters (8-bit extensions) are unavailable.
  /// </remarks>
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("378958CE-417D-4544-8A91-8EEFDF9E233A")]
  public interface ISheetFileName : IComplexText, ILabel
  { 
    /// <summary>
    /// SetState_GeneralField(argValue : WORD);Set a WORD(16 bit) property of the interface.
    /// </summary>
    new void SetState_GeneralField(ushort argValue);
    /// <summary>
    /// SetState_GeneralField2(argValue : WORD);Set a WORD(16 bit) property of the interface.
    /// </summary>
    new void SetState_GeneralField2(ushort argValue);
    /// <summary>
    /// SetState_LongGeneralField(argValue : Integer);Set an Integer(32 bit) property of the interface.
    /// </summary>
    new void SetState_LongGeneralField(int argValue);
    /// <summary>
    /// SetState_LongGeneralField2(argValue : Integer);Set an Integer(32 bit) property of the interface.
    /// </summary>
    new void SetState_LongGeneralField2(int argValue);
    /// <summary>
    /// SetState_GraphicalObjectField(Argvalue : IGraphicalObject);Set the IGraphicalObject property of the interface.
    /// </summary>
    new void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)]IGraphicalObject argValue);
    /// <summary>
    /// SetState_IsAccessible(argValue : Boolean)Sets whether this object is accessible when loaded as a physical document.
    /// </summary>
    new void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)]bool argValue);
    /// <summary>
    /// SetState_Text(argValue : WideString);
    /// </summary>
    void SetState_Text([MarshalAs(UnmanagedType.BStr)][In]string argValue);
    /// <summary>
    /// SetState_TextForFindReplace(argValue : WideString);
    /// </summary>
    void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr)][In]string argValue);
    /// <summary>
    /// SetState_IndexInSheetForSave(argValue : Integer);Set the Index property of the interface.
    /// </summary>
    new void SetState_IndexInSheetForSave(int argValue);
    /// <summary>
    /// SetState_OwnerIndexForSave(argValue : Integer);Set the OwnerIndex property of the interface.
    /// </summary>
    new void SetState_OwnerIndexForSave(int argValue);
    /// <summary>
    /// SetState_OwnerIndexForSaveAdditionalList(Value : Boolean);Set the OwnerIndexAdditionalList property of the interface.
    /// </summary>
    new void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)]bool argValue);
    /// <summary>
    /// SetState_IndexAtDeletion(argValue : Integer);Set the IndexAtDeletion property of the interface.
    /// </summary>
    new void SetState_IndexAtDeletion(int argValue);
    /// <summary>
    /// SetState_UniqueId(uID : WideString);Load a new uniqId and install this uniqId locally.
    /// </summary>
    new void SetState_UniqueId([MarshalAs(UnmanagedType.BStr)][In]string argS);
    /// <summary>
    /// Returns enumerator for the type of the object.
    /// </summary>
    new TObjectId GetState_ObjectId();
    /// <summary>
    /// Returns interface of the original while the object is replicated and the copy is changed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IBasicContainer GetState_Original();
    /// <summary>
    /// If the interface is a member of a container, by its GetState_Container() method. Please use it carefully and always check for a null IBasicContainer result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IBasicContainer GetState_Container();
    /// <summary>
    /// Returns the owner container of the interface and ignores the current replicated state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IBasicContainer GetState_OriginalContainer();
    /// <summary>
    /// Returns the owner container of the interface in which the interface is a container on the first level(Most Basic container). The function bypasses internal containers refferred to as owner containers in load/save process. Sch doc(eDocument) and Library doc(elibrary) are the root containers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IBasicContainer GetState_TopMostContainer();
    /// <summary>
    /// Returns the owner container of the interface and ignores the current replicated state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IBasicContainer GetState_OriginalTopMostContainer();
    /// <summary>
    /// This function returns true if the current object is a member of Container container.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_IsInContainer();
    /// <summary>
    /// Returns ISchParameter for Name : WideString.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr)][In]string argName);
    /// <summary>
    /// Returns the number of parameters contained in the current object.
    /// </summary>
    new int GetState_ParameterCount();
    /// <summary>
    /// Returns a string representation of the current object for debugging purposes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_ParameterString();
    /// <summary>
    /// Returns a WORD(16 bit) property of the interface.
    /// </summary>
    new ushort GetState_GeneralField();
    /// <summary>
    /// Returns a WORD(16 bit) property of the interface.
    /// </summary>
    new ushort GetState_GeneralField2();
    /// <summary>
    /// Returns an Integer(32 bit) property of the interface.
    /// </summary>
    new int GetState_LongGeneralField();
    /// <summary>
    /// Returns an Integer(32 bit) field of the interface.
    /// </summary>
    new int GetState_LongGeneralField2();
    /// <summary>
    /// Returns the IGraphicalObject property of the interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IGraphicalObject GetState_GraphicalObjectField();
    /// <summary>
    /// Returns True if the object is accessible when loaded as a physical document.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_IsAccessible();
    /// <summary>
    /// Returns text displayed by the interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_Text();
    /// <summary>
    /// Returns text displayed by the interface.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_TextForFindReplace();
    /// <summary>
    /// Returns the Index property of the interface.
    /// </summary>
    new int GetState_IndexInSheetForSave();
    /// <summary>
    /// Returns the OwnerIndex property of the interface.
    /// </summary>
    new int GetState_OwnerIndexForSave();
    /// <summary>
    /// Return True if this object is in additional list. An Additional List is a list of graphical objects from library used in sch document.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_OwnerIndexForSaveAdditionalList();
    /// <summary>
    /// Returns the IndexAtDeletion property of the interface.
    /// </summary>
    new int GetState_IndexAtDeletion();
    /// <summary>
    /// Returns an interface that is graphic object having current object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IGraphicalObject GetState_GraphicalContainer();
    /// <summary>
    /// Returns True if this object must be ignored on libarary load.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_IgnoreOnLoad();
    /// <summary>
    /// Returns True if this object is editable.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_IsEditable();
    /// <summary>
    /// Sets property for skipping or not this current object field on a library loading.
    /// </summary>
    new void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)]bool argValue);
    /// <summary>
    /// Returns a uniqueId of the current object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_UniqueId();
    /// <summary>
    /// Returns a Unique Handle as a String for an object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_Handle();
    /// <summary>
    /// Replicates the object such that the original object will remain unmodified, and after the modification of the Copy the processof the save or cancel will be done, that is done on saving(i_Replicate_SetOriginal, i_Replicate_ForgetOriginal), and done on cancelling (i_Replicate_TransferOriginal). All the same methods are before each special container. You will use the interface methods on the replicated state in place of the original state until the special container state is done.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IBasicContainer I_Replicate_SetOriginal();
    /// <summary>
    /// Creates a replicate without transferring the original pointer of any of the objects of the tree.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IBasicContainer I_Replicate_ForgetOriginal();
    /// <summary>
    /// Creates a replicate and transfers the original pointer for each of the replicated objects.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new IBasicContainer I_Replicate_TransferOriginal();
    /// <summary>
    /// Restoring the object from a copy.
    /// </summary>
    new void I_RestoreFromCopy([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argCopyContainer);
    /// <summary>
    /// Forgetting the original objects in the copy graph and copying all properies to the actual object.
    /// </summary>
    new void I_CopyTo_ForgetOriginal([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argContainer);
    /// <summary>
    /// Keeping the original objects in the copy graph and copying all properies to the actual object.
    /// </summary>
    new void I_CopyTo_KeepOriginal([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argContainer);
    /// <summary>
    /// Returns the Index of the argObject in the IBasicContainer if the object is not contained it returns -1.
    /// </summary>
    new int I_IndexOfObject([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject);
    /// <summary>
    /// Adds an object to the IBasicContainer list and sets Container property for object you are adding.
    /// </summary>
    new void AddContainedObject([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject);
    /// <summary>
    /// Removes the object from the IBasicContainer container list without freeing of the object.
    /// </summary>
    new void RemoveContainedObject([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject);
    /// <summary>
    /// Inserts the interface as a container child object in the given index position int he container list of this current object.
    /// </summary>
    new void InsertObjectAt([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject, int argi);
    /// <summary>
    /// Makes the original the object replicated by the i_Replicate command(* _Original functions).
    /// </summary>
    new void RestoreOriginal();
    /// <summary>
    /// Returns whether if the object is inside in the container.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool IsContainedIn([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject);
    /// <summary>
    /// Checks if this object is contained in argObject as a child field. When a field of an object contains other objects, these objects are contained in the host objects. If Object is a field of current containing object it is checked recursively.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool ContainsAsFieldObject([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject);
    /// <summary>
    /// Deletes all of the contained objects.
    /// </summary>
    new void DeleteAll();
    /// <summary>
    /// Deletes completely all objects contained in container object.
    /// </summary>
    new void FreeAllContainedObjects();
    /// <summary>
    /// Removes and frees my child objects. mainly used by DeleteAll to free the child objects which are basic containers(They are not removed and freed by the DeleteAll process). Child objects that are not containers are removed and freed by the FreeAllContainedObjects method.
    /// </summary>
    new void RemoveAndFreeChildObjects([In]ref TObjectSet argObjectSet);
    /// <summary>
    /// The method initiate the values of all properties and all list objects with values that were set by default by user.
    /// </summary>
    new void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)]bool argIsNewObject, [MarshalAs(UnmanagedType.I1)]bool argByDataObject);
    /// <summary>
    /// Because this is an IUnknown-based COM interface, the native side calls these methods by
    /// vtable slot, so the order of declarations here is binding. Moving, inserting or deleting any
    /// member shifts every later slot, and calls then land on the wrong native method with no
    /// compile-time error.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new ISchParameter AddParameter();
    /// <summary>
    /// This overload and the parameterless AddParameter above take two separate vtable slots in
    /// declaration order. Swapping the two lines makes each call run the other native method.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new ISchParameter AddParameter(TParameterType argParamType, [MarshalAs(UnmanagedType.BStr)][In]string argName, [MarshalAs(UnmanagedType.BStr)][In]string argValue);
    /// <summary>
    /// Removes a parameter.
    /// </summary>
    new void RemoveParameter([MarshalAs(UnmanagedType.Interface)][In]ISchParameter argParameter);
    /// <summary>
    /// Import object from user.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool Import_FromUser();
    /// <summary>
    /// Import object from user with read only status.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool Import_FromUser_ReadOnly();
    /// <summary>
    /// Enforce any special handling after I/O - preparation for Import_FromUser.
    /// </summary>
    new void PreProcess_Import_FromUser();
    /// <summary>
    /// Enforce any special handling after I/O - post process after Import_FromUser.
    /// </summary>
    new void PostProcess_Import_FromUser();
    /// <summary>
    /// The return value is marshaled as a BSTR, so a null native string reaches managed code as
    /// null, not as an empty string.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_IdentifierString();
    /// <summary>
    /// Returns description of the object.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_DescriptionString();
    /// <summary>
    /// The two increment strings go in as BSTRs. argRemoveLeadingZero is marshaled as a single byte
    /// (I1), matching a one-byte native Boolean. Default bool marshaling is four bytes and would
    /// misalign the call.
    /// </summary>
    new void IncrementString([MarshalAs(UnmanagedType.BStr)][In]string argIncStringA, [MarshalAs(UnmanagedType.BStr)][In]string argIncStringB, [MarshalAs(UnmanagedType.I1)]bool argRemoveLeadingZero);
    /// <summary>
    /// Resets each UniqueId in the current container.
    /// </summary>
    new void ResetUniqueIds();
    /// <summary>
    /// ObjectsCount and ObjectsCount_AllLevels return 32-bit signed counts and keep their relative
    /// order for the vtable.
    /// </summary>
    new int ObjectsCount();
    /// <summary>
    /// This is a separate slot from ObjectsCount. Callers must not assume the two counts are equal.
    /// </summary>
    new int ObjectsCount_AllLevels();
    /// <summary>
    /// Moves the argObject to argIndex number in a container.
    /// </summary>
    new void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject, int argIndex);
    /// <summary>
    /// The move methods from here to MoveObjectBeforeReference each take interface pointers. Their
    /// order is part of the slot layout.
    /// </summary>
    new void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject);
    new void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObject);
    /// <summary>
    /// argObjectToMove comes first and argReferenceObject second, and the native side receives them
    /// positionally. Swapping the arguments at a call site moves the reference object instead.
    /// </summary>
    new void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argReferenceObject);
    /// <summary>
    /// The parameter order matches MoveObjectBehindReference, so both calls read the same way.
    /// </summary>
    new void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argReferenceObject);
    new void SetOwnerContainerForFieldObjects();
    /// <summary>
    /// The caller supplies argList, and results are written into that list rather than returned.
    /// Pass an existing list, not null.
    /// </summary>
    new void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argList);
    /// <summary>
    /// The old-objects list and the new-objects list are distinct arguments in that order. Mixing
    /// them up is not detectable here.
    /// </summary>
    new void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argNewObjectsList);
    /// <summary>
    /// This takes a single list, unlike AddAllToListForSave above.
    /// </summary>
    new void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argList);
    /// <summary>
    /// argSkipServerParameters is an [In] one-byte bool. The result is also a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [MarshalAs(UnmanagedType.I1)][In]bool argSkipServerParameters);
    /// <summary>
    /// argDiffDescription is a BSTR passed by reference, so the callee may replace the caller's
    /// string. The int result is returned separately from that text.
    /// </summary>
    new int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [MarshalAs(UnmanagedType.I1)]bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)]ref string argDiffDescription);
    /// <summary>
    /// This takes no arguments and returns nothing.
    /// </summary>
    new void ExportToDebug();
    /// <summary>
    /// The container is passed as an [In] interface pointer.
    /// </summary>
    new void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argContainer);
    new void BeforeRemoveAsContainedObject();
    /// <summary>
    /// GetDocument and GetOwnerDocumentExt are separate slots, and both return ISchDocument
    /// interface pointers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new ISchDocument GetDocument();
    [return: MarshalAs(UnmanagedType.Interface)]
    new ISchDocument GetOwnerDocumentExt();
    /// <summary>
    /// argSourceContainer is an [In] interface. Ids are taken from it, not from this object.
    /// </summary>
    new void CopyUniqueIds([MarshalAs(UnmanagedType.Interface)][In]IBasicContainer argSourceContainer);
    /// <summary>
    /// This is declared after CopyUniqueIds and before GetSchDataContainer. The position is part of
    /// the slot layout.
    /// </summary>
    new void DestroyObject();
    [return: MarshalAs(UnmanagedType.Interface)]
    new ISchDataContainer GetSchDataContainer();
    /// <summary>
    /// SetIndexAtDeletion and GetIndexAtDeletion are distinct slots from SetState_IndexAtDeletion
    /// and GetState_IndexAtDeletion, which are declared earlier.
    /// </summary>
    new void SetIndexAtDeletion(int argIndex);
    new int GetIndexAtDeletion();
    /// <summary>
    /// TLocation is returned by value, so its managed struct layout must match the native one
    /// exactly.
    /// </summary>
    new TLocation GetState_Location();
    /// <summary>
    /// Colors are unsigned 32-bit values, and the full range is passed through without sign
    /// conversion.
    /// </summary>
    new uint GetState_Color();
    new uint GetState_AreaColor();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_Selection();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_EnableDraw();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_Disabled();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_Dimmed();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_Thickened();
    new int GetState_OwnerPartId();
    /// <summary>
    /// The display mode is a single byte, which limits it to 0 to 255.
    /// </summary>
    new byte GetState_OwnerPartDisplayMode();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_LiveHighlightValue();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_PopupString();
    new TErrorKind GetState_ErrorKind();
    new uint GetState_ErrorColor();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_DisplayError();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_ErrorString();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_CompilationMasked();
    /// <summary>
    /// The selection memory flags are returned as one byte.
    /// </summary>
    new byte GetState_SelectionMemoryFlags();
    /// <summary>
    /// argMemoryIndex is a 32-bit signed index. The result is a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_InSelectionMemory(int argMemoryIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_EnableAddToHotSpots();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_ContextHelpTopicName();
    new int GetState_UnionIndex();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_GraphicallyLocked();
    /// <summary>
    /// The location is passed by value as a TLocation struct.
    /// </summary>
    new void SetState_Location(TLocation argLocation);
    new void SetState_Color(uint argColor);
    new void SetState_AreaColor(uint argColor);
    /// <summary>
    /// Every bool setter from here down marshals argB or argValue as I1, a single byte. Removing
    /// the attribute changes the argument size.
    /// </summary>
    new void SetState_Selection([MarshalAs(UnmanagedType.I1)]bool argB);
    new void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);
    new void SetState_Disabled([MarshalAs(UnmanagedType.I1)]bool argB);
    new void SetState_Dimmed([MarshalAs(UnmanagedType.I1)]bool argB);
    new void SetState_Thickened([MarshalAs(UnmanagedType.I1)]bool argB);
    new void SetState_OwnerPartId(int argValue);
    /// <summary>
    /// Only byte values fit here, matching GetState_OwnerPartDisplayMode.
    /// </summary>
    new void SetState_OwnerPartDisplayMode(byte argValue);
    /// <summary>
    /// The string goes out as a BSTR without an [In] attribute.
    /// </summary>
    new void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)]string argValue);
    new void SetState_ErrorKind(TErrorKind argValue);
    new void SetState_ErrorColor(uint argValue);
    new void SetState_DisplayError([MarshalAs(UnmanagedType.I1)]bool argValue);
    new void SetState_ErrorString([MarshalAs(UnmanagedType.BStr)][In]string argValue);
    new void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)]bool argValue);
    /// <summary>
    /// The flags are set as a whole byte, so every bit is overwritten at once.
    /// </summary>
    new void SetState_SelectionMemoryFlags(byte argValue);
    /// <summary>
    /// Only the memory slot named by argMemoryIndex is set, to argValue.
    /// </summary>
    new void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)]bool argValue);
    new void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)]bool argValue);
    new void SetState_UnionIndex(int argValue);
    new void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)]bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    new bool ChangesEffectOwnerContainer();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_OwnDisableStatus();
    /// <summary>
    /// This takes no arguments.
    /// </summary>
    new void SetState_xSizeySize();
    new void SetEnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);
    /// <summary>
    /// TCoordRect is returned by value, so its layout must match the native struct.
    /// </summary>
    new TCoordRect GetState_OwnBoundingRectangle();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool HasOwnBoundingRectangle();
    new void GraphicallyInvalidate();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_LocationString();
    new TLocation GetState_CenterLocation();
    new void ResetErrorFields();
    /// <summary>
    /// argCenter is the pivot for the rotation, and arg selects the quarter-turn rotation.
    /// </summary>
    new void RotateBy90(TLocation argCenter, TRotationBy90 arg);
    /// <summary>
    /// MoveByXY takes offsets as 32-bit ints, while MoveToXY on the next line takes target
    /// coordinates.
    /// </summary>
    new void MoveByXY(int argX, int argY);
    new void MoveToXY(int argX, int argY);
    /// <summary>
    /// The mirror axis is given as a TLocation.
    /// </summary>
    new void Mirror(TLocation argxis);
    /// <summary>
    /// The parameter string goes in as a BSTR. The one-byte bool result reports the outcome.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)]string argParameters);
    /// <summary>
    /// InitiatePlacementProcess and FinalizePlacementProcess both take the graphical object as an
    /// [In] interface.
    /// </summary>
    new void InitiatePlacementProcess([MarshalAs(UnmanagedType.Interface)][In]IGraphicalObject argGraphicalObject);
    new void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface)][In]IGraphicalObject argGraphicalObject);
    /// <summary>
    /// Sets whether the this object is seleceted if GeneralSelectionFlag  and the owner container selection are both true
    /// </summary>
    new void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)]bool argB);
    /// <summary>
    /// Selection state and hit location are passed together in one call.
    /// </summary>
    new void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)]bool argValue, TLocation argLocation);
    /// <summary>
    /// The offsets are 32-bit signed ints, so negative values shift left or down.
    /// </summary>
    new void ShiftPositionByXY(int argX, int argY);
    new void UpdateHighlightedSpots();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool CanDragWires();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool IsBusObject();
    /// <summary>
    /// MarkFontEntryInFontTable and MarkStyleEntryInStyleTable take no arguments.
    /// </summary>
    new void MarkFontEntryInFontTable();
    new void MarkStyleEntryInStyleTable();
    /// <summary>
    /// The three AfterUndoRedo methods are separate slots for place, modify and delete.
    /// </summary>
    new void AfterUndoRedoPlace();
    new void AfterUndoRedoModify();
    new void AfterUndoRedoDelete();
    /// <summary>
    /// The result is a one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    new bool CanDelete();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool Import_FromUserInPhysicalDocument();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool IsEditableInPhysicalDocument();
    /// <summary>
    /// argWithChildren chooses whether child bounds are included.
    /// </summary>
    new void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)]bool argWithChildren);
    /// <summary>
    /// The hash is returned as a BSTR.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetHash();
    /// <summary>
    /// PushOwnerContainer and PopOwnerContainer are declared as a pair. Pop returns a one-byte
    /// bool.
    /// </summary>
    new void PushOwnerContainer();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool PopOwnerContainer();
    /// <summary>
    /// The setters down to SetState_FormulaIsBeingCalculated belong to the label part of the
    /// interface. Their order is still part of this vtable.
    /// </summary>
    new void SetState_FontId(int argFontId);
    new void SetState_Orientation(TRotationBy90 argRotation);
    new void SetState_XSize(int argSize);
    new void SetState_YSize(int argSize);
    /// <summary>
    /// The override string is sent as a BSTR. It is flagged separately by
    /// SetState_IsDisplayStringOverridden.
    /// </summary>
    new void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)]string argS);
    new void SetState_Justification(TTextJustification argValue);
    new void SetState_IsMirrored([MarshalAs(UnmanagedType.I1)]bool argValue);
    new void SetState_IsMouseOver([MarshalAs(UnmanagedType.I1)]bool argValue);
    new void SetState_IsDisplayStringOverridden([MarshalAs(UnmanagedType.I1)]bool argValue);
    new void SetState_FormulaIsBeingCalculated([MarshalAs(UnmanagedType.I1)]bool argValue);
    /// <summary>
    /// Font ids are 32-bit signed ints.
    /// </summary>
    new int GetState_FontId();
    new int GetState_SuperscriptFontId();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_SuperscriptString();
    /// <summary>
    /// The orientation is returned as a TRotationBy90 enum value.
    /// </summary>
    new TRotationBy90 GetState_Orientation();
    new int GetState_XSize();
    new int GetState_YSize();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_DisplayString();
    new int GetState_DisplayFontId();
    new uint GetState_DisplayColor();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_Formula();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_CalculatedValueString();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_OverrideDisplayString();
    /// <summary>
    /// The justification is returned as a TTextJustification enum value.
    /// </summary>
    new TTextJustification GetState_Justification();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_IsMirrored();
    /// <summary>
    /// This is a separate slot from GetState_Orientation.
    /// </summary>
    new TRotationBy90 GetState_DrawOrientation();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_SuperScriptDisplayString();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_Url();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_IsMouseOver();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_IsDisplayStringOverridden();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_FormulaIsBeingCalculated();
    /// <summary>
    /// This takes no arguments.
    /// </summary>
    new void UpDateFontFromOrientation();
    /// <summary>
    /// argL is an [In] ILabel, not an IBasicContainer.
    /// </summary>
    new void CopyTo_DisplayAttributes([MarshalAs(UnmanagedType.Interface)][In]ILabel argL);
    new void SetState_SuperscriptString([MarshalAs(UnmanagedType.BStr)]string argS);
    [return: MarshalAs(UnmanagedType.I1)]
    new bool CanDisplaySuperScript();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_SimpleCalculatedString();
    /// <summary>
    /// argText goes in as a BSTR, and the formula comes back as a BSTR.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetState_FormulaFromText([MarshalAs(UnmanagedType.BStr)][In]string argText);
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetOwnerComponentCurrentFootprint();
    /// <summary>
    /// This returns an ISchComponent interface pointer. Check the result for null before using it.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    new ISchComponent GetOwnerComponent();
    [return: MarshalAs(UnmanagedType.BStr)]
    new string GetOwnerDescription();
    /// <summary>
    /// The anchor enums and the bool flags below are passed by value.
    /// </summary>
    new void SetState_Autoposition([MarshalAs(UnmanagedType.I1)]bool argB);
    new void SetState_IsHidden([MarshalAs(UnmanagedType.I1)]bool argB);
    new void SetState_TextHorzAnchor(TTextHorzAnchor arg);
    new void SetState_TextVertAnchor(TTextVertAnchor arg);
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_Autoposition();
    [return: MarshalAs(UnmanagedType.I1)]
    new bool GetState_IsHidden();
    /// <summary>
    /// TTextHorzAnchor and TTextVertAnchor are returned by value.
    /// </summary>
    new TTextHorzAnchor GetState_TextHorzAnchor();
    new TTextVertAnchor GetState_TextVertAnchor();
    /// <summary>
    /// If it is file path get doc name and path else get doc name only.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    new string SplitIntoDocumentNames();
  }
}
