/*
 * Declares the COM contract for one kind of schematic object. Callers reach it through an
 * early-bound IUnknown vtable. Most members are GetState_/SetState_ accessor pairs. The rest cover
 * parameters, a tree of contained objects, copy/replicate bookkeeping, geometry, selection and
 * error display, and a group of data and routine fields declared at the end. Members take and
 * return interface pointers (IBasicContainer, IGraphicalObject, ISchParameter and others), so one
 * object can be walked to its containers, document and parent. Each call is a slot in a fixed
 * vtable, so the declaration order below is binary layout, not style.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
   /// <summary>
   /// The GUID is the interface identity that QueryInterface matches, and IUnknown-only means no
   /// IDispatch, so late-bound script callers cannot use it. In .NET COM interop a derived
   /// interface's vtable does not pick up members inherited from ISchSheetEntry. The slots
   /// therefore come from exactly the members declared here, in this order. Inserting, deleting or
   /// reordering any member shifts every later slot and breaks native callers compiled against the
   /// old layout.
   /// </summary>
   [ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
    Guid("BDA419D3-2D11-451A-B57F-4A1B8999D6D9")]
   public interface ISchHighLevelCodeEntry : SCHInterfaces.ISchSheetEntry
   {
      /// <summary>
      /// Setters and getters for the same state are not adjacent: this first block is setters only,
      /// and the matching getters follow from GetState_GeneralField onward. Each half must stay
      /// where it is, because each method's position is its slot number.
      /// </summary>
      void SetState_GeneralField(ushort argValue);
      void SetState_GeneralField2(ushort argValue);
      void SetState_LongGeneralField(int argValue);
      void SetState_LongGeneralField2(int argValue);
      void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argValue);
      /// <summary>
      /// UnmanagedType.I1 marshals the bool as a single byte, zero meaning false, instead of the
      /// two-byte VARIANT_BOOL that COM interface methods get by default. The native side must use
      /// the same one-byte type.
      /// </summary>
      void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
      /// <summary>
      /// The string travels as a BSTR that the marshaler builds for the call and releases
      /// afterwards. [In] means edits made by the callee are not copied back, and a null string
      /// arrives as a null BSTR.
      /// </summary>
      void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
      void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
      void SetState_IndexInSheetForSave(int argValue);
      void SetState_OwnerIndexForSave(int argValue);
      void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_IndexAtDeletion(int argValue);
      void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
      /// <summary>
      /// TObjectId is returned by value rather than as an interface pointer, so its size and field
      /// layout must agree exactly with the native definition.
      /// </summary>
      Rt_Schematic.TObjectId GetState_ObjectId();
      /// <summary>
      /// Interface-marshalled returns hand back a COM pointer that the runtime wraps and
      /// reference-counts. A null pointer from the implementation arrives as null, so callers
      /// walking container chains must check for it.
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
      /// Lookup is by name only. A null argName is passed as a null BSTR, and what the
      /// implementation returns for an unknown or null name is not fixed by this declaration.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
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
      /// These three replicate calls take no arguments and each returns an IBasicContainer. Any
      /// link between the object and its original is therefore kept inside the implementing object,
      /// not passed in by the caller.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.IBasicContainer I_Replicate_SetOriginal();
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.IBasicContainer I_Replicate_ForgetOriginal();
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.IBasicContainer I_Replicate_TransferOriginal();
      /// <summary>
      /// The copy methods differ only in name and direction. RestoreFromCopy reads from the given
      /// container, while the CopyTo pair writes into it.
      /// </summary>
      void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argCopyContainer);
      void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
      void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
      int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
      void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
      void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
      /// <summary>
      /// The interface imposes no range on argi. Whether an index below zero or past ObjectsCount
      /// is clamped, rejected or faults depends entirely on the implementing object.
      /// </summary>
      void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argi);
      void RestoreOriginal();
      [return: MarshalAs(UnmanagedType.I1)]
      bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
      [return: MarshalAs(UnmanagedType.I1)]
      bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
      void DeleteAll();
      void FreeAllContainedObjects();
      /// <summary>
      /// The set is passed by reference, so the callee receives a pointer to the caller's
      /// TObjectSet rather than a copy of its value.
      /// </summary>
      void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);
      /// <summary>
      /// Three inputs select the defaults: a unit system and two one-byte flags. The same unit/flag
      /// combination should be passed as on the native side, since nothing here validates them.
      /// </summary>
      void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.ISchParameter AddParameter();
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
      void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.ISchParameter argParameter);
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
      /// Both increment strings and the leading-zero flag are inputs only. The method returns
      /// nothing, so any change it makes lands on the object's own state.
      /// </summary>
      void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
      void ResetUniqueIds();
      /// <summary>
      /// Two counts are exposed, one for this level and one across all levels. For a flat object
      /// the two can be equal, and they differ only once contained objects themselves contain
      /// objects.
      /// </summary>
      int ObjectsCount();
      int ObjectsCount_AllLevels();
      void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject, int argIndex);
      void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
      void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObject);
      void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
      void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argReferenceObject);
      void SetOwnerContainerForFieldObjects();
      /// <summary>
      /// The method returns void, so the iterated objects can only come back through the list
      /// object the caller supplies. The caller creates and owns that list before the call.
      /// </summary>
      void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
      /// <summary>
      /// Again no return value: the save-time results are delivered by adding to the old-objects
      /// and new-objects lists the caller passes in.
      /// </summary>
      void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
      void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
      /// <summary>
      /// The second flag is marked [In] and marshalled as one byte. The comparison result is a
      /// single byte as well.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
      /// <summary>
      /// argDiffDescription is by-reference BSTR, so it is marshalled both ways. The caller's
      /// string goes in, and the callee may free it and hand back a different BSTR. The int result
      /// is separate from that text.
      /// </summary>
      int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
      void ExportToDebug();
      void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argContainer);
      void BeforeRemoveAsContainedObject();
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.ISchDocument GetDocument();
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.ISchDocument GetOwnerDocumentExt();
      void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IBasicContainer argSourceContainer);
      void DestroyObject();
      [return: MarshalAs(UnmanagedType.Interface)]
      RT_SchDataModel.ISchDataContainer GetSchDataContainer();
      void SetIndexAtDeletion(int argIndex);
      int GetIndexAtDeletion();
      /// <summary>
      /// TLocation is passed and returned by value here and in SetState_Location, RotateBy90 and
      /// Mirror, so its layout must match natively just like TObjectId.
      /// </summary>
      rt_basic.TLocation GetState_Location();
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
      byte GetState_SelectionMemoryFlags();
      /// <summary>
      /// The memory index is a plain int with no declared bounds. This getter and
      /// SetState_InSelectionMemory take the same index, while the SelectionMemoryFlags pair reads
      /// or writes a whole byte at once.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_InSelectionMemory(int argMemoryIndex);
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_EnableAddToHotSpots();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_ContextHelpTopicName();
      int GetState_UnionIndex();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_GraphicallyLocked();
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
      void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] string argValue);
      void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_SelectionMemoryFlags(byte argValue);
      void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_UnionIndex(int argValue);
      void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
      [return: MarshalAs(UnmanagedType.I1)]
      bool ChangesEffectOwnerContainer();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_OwnDisableStatus();
      /// <summary>
      /// This setter takes no argument, unlike the other SetState_ members, so whatever it sets is
      /// computed from the object's existing state.
      /// </summary>
      void SetState_xSizeySize();
      void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
      /// <summary>
      /// The rectangle is returned by value even when there may be nothing to return.
      /// HasOwnBoundingRectangle is the separate query to consult before trusting it.
      /// </summary>
      Basic.TCoordRect GetState_OwnBoundingRectangle();
      [return: MarshalAs(UnmanagedType.I1)]
      bool HasOwnBoundingRectangle();
      void GraphicallyInvalidate();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_LocationString();
      rt_basic.TLocation GetState_CenterLocation();
      void ResetErrorFields();
      void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
      /// <summary>
      /// MoveByXY and MoveToXY share the same two int parameters, so swapping one call for the
      /// other compiles silently. The choice between a relative offset and an absolute target rests
      /// on the method name alone.
      /// </summary>
      void MoveByXY(int argX, int argY);
      void MoveToXY(int argX, int argY);
      void Mirror(rt_basic.TLocation argxis);
      [return: MarshalAs(UnmanagedType.I1)]
      bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
      void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
      void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IGraphicalObject argGraphicalObject);
      void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
      void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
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
      /// PushOwnerContainer and PopOwnerContainer form a pair. Push returns nothing and Pop returns
      /// a one-byte bool, so callers learn whether a pop succeeded only from that result.
      /// </summary>
      void PushOwnerContainer();
      [return: MarshalAs(UnmanagedType.I1)]
      bool PopOwnerContainer();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_Name();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_HarnessType();
      /// <summary>
      /// TLeftRightSide, TBusTextStyle and the other Rt_Schematic enums are marshalled as their
      /// underlying integer value. Their member values must therefore match the native enumeration
      /// exactly.
      /// </summary>
      Rt_Schematic.TLeftRightSide GetState_Side();
      int GetState_DistanceFromTop();
      uint GetState_TextColor();
      int GetState_TextFontID();
      Rt_Schematic.TBusTextStyle GetState_TextStyle();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_OverrideDisplayString();
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.IRectangularEntryContainer GetState_OwnerEntryContainer();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_DisplayString();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_HarnessTypeInferred();
      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_IsHarnessObject();
      int GetState_SymbolWidth();
      void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);
      void SetState_HarnessType([MarshalAs(UnmanagedType.BStr)] string argValue);
      void SetState_Side(Rt_Schematic.TLeftRightSide argValue);
      void SetState_DistanceFromTop(int argValue);
      void SetState_TextColor(uint argValue);
      void SetState_TextFontID(int argValue);
      void SetState_TextStyle(Rt_Schematic.TBusTextStyle argValue);
      void SetState_OverrideDisplayString([MarshalAs(UnmanagedType.BStr)] string argValue);
      void SetState_HarnessTypeInferred([MarshalAs(UnmanagedType.I1)] bool argValue);
      void SetState_IsHarnessObject([MarshalAs(UnmanagedType.I1)] bool argValue);
      [return: MarshalAs(UnmanagedType.I1)]
      bool IsVertical();
      [return: MarshalAs(UnmanagedType.I1)]
      bool IsBusSheetEntry();
      /// <summary>
      /// The container argument is supplied by the caller rather than read from
      /// GetState_OwnerEntryContainer, so the location can be computed against any
      /// IRectangularEntryContainer passed in.
      /// </summary>
      void SetLocationFromSideAndDistanceFromTop([MarshalAs(UnmanagedType.Interface)] SCHInterfaces.IRectangularEntryContainer argEntriesContainer);
      void SwapSide();
      void ToggleIOType();
      void SetState_Style(Rt_Schematic.TPortArrowStyle argValue);
      void SetState_ArrowKind(Rt_Schematic.TArrowKind argValue);
      void SetState_IOType(Rt_Schematic.TPortIO argValue);
      void SetState_HarnessColor(uint argValue);
      Rt_Schematic.TPortArrowStyle GetState_Style();
      Rt_Schematic.TArrowKind GetState_ArrowKind();
      Rt_Schematic.TPortIO GetState_IOType();
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.ISchSheetSymbol GetState_OwnerSheetSymbol();
      uint GetState_HarnessColor();
      /// <summary>
      /// From here to the end the order changes: the data and routine setters come first
      /// (identifier, type, width, entry type, parent routine, role), then the getters in that same
      /// sequence.
      /// </summary>
      void SetState_DataIdentifier([MarshalAs(UnmanagedType.BStr)] string argValue);
      void SetState_DataType(Rt_Schematic.THighLevelCodeDataType argValue);
      void SetState_DataWidth(int argValue);
      void SetState_EntryType(Rt_Schematic.THighLevelCodeEntryType argValue);
      void SetState_ParentRoutine([MarshalAs(UnmanagedType.BStr)] string argValue);
      void SetState_Role(Rt_Schematic.THighLevelCodeEntryRole argValue);
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_DataIdentifier();
      Rt_Schematic.THighLevelCodeDataType GetState_DataType();
      int GetState_DataWidth();
      Rt_Schematic.THighLevelCodeEntryType GetState_EntryType();
      [return: MarshalAs(UnmanagedType.BStr)]
      string GetState_ParentRoutine();
      Rt_Schematic.THighLevelCodeEntryRole GetState_Role();
      /// <summary>
      /// This setter and the getter after it do not mirror each other by name. Setting goes through
      /// the data-width path, while reading returns a TFloatingPointType, so the two sides are not
      /// a simple store and load of one field.
      /// </summary>
      void SetState_DataWidthFromFloatingPointType(Rt_Schematic.TFloatingPointType argValue);
      Rt_Schematic.TFloatingPointType GetState_FloatingPointType();
      /// <summary>
      /// A single BSTR input is used to set two properties at once, identifier and width. It is the
      /// only setter in this group that changes more than one field per call.
      /// </summary>
      void SetState_DataIdentifierAndWidthFromNet([MarshalAs(UnmanagedType.BStr)] string argValue);
      /// <summary>
      /// Parent returns a typed ISchHighLevelCodeRoutine pointer rather than an IBasicContainer. It
      /// may come back null, so callers should check it before dereferencing.
      /// </summary>
      [return: MarshalAs(UnmanagedType.Interface)]
      SCHInterfaces.ISchHighLevelCodeRoutine Parent();
      /// <summary>
      /// These two DoNotUse_ members still occupy real vtable slots. Removing them would shift
      /// IsReturnValue down two positions and break binary compatibility, so they must stay even
      /// though they are not meant to be called.
      /// </summary>
      void DoNotUse_DataTypeString_16();
      void DoNotUse_DeclarationString_17();
      /// <summary>
      /// IsReturnValue holds the final slot. New members can only be appended after it without
      /// moving any existing slot.
      /// </summary>
      [return: MarshalAs(UnmanagedType.I1)]
      bool IsReturnValue();
   }
}
