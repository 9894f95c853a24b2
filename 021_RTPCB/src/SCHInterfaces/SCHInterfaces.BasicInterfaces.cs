/*
 * Declares a COM-visible interface whose members cross the interop boundary through explicit
 * marshaling attributes. It groups paired GetState_/SetState_ accessors, containment and ordering
 * operations over IBasicContainer children, parameter management, geometry and display state, and
 * a set of RTF, collapse and page-size members. The interface holds no state of its own;
 * everything a caller reads or writes lives in the implementing object. Because the interface is
 * IUnknown-based, COM callers reach each member by its position in the vtable. That makes the
 * order of declarations part of the binary contract.
 */
using System;
using System.Runtime.InteropServices;
using Rt_Schematic;
using rt_basic;
using Basic;
using RT_SafeInterfaceList;
using RT_SchDataModel;
using RT_Workspace;


namespace SCHInterfaces {
 /// <summary>
 /// The Guid is the interface identity used by QueryInterface, so it must not change while COM
 /// clients still exist. InterfaceIsIUnknown gives no IDispatch slots, so script-style late binding
 /// by name is not offered. Inserting, removing or reordering any member below shifts every later
 /// slot and breaks compiled callers.
 /// </summary>
 [Guid("EBC3A750-4B87-4FE5-B9A1-4ECC6295A563"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
 public interface IRTFLink : IRectangularEntryContainer {
  /// <summary>
  /// These setters have matching getters declared further down. Changing one side of a pair does
  /// not update the other, and a slot added between them moves everything after it.
  /// </summary>
  void SetState_GeneralField(ushort argValue);
  void SetState_GeneralField2(ushort argValue);
  void SetState_LongGeneralField(int argValue);
  void SetState_LongGeneralField2(int argValue);
  /// <summary>
  /// UnmanagedType.Interface passes a raw COM interface pointer for the given interface type, not a
  /// variant or IDispatch wrapper.
  /// </summary>
  void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)]IGraphicalObject argValue);
  /// <summary>
  /// I1 marshals the bool as a single byte: zero is false and any other value is true. Without the
  /// attribute, .NET marshals bool as a 4-byte Win32 BOOL, which would no longer match the other
  /// side.
  /// </summary>
  void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)]bool argValue);
  /// <summary>
  /// BStr with In sends the managed string as a BSTR for the duration of the call only. Nothing the
  /// callee does to it is copied back.
  /// </summary>
  void SetState_Text([MarshalAs(UnmanagedType.BStr),In]string argValue);
  void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr),In]string argValue);
  void SetState_IndexInSheetForSave(int argValue);
  void SetState_OwnerIndexForSave(int argValue);
  void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)]bool argValue);
  void SetState_IndexAtDeletion(int argValue);
  void SetState_UniqueId([MarshalAs(UnmanagedType.BStr),In]string argS);
  TObjectId GetState_ObjectId();
  [return:MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_Original();
  [return:MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_Container();
  [return:MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_OriginalContainer();
  [return:MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_TopMostContainer();
  [return:MarshalAs(UnmanagedType.Interface)]IBasicContainer GetState_OriginalTopMostContainer();
  [return:MarshalAs(UnmanagedType.I1)]bool GetState_IsInContainer();
  [return:MarshalAs(UnmanagedType.Interface)]ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr),In]string argName);
  int GetState_ParameterCount();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_ParameterString();
  ushort GetState_GeneralField();
  ushort GetState_GeneralField2();
  int GetState_LongGeneralField();
  int GetState_LongGeneralField2();
  [return:MarshalAs(UnmanagedType.Interface)]IGraphicalObject GetState_GraphicalObjectField();
  [return:MarshalAs(UnmanagedType.I1)]bool GetState_IsAccessible();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_Text();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_TextForFindReplace();
  int GetState_IndexInSheetForSave();
  int GetState_OwnerIndexForSave();
  [return:MarshalAs(UnmanagedType.I1)]bool GetState_OwnerIndexForSaveAdditionalList();
  int GetState_IndexAtDeletion();
  [return:MarshalAs(UnmanagedType.Interface)]IGraphicalObject GetState_GraphicalContainer();
  [return:MarshalAs(UnmanagedType.I1)]bool GetState_IgnoreOnLoad();
  [return:MarshalAs(UnmanagedType.I1)]bool GetState_IsEditable();
  void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)]bool argValue);
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_UniqueId();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_Handle();
  /// <summary>
  /// These three members take no arguments and each returns an IBasicContainer. How they treat the
  /// original link differs by name only, so that behaviour comes from the implementer.
  /// </summary>
  [return:MarshalAs(UnmanagedType.Interface)]IBasicContainer I_Replicate_SetOriginal();
  [return:MarshalAs(UnmanagedType.Interface)]IBasicContainer I_Replicate_ForgetOriginal();
  [return:MarshalAs(UnmanagedType.Interface)]IBasicContainer I_Replicate_TransferOriginal();
  void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argCopyContainer);
  void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
  void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
  int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
  void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
  void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
  void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject, int argi);
  void RestoreOriginal();
  [return:MarshalAs(UnmanagedType.I1)]bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
  [return:MarshalAs(UnmanagedType.I1)]bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
  void DeleteAll();
  void FreeAllContainedObjects();
  /// <summary>
  /// The [In] ref passes the TObjectSet by reference, but the marshaler copies it inward only.
  /// Callers should not count on changes made by the callee being written back.
  /// </summary>
  void RemoveAndFreeChildObjects([In]ref TObjectSet argObjectSet);
  void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)]bool argIsNewObject, [MarshalAs(UnmanagedType.I1)]bool argByDataObject);
  /// <summary>
  /// COM has no overloading, so each AddParameter overload gets its own vtable slot in declaration
  /// order. When exported to a type library, the later one receives a decorated name. Swapping the
  /// two swaps their slots.
  /// </summary>
  [return:MarshalAs(UnmanagedType.Interface)]ISchParameter AddParameter();
  [return:MarshalAs(UnmanagedType.Interface)]ISchParameter AddParameter(TParameterType argParamType, [MarshalAs(UnmanagedType.BStr),In]string argName, [MarshalAs(UnmanagedType.BStr),In]string argValue);
  void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)]ISchParameter argParameter);
  [return:MarshalAs(UnmanagedType.I1)]bool Import_FromUser();
  [return:MarshalAs(UnmanagedType.I1)]bool Import_FromUser_ReadOnly();
  void PreProcess_Import_FromUser();
  void PostProcess_Import_FromUser();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_IdentifierString();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_DescriptionString();
  void IncrementString([MarshalAs(UnmanagedType.BStr),In]string argIncStringA, [MarshalAs(UnmanagedType.BStr),In]string argIncStringB, [MarshalAs(UnmanagedType.I1)]bool argRemoveLeadingZero);
  void ResetUniqueIds();
  int ObjectsCount();
  int ObjectsCount_AllLevels();
  void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject, int argIndex);
  void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
  void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObject);
  void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argReferenceObject);
  void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argReferenceObject);
  void SetOwnerContainerForFieldObjects();
  /// <summary>
  /// This method returns void and takes a caller-supplied ISafeInterfaceList. Despite the
  /// getter-style name, any result can only arrive through that list, which the caller creates and
  /// keeps.
  /// </summary>
  void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argList);
  /// <summary>
  /// Two separate lists are passed, keeping old and new objects apart. The Additional variant takes
  /// a single list.
  /// </summary>
  void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argNewObjectsList);
  void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argList);
  [return:MarshalAs(UnmanagedType.I1)]bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)]bool argSkipServerParameters);
  /// <summary>
  /// The ref BStr string is marshaled both ways: the current value goes in, and whatever BSTR the
  /// callee leaves is converted back into the managed variable. The int result is returned
  /// separately from that text.
  /// </summary>
  int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)]IBasicContainer argG, [MarshalAs(UnmanagedType.I1)]bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
  void ExportToDebug();
  void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argContainer);
  void BeforeRemoveAsContainedObject();
  [return:MarshalAs(UnmanagedType.Interface)]ISchDocument GetDocument();
  [return:MarshalAs(UnmanagedType.Interface)]ISchDocument GetOwnerDocumentExt();
  void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)]IBasicContainer argSourceContainer);
  void DestroyObject();
  [return:MarshalAs(UnmanagedType.Interface)]ISchDataContainer GetSchDataContainer();
  void SetIndexAtDeletion(int argIndex);
  int GetIndexAtDeletion();
  /// <summary>
  /// TLocation, TCoordRect and similar types come back by value as whatever layout those types
  /// declare. The signature does not describe their contents.
  /// </summary>
  TLocation GetState_Location();
  /// <summary>
  /// Colours cross as raw 32-bit unsigned values. Their channel order is not stated in this
  /// signature.
  /// </summary>
  uint GetState_Color();
  uint GetState_AreaColor();
  /// <summary>
  /// The attribute on its own line is the same return marshaling as the inline form; only the
  /// formatting differs.
  /// </summary>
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
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_LiveHighlightValue();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_PopupString();
  TErrorKind GetState_ErrorKind();
  uint GetState_ErrorColor();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_DisplayError();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_ErrorString();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_CompilationMasked();
  /// <summary>
  /// Selection memory is exposed two ways: as a whole byte of flags, or per memory index as a bool.
  /// The mapping between them is left to the implementer.
  /// </summary>
  byte GetState_SelectionMemoryFlags();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_InSelectionMemory(int argMemoryIndex);
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_EnableAddToHotSpots();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_ContextHelpTopicName();
  int GetState_UnionIndex();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_GraphicallyLocked();
  /// <summary>
  /// Setters from here mirror the display-state getters above, parameter for parameter. A 1-byte
  /// bool on one side must stay 1-byte on the other.
  /// </summary>
  void SetState_Location(TLocation argLocation);
  void SetState_Color(uint  argColor);
  void SetState_AreaColor(uint  argColor);
  void SetState_Selection([MarshalAs(UnmanagedType.I1)]bool argB);
  void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);
  void SetState_Disabled([MarshalAs(UnmanagedType.I1)]bool argB);
  void SetState_Dimmed([MarshalAs(UnmanagedType.I1)]bool argB);
  void SetState_Thickened([MarshalAs(UnmanagedType.I1)]bool argB);
  void SetState_OwnerPartId(int argValue);
  void SetState_OwnerPartDisplayMode(byte argValue);
  /// <summary>
  /// This string parameter has no explicit In. A BStr string parameter is still marshaled inward
  /// only by default, so it behaves like the In-marked setters.
  /// </summary>
  void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)]string argValue);
  void SetState_ErrorKind(TErrorKind argValue);
  void SetState_ErrorColor(uint  argValue);
  void SetState_DisplayError([MarshalAs(UnmanagedType.I1)]bool argValue);
  void SetState_ErrorString([MarshalAs(UnmanagedType.BStr),In]string argValue);
  void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)]bool argValue);
  void SetState_SelectionMemoryFlags(byte argValue);
  void SetState_InSelectionMemory(int argMemoryIndex, [MarshalAs(UnmanagedType.I1)]bool argValue);
  void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)]bool argValue);
  void SetState_UnionIndex(int argValue);
  void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)]bool argValue);
  [return:MarshalAs(UnmanagedType.I1)]bool ChangesEffectOwnerContainer();
  [return:MarshalAs(UnmanagedType.I1)]bool GetState_OwnDisableStatus();
  void SetState_xSizeySize();
  void SetEnableDraw([MarshalAs(UnmanagedType.I1)]bool argB);
  TCoordRect GetState_OwnBoundingRectangle();
  [return:MarshalAs(UnmanagedType.I1)]bool HasOwnBoundingRectangle();
  void GraphicallyInvalidate();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_LocationString();
  TLocation GetState_CenterLocation();
  void ResetErrorFields();
  /// <summary>
  /// Rotation, mirroring and the two move methods take plain int offsets or positions plus
  /// TLocation centres or axes. Their units are whatever the implementer's coordinate system uses.
  /// </summary>
  void RotateBy90(TLocation argCenter, TRotationBy90 arg);
  void MoveByXY(int argX, int argY);
  void MoveToXY(int argX, int argY);
  void Mirror(TLocation argxis);
  /// <summary>
  /// SetState_FromParameters returns a bool, so callers can detect from the result whether the
  /// parameter string was accepted.
  /// </summary>
  [return:MarshalAs(UnmanagedType.I1)]bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)]string argParameters);
  /// <summary>
  /// The placement methods take the graphical object being placed as an explicit argument instead
  /// of relying on the receiver alone.
  /// </summary>
  void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)]IGraphicalObject argGraphicalObject);
  void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)]IGraphicalObject argGraphicalObject);
  void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)]bool argB);
  void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)]bool argValue, TLocation argLocation);
  void ShiftPositionByXY(int argX, int argY);
  void UpdateHighlightedSpots();
  [return:MarshalAs(UnmanagedType.I1)]bool CanDragWires();
  [return:MarshalAs(UnmanagedType.I1)]bool IsBusObject();
  void MarkFontEntryInFontTable();
  void MarkStyleEntryInStyleTable();
  void AfterUndoRedoPlace();
  void AfterUndoRedoModify();
  void AfterUndoRedoDelete();
  [return:MarshalAs(UnmanagedType.I1)]bool CanDelete();
  [return:MarshalAs(UnmanagedType.I1)]bool Import_FromUserInPhysicalDocument();
  [return:MarshalAs(UnmanagedType.I1)]bool IsEditableInPhysicalDocument();
  void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)]bool argWithChildren);
  [return:MarshalAs(UnmanagedType.BStr)]string GetHash();
  /// <summary>
  /// The push/pop pair is named like a stack. Only the pop reports a bool result, so only that half
  /// of the pairing can be checked by the caller.
  /// </summary>
  void PushOwnerContainer();
  [return:MarshalAs(UnmanagedType.I1)]bool PopOwnerContainer();
  void RemoveAllParameters();
  /// <summary>
  /// This parameter list follows the same caller-supplied list pattern as the iteration and save
  /// methods.
  /// </summary>
  void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argList);
  void ResetAllSchParametersPosition();
  [return:MarshalAs(UnmanagedType.I1)]bool Import_FromUser_Parameters();
  void OffsetParameters_Default();
  void SetState_XSize(int argValue);
  void SetState_YSize(int argValue);
  int GetState_XSize();
  int GetState_YSize();
  /// <summary>
  /// Line width crosses as a TSize value, while the X and Y sizes above it are plain ints.
  /// </summary>
  void SetState_LineWidth(TSize argValue);
  TSize GetState_LineWidth();
  int GetState_MinBorderGap();
  /// <summary>
  /// Sheet entries are returned by filling the supplied list. The following method also takes the
  /// ISchDocument whose sheet entries it works against.
  /// </summary>
  void GetState_AllSheetEntrys([MarshalAs(UnmanagedType.Interface)]ISafeInterfaceList argL);
  void AdjustSizeToEncloseAllSheetEntries([MarshalAs(UnmanagedType.Interface)]ISchDocument argSchDocument);
  void ToggleIOType();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_FileNameRTF();
  [return:MarshalAs(UnmanagedType.BStr)]string GetState_FullPathRTF();
  /// <summary>
  /// The return is an unmarshaled IntPtr: the caller receives the address as-is, with no copy or
  /// conversion. The signature does not say who owns that memory or how long it stays valid.
  /// </summary>
  System.IntPtr GetState_RTFData();
  [return:MarshalAs(UnmanagedType.I1)]bool GetState_Collapsed();
  [return:MarshalAs(UnmanagedType.Interface)]ISchParameter GetState_Comment();
  /// <summary>
  /// The collapse button rectangle is a TCoordRect value, separate from the bounding rectangle
  /// reported earlier.
  /// </summary>
  TCoordRect GetState_CollapseButtonRectangle();
  void SetState_FileNameRTF([MarshalAs(UnmanagedType.BStr)]string argFileName);
  void SetState_Collapsed([MarshalAs(UnmanagedType.I1)]bool argCollapsed);
  /// <summary>
  /// Page-size setup takes the ISchDocument explicitly rather than reaching it through the object's
  /// own document getters.
  /// </summary>
  void SetState_PageSizeForSheet([MarshalAs(UnmanagedType.Interface)]ISchDocument argSchDocument);
  void SetCommentForLoad([MarshalAs(UnmanagedType.Interface)]ISchParameter argComment);
  /// <summary>
  /// Refresh takes no arguments and returns nothing, so callers get no status back from it.
  /// </summary>
  void Refresh();
 }
}
