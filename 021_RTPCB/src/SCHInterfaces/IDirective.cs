/*
 * Declares the COM calls that an implementation of a directive object exposes. They cover state
 * getters and setters, membership and child ordering in containers, replication and copying,
 * parameters, placement and transforms, error display and undo hooks. The interface is
 * IUnknown-based, so the runtime binds each method to a vtable slot by its position in this
 * declaration, after the three IUnknown slots. Members of the listed base interfaces take no slots
 * here, so this list, in this order, is the binary contract. Each call returns an HRESULT
 * underneath: a failing one is raised as an exception, and the declared return value is the native
 * out value.
 */
namespace SCHInterfaces
{
   using System.Runtime.InteropServices;
   using Rt_Schematic;
   using Basic;
   using rt_basic;
   using RT_Workspace;
   using RT_SchDataModel;
   using RT_SafeInterfaceList;
   
   /// <summary>
   /// The GUID is the interface identifier that QueryInterface looks up, so changing it leaves
   /// existing implementations unreachable through this type. Inserting, removing or reordering any
   /// method below shifts every later slot and sends calls to the wrong implementation method.
   /// </summary>
   [ComVisibleAttribute(true)]
   [GuidAttribute("CFC37DB2-802C-451C-BB20-287F2590AABC")]
   [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IDirective : IGraphicalObject, IBasicContainer
   {
      /// <summary>
      /// These setters take raw 16-bit and 32-bit integers by value. Each ushort field pairs with a
      /// getter marshaled explicitly as U2, so both directions keep the same width.
      /// </summary>
      void SetState_GeneralField([In()] ushort argValue);
      void SetState_GeneralField2([In()] ushort argValue);
      void SetState_LongGeneralField([In()] int argValue);
      void SetState_LongGeneralField2([In()] int argValue);
      /// <summary>
      /// Interface marshaling passes a COM pointer for the IGraphicalObject identity of the
      /// argument, and a null reference crosses as a null pointer.
      /// </summary>
      void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] [In()] IGraphicalObject argValue);
      /// <summary>
      /// I1 marshals the bool as one byte, 0 for false and 1 for true, instead of the default wider
      /// boolean form. The other side must read the same one-byte layout or the flag is misread.
      /// Every bool parameter and return below is declared the same way.
      /// </summary>
      void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] [In()] bool argValue);
      /// <summary>
      /// BStr strings cross as BSTRs: the marshaller allocates one for the call and frees it
      /// afterwards, so a callee that keeps the text must copy it. A null string becomes a null
      /// BSTR.
      /// </summary>
      void SetState_Text([MarshalAs(UnmanagedType.BStr)] [In()] string argValue);
      void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr)] [In()] string argValue);
      void SetState_IndexInSheetForSave([In()] int argValue);
      void SetState_OwnerIndexForSave([In()] int argValue);
      void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] [In()] bool argValue);
      void SetState_IndexAtDeletion([In()] int argValue);
      void SetState_UniqueId([MarshalAs(UnmanagedType.BStr)] [In()] string argS);
      TObjectId GetState_ObjectId();
      /// <summary>
      /// Each returned interface pointer is wrapped for managed use, and a null pointer comes back
      /// as a null reference. The container getters below all follow this pattern.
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
      /// <summary>
      /// The name goes in as a BSTR and the match comes back as an ISchParameter reference.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr)] [In()] string argName);
      int GetState_ParameterCount();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_ParameterString();
      /// <summary>
      /// U2 fixes the return at 16 bits, matching the ushort setters above.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U2)]
      ushort GetState_GeneralField();
      [return: MarshalAs(UnmanagedType.U2)]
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
      void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] [In()] bool argValue);
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_UniqueId();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_Handle();
      /// <summary>
      /// The three replicate calls take no arguments and each returns an IBasicContainer reference.
      /// Each is its own slot, so their order among themselves matters as much as their place in
      /// the whole list.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      IBasicContainer I_Replicate_SetOriginal();
      [return: MarshalAs(UnmanagedType.Interface)]
      IBasicContainer I_Replicate_ForgetOriginal();
      [return: MarshalAs(UnmanagedType.Interface)]
      IBasicContainer I_Replicate_TransferOriginal();
      /// <summary>
      /// The copy and restore calls receive the other container as an inbound interface pointer, so
      /// the callee cannot hand a different object back through the argument.
      /// </summary>
      void I_RestoreFromCopy([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argCopyContainer);
      void I_CopyTo_ForgetOriginal([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argContainer);
      void I_CopyTo_KeepOriginal([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argContainer);
      int I_IndexOfObject([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject);
      void AddContainedObject([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject);
      void RemoveContainedObject([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject);
      void InsertObjectAt([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject, [In()] int argi);
      void RestoreOriginal();
      [return: MarshalAs(UnmanagedType.I1)]
      bool IsContainedIn([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject);
      [return: MarshalAs(UnmanagedType.I1)]
      bool ContainsAsFieldObject([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject);
      void DeleteAll();
      void FreeAllContainedObjects();
      /// <summary>
      /// TObjectSet goes by reference with [In], which limits marshaling to the inbound direction.
      /// If the marshaller copies the value, changes the callee makes are not copied back into the
      /// caller's variable.
      /// </summary>
      void RemoveAndFreeChildObjects([In()] ref TObjectSet argObjectSet);
      /// <summary>
      /// Takes the unit system by value plus two one-byte flags.
      /// </summary>
      void SetState_Default([In()] TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] [In()] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] [In()] bool argByDataObject);
      /// <summary>
      /// The two AddParameter overloads are separate vtable slots in this order. C# overload
      /// resolution only picks which slot is called, so the parameterless form must stay before the
      /// three-argument form to keep matching the implementation's layout.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      ISchParameter AddParameter();
      [return: MarshalAs(UnmanagedType.Interface)]
      ISchParameter AddParameter([In()] TParameterType argParamType, [MarshalAs(UnmanagedType.BStr)] [In()] string argName, [MarshalAs(UnmanagedType.BStr)] [In()] string argValue);
      void RemoveParameter([MarshalAs(UnmanagedType.Interface)] [In()] ISchParameter argParameter);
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
      /// Both strings go in as BSTRs and the flag as a single byte; nothing is returned.
      /// </summary>
      void IncrementString([MarshalAs(UnmanagedType.BStr)] [In()] string argIncStringA, [MarshalAs(UnmanagedType.BStr)] [In()] string argIncStringB, [MarshalAs(UnmanagedType.I1)] [In()] bool argRemoveLeadingZero);
      void ResetUniqueIds();
      int ObjectsCount();
      int ObjectsCount_AllLevels();
      void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject, [In()] int argIndex);
      void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject);
      void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObject);
      void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argReferenceObject);
      void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argReferenceObject);
      void SetOwnerContainerForFieldObjects();
      /// <summary>
      /// The list travels as an interface pointer with no [In] attribute. Calls the callee makes on
      /// it reach the caller's list object, which is how results can come back from a void method.
      /// </summary>
      void GetIteratedObjects([In()] TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
      /// <summary>
      /// Both lists follow the same pattern: the callee works on the caller's own list objects
      /// through their interface pointers.
      /// </summary>
      void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
      void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
      [return: MarshalAs(UnmanagedType.I1)]
      bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] [In()] bool argSkipServerParameters);
      /// <summary>
      /// argDiffDescription is an in/out BSTR. The callee receives the current text and may replace
      /// it, and after the call the marshaller copies the new string back into the caller's
      /// variable. The int is the native return value.
      /// </summary>
      int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
      void ExportToDebug();
      void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argContainer);
      void BeforeRemoveAsContainedObject();
      [return: MarshalAs(UnmanagedType.Interface)]
      ISchDocument GetDocument();
      [return: MarshalAs(UnmanagedType.Interface)]
      ISchDocument GetOwnerDocumentExt();
      void CopyUniqueIds([MarshalAs(UnmanagedType.Interface)] [In()] IBasicContainer argSourceContainer);
      void DestroyObject();
      [return: MarshalAs(UnmanagedType.Interface)]
      ISchDataContainer GetSchDataContainer();
      /// <summary>
      /// These two deletion-index calls occupy their own slots, distinct from
      /// GetState_IndexAtDeletion and SetState_IndexAtDeletion above. Nothing in the declarations
      /// ties the two pairs together.
      /// </summary>
      void SetIndexAtDeletion([In] int argIndex);
      int GetIndexAtDeletion();
      TLocation GetState_Location();
      /// <summary>
      /// Colors are unsigned 32-bit values, marshaled explicitly as U4 on return and as plain uint
      /// on input, so both directions keep the same width.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U4)]
      uint GetState_Color();
      [return: MarshalAs(UnmanagedType.U4)]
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
      /// U1 keeps the return as one unsigned byte. SetState_OwnerPartDisplayMode and
      /// SetState_SelectionMemoryFlags take the same width.
      /// </summary>
      [return: MarshalAs(UnmanagedType.U1)]
      byte GetState_OwnerPartDisplayMode();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_LiveHighlightValue();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_PopupString();
      TErrorKind GetState_ErrorKind();
      [return: MarshalAs(UnmanagedType.U4)]
      uint GetState_ErrorColor();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_DisplayError();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_ErrorString();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_CompilationMasked();
      [return: MarshalAs(UnmanagedType.U1)]
      byte GetState_SelectionMemoryFlags();
      /// <summary>
      /// The getter and SetState_InSelectionMemory both address selection memory with a 32-bit
      /// index.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_InSelectionMemory([In()] int argMemoryIndex);
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_EnableAddToHotSpots();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_ContextHelpTopicName();
      int GetState_UnionIndex();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_GraphicallyLocked();
      void SetState_Location([In()] TLocation argLocation);
      void SetState_Color([In()] uint argColor);
      void SetState_AreaColor([In()] uint argColor);
      void SetState_Selection([MarshalAs(UnmanagedType.I1)] [In()] bool argB);
      void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] [In()] bool argB);
      void SetState_Disabled([MarshalAs(UnmanagedType.I1)] [In()] bool argB);
      void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] [In()] bool argB);
      void SetState_Thickened([MarshalAs(UnmanagedType.I1)] [In()] bool argB);
      void SetState_OwnerPartId([In()] int argValue);
      void SetState_OwnerPartDisplayMode([In()] byte argValue);
      void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] [In()] string argValue);
      void SetState_ErrorKind([In()] TErrorKind argValue);
      void SetState_ErrorColor([In()] uint argValue);
      void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] [In()] bool argValue);
      void SetState_ErrorString([MarshalAs(UnmanagedType.BStr)] [In()] string argValue);
      void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] [In()] bool argValue);
      void SetState_SelectionMemoryFlags([In()] byte argValue);
      void SetState_InSelectionMemory([In()] int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] [In()] bool argValue);
      void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] [In()] bool argValue);
      void SetState_UnionIndex([In()] int argValue);
      void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] [In()] bool argValue);
      [return: MarshalAs(UnmanagedType.I1)]
      bool ChangesEffectOwnerContainer();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_OwnDisableStatus();
      void SetState_xSizeySize();
      void SetEnableDraw([MarshalAs(UnmanagedType.I1)] [In()] bool argB);
      TCoordRect GetState_OwnBoundingRectangle();
      [return: MarshalAs(UnmanagedType.I1)]
      bool HasOwnBoundingRectangle();
      void GraphicallyInvalidate();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_LocationString();
      TLocation GetState_CenterLocation();
      void ResetErrorFields();
      /// <summary>
      /// The transform calls pass plain 32-bit offsets and by-value arguments. Parameters without
      /// [In] still marshal inbound only, because they are not passed by reference.
      /// </summary>
      void RotateBy90(TLocation argCenter, TRotationBy90 arg);
      void MoveByXY(int argX, int argY);
      void MoveToXY(int argX, int argY);
      void Mirror(TLocation argxis);
      /// <summary>
      /// The parameter text crosses as a BSTR, and the one-byte result reports the outcome as a
      /// bool.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
      void InitiatePlacementProcess([MarshalAs(UnmanagedType.Interface)] [In()] IGraphicalObject argGraphicalObject);
      void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface)] [In()] IGraphicalObject argGraphicalObject);
      void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] [In()] bool argB);
      void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] [In()] bool argValue, TLocation argLocation);
      void ShiftPositionByXY(int argX, int argY);
      void UpdateHighlightedSpots();
      [return: MarshalAs(UnmanagedType.I1)]
      bool CanDragWires();
      [return: MarshalAs(UnmanagedType.I1)]
      bool IsBusObject();
      void MarkFontEntryInFontTable();
      void MarkStyleEntryInStyleTable();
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
      /// PushOwnerContainer returns nothing, while PopOwnerContainer returns a one-byte bool. These
      /// two are the last slots, so adding a member anywhere except after them shifts existing
      /// slots.
      /// </summary>
      void PushOwnerContainer();
      [return: MarshalAs(UnmanagedType.I1)]
      bool PopOwnerContainer();
   }
}
