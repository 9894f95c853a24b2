/*
 * Declares two COM-visible, IUnknown-based interfaces through which managed and native code call
 * each other on a probe object and on a process-control object. IProbe puts state getters and
 * setters, containment and replication operations, graphical edits and parameter-set access into
 * one vtable. Every parameter and return value has an explicit marshaling form: bools as one byte,
 * strings as BSTRs and objects as COM interface pointers. Declaration order fixes the vtable slot
 * of each method, so both sides depend on that order staying as it is. IProcessControlEx is a
 * separate interface with one method for passing a message of a given kind.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
 //---------------------------------------------------------------------------------------
 // FIDL interfaces.
 
 [ComVisible(true)]
 [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
 [Guid("BCCA3A1C-AF98-4CE4-8D20-BCFB6BB0295F")]
 public interface IProbe : IParameterSet, IParametrizedGroup, IGraphicalObject, IBasicContainer
 {
  /// <summary>
  /// Calls through an IUnknown-based interface are bound by slot position, not by name. Inserting,
  /// removing or reordering any member here shifts every later slot and breaks the native
  /// implementation, so new members can only be appended at the end.
  /// </summary>
  void SetState_GeneralField(ushort argValue);
  void SetState_GeneralField2(ushort argValue);
  void SetState_LongGeneralField(int argValue);
  void SetState_LongGeneralField2(int argValue);
  /// <summary>
  /// MarshalAs(UnmanagedType.Interface) passes a COM interface pointer, so the argument must be an
  /// object that exposes IGraphicalObject to COM.
  /// </summary>
  void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
  /// <summary>
  /// UnmanagedType.I1 makes the bool a single byte, where zero is false and any other value is
  /// true. Without it, COM interop would marshal the bool as a two-byte VARIANT_BOOL, and the
  /// native signature would no longer match.
  /// </summary>
  void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
  /// <summary>
  /// The string is converted to a BSTR for the call. [In] limits marshaling to the inward
  /// direction, so nothing the callee does to the BSTR is copied back.
  /// </summary>
  void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] string argValue);
  void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] string argValue);
  void SetState_IndexInSheetForSave(int argValue);

  void SetState_OwnerIndexForSave(int argValue);

  void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

  void SetState_IndexAtDeletion(int argValue);
  void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] string argS);
  
  // Functions
  // Basic functions to r/w FIDL member variables.
  Rt_Schematic.TObjectId GetState_ObjectId();
  /// <summary>
  /// Each of these getters returns an interface pointer that the marshaler wraps as an
  /// IBasicContainer. An object that does not expose that interface cannot be returned through
  /// these slots.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Original();
  [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_Container();
  [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalContainer();
  [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_TopMostContainer();
  [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer GetState_OriginalTopMostContainer();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsInContainer();
  
  // Interface access
  [return: MarshalAs(UnmanagedType.Interface)] ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
  /// <summary>
  /// No member carries PreserveSig. Native code therefore sees this method as returning an HRESULT,
  /// with the int handed back through a trailing out parameter, and a failing HRESULT reaches
  /// managed callers as an exception.
  /// </summary>
  int GetState_ParameterCount();

  [return: MarshalAs(UnmanagedType.BStr)] string GetState_ParameterString();
  ushort GetState_GeneralField();
  ushort GetState_GeneralField2();
  int GetState_LongGeneralField();
  int GetState_LongGeneralField2();
  [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalObjectField();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsAccessible();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_Text();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_TextForFindReplace();
  int GetState_IndexInSheetForSave();

  int GetState_OwnerIndexForSave();

  [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnerIndexForSaveAdditionalList();
  int GetState_IndexAtDeletion();
  [return: MarshalAs(UnmanagedType.Interface)] IGraphicalObject GetState_GraphicalContainer();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_IgnoreOnLoad();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_IsEditable();
  /// <summary>
  /// This setter sits among the getters. Its slot lies between GetState_IsEditable and
  /// GetState_UniqueId, and moving it to join the other setters would shift every slot after it.
  /// </summary>
  void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_UniqueId();

  // DM Stuff
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_Handle();

  // Replication
  [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_SetOriginal();
  [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_ForgetOriginal();
  [return: MarshalAs(UnmanagedType.Interface)] IBasicContainer I_Replicate_TransferOriginal();
  void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
  void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
  void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

  // Contained object operations.
  int I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

  void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);
  void RestoreOriginal();

  // Containment
  [return: MarshalAs(UnmanagedType.I1)] bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  [return: MarshalAs(UnmanagedType.I1)] bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void DeleteAll();
  void FreeAllContainedObjects();
  /// <summary>
  /// The struct is passed by address because of ref, and [In] restricts marshaling to the inward
  /// direction.
  /// </summary>
  void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

  // Dom Stuff
  void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

  // Other.
  [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter();
  /// <summary>
  /// This overload and the parameterless AddParameter above are two separate consecutive slots.
  /// Slots are bound by position, not by name, so the overloading exists only on the managed side,
  /// and the parameterless form must stay first.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)] ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
  void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
  [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser();
  [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser_ReadOnly();
  void PreProcess_Import_FromUser();
  void PostProcess_Import_FromUser();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_IdentifierString();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_DescriptionString();

  /// <summary>
  /// The two string arguments are BSTRs that flow inward only, and the bool flag is passed as one
  /// byte.
  /// </summary>
  void IncrementString([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

  // Replication
  void ResetUniqueIds();
  int ObjectsCount();
  int ObjectsCount_AllLevels();
  void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);
  void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
  void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

  void SetOwnerContainerForFieldObjects();

  /// <summary>
  /// The method returns nothing, so any objects it produces come back through the caller-supplied
  /// ISafeInterfaceList rather than through a return value.
  /// </summary>
  void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
  void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
  void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
  [return: MarshalAs(UnmanagedType.I1)] bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
  /// <summary>
  /// Because of ref with BStr, the string travels both ways. The callee receives the caller's BSTR
  /// and may replace it, and the resulting string is copied back into the caller's variable after
  /// the call. The int result is returned separately.
  /// </summary>
  int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
  void ExportToDebug();
  void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
  void BeforeRemoveAsContainedObject();

  [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetDocument();
  [return: MarshalAs(UnmanagedType.Interface)] ISchDocument GetOwnerDocumentExt();
  void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
  void DestroyObject();
  [return: MarshalAs(UnmanagedType.Interface)] RT_SchDataModel.ISchDataContainer GetSchDataContainer();
  void SetIndexAtDeletion(int argIndex);
  int GetIndexAtDeletion();

  //Graphical methods
  // Functions.
  // Basic functions to r/w FIDL member variables.
  rt_basic.TLocation GetState_Location();
  /// <summary>
  /// Colors cross the boundary as unsigned 32-bit values. The three color getters and their setters
  /// all use uint, so values keep their full bit pattern.
  /// </summary>
  uint GetState_Color();
  uint GetState_AreaColor();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_Selection();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableDraw();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_Disabled();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_Dimmed();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_Thickened();
  int GetState_OwnerPartId();
  /// <summary>
  /// A byte return is passed as a single unsigned byte, matching the byte argument of
  /// SetState_OwnerPartDisplayMode.
  /// </summary>
  byte GetState_OwnerPartDisplayMode();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_LiveHighlightValue();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_PopupString();
  RT_Workspace.TErrorKind GetState_ErrorKind();
  uint GetState_ErrorColor();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_DisplayError();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_ErrorString();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_CompilationMasked();
  byte GetState_SelectionMemoryFlags();
  /// <summary>
  /// This getter is indexed by argMemoryIndex and pairs with SetState_InSelectionMemory, which
  /// takes the same index followed by the one-byte flag.
  /// </summary>
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_InSelectionMemory(int argMemoryIndex);
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_EnableAddToHotSpots();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_ContextHelpTopicName();
  int GetState_UnionIndex();
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_GraphicallyLocked();

  // Setter
  void SetState_Location(rt_basic.TLocation argLocation);
  /// <summary>
  /// Setters follow in the same grouping as the getters above. Their slots still come after every
  /// getter in this block, so the pairing is by name only.
  /// </summary>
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

  // Attenuation functions.
  [return: MarshalAs(UnmanagedType.I1)] bool ChangesEffectOwnerContainer();

  // Other stuff.
  [return: MarshalAs(UnmanagedType.I1)] bool GetState_OwnDisableStatus();
  /// <summary>
  /// This takes no arguments, so anything it changes must come from state the object already holds.
  /// </summary>
  void SetState_xSizeySize();
  void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
  Basic.TCoordRect GetState_OwnBoundingRectangle();

  [return: MarshalAs(UnmanagedType.I1)] bool HasOwnBoundingRectangle();
  void GraphicallyInvalidate();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_LocationString();
  rt_basic.TLocation GetState_CenterLocation();
  void ResetErrorFields();

  /// <summary>
  /// The rotation is given as a center location plus a TRotationBy90 value. Both are passed by
  /// value as unmarshaled types, so their layouts must match the native definitions.
  /// </summary>
  void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);
  void MoveByXY(int argX, int argY);
  void MoveToXY(int argX, int argY);
  void Mirror(rt_basic.TLocation argxis);
  /// <summary>
  /// The string argument has no [In], but a by-value string marshals inward by default anyway, so
  /// the effect is the same as the other BStr inputs. The bool result is a single byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.I1)] bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);

  void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
  void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);
  void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
  void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);
  void ShiftPositionByXY(int argX, int argY);
  void UpdateHighlightedSpots();
  [return: MarshalAs(UnmanagedType.I1)] bool CanDragWires();

  [return: MarshalAs(UnmanagedType.I1)] bool IsBusObject();
  void MarkFontEntryInFontTable();
  void MarkStyleEntryInStyleTable();

  void AfterUndoRedoPlace();
  void AfterUndoRedoModify();
  void AfterUndoRedoDelete();
  [return: MarshalAs(UnmanagedType.I1)] bool CanDelete();
  [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUserInPhysicalDocument();
  [return: MarshalAs(UnmanagedType.I1)] bool IsEditableInPhysicalDocument();

  void InvalidateBoundsRect([MarshalAs(UnmanagedType.I1)] bool argWithChildren);
  [return: MarshalAs(UnmanagedType.BStr)] string GetHash();
  void PushOwnerContainer();
  /// <summary>
  /// The result is marshaled as one byte, like every bool in this interface.
  /// </summary>
  [return: MarshalAs(UnmanagedType.I1)] bool PopOwnerContainer();

  // IAbstractParameterSet interface
  void RemoveAllParameters();
  /// <summary>
  /// The list object is supplied by the caller and receives the parameters, because the method has
  /// no return value.
  /// </summary>
  void GetState_AllParameters([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
  void ResetAllSchParametersPosition();
  [return: MarshalAs(UnmanagedType.I1)] bool Import_FromUser_Parameters();
  void OffsetParameters_Default();

  // IParameterSet interface
  void SetState_Orientation(Rt_Schematic.TRotationBy90 argValue);
  void SetState_Name([MarshalAs(UnmanagedType.BStr)] string argValue);
  void SetState_Style(Rt_Schematic.TParameterSetStyle argStyle);
  Rt_Schematic.TRotationBy90 GetState_Orientation();
  [return: MarshalAs(UnmanagedType.BStr)] string GetState_Name();
  Rt_Schematic.TParameterSetStyle GetState_Style();

  // Other stuff
  [return: MarshalAs(UnmanagedType.I1)] bool IsDifferentialPair();
  /// <summary>
  /// The three getters below return ISchParameter interface pointers, and the two queries after
  /// them return one-byte bools.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)] ISchParameter GetState_ValueDisplay();
  [return: MarshalAs(UnmanagedType.Interface)] ISchParameter GetState_ProbeName();
  [return: MarshalAs(UnmanagedType.Interface)] ISchParameter GetState_ProbeCustomName();
  [return: MarshalAs(UnmanagedType.I1)] bool IsInstrumentProbe();
  [return: MarshalAs(UnmanagedType.I1)] bool IsSimulationProbe();
 } //IProbe


/// <summary>
/// This interface has its own IID in the Guid attribute and no base interface. Its single method
/// therefore takes the first slot after the three IUnknown methods.
/// </summary>
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Guid("BC3C548D-0970-4786-B6D5-E59C4F632A5C")]
public interface IProcessControlEx
{
 /// <summary>
 /// The TMessageKind value is passed as its underlying integer, the message is an inward-only BSTR,
 /// and argSkipDuplicate is a one-byte bool.
 /// </summary>
 void AddPostProcessMessage(TMessageKind argMessageKind, [In, MarshalAs(UnmanagedType.BStr)] string argMessage, [MarshalAs(UnmanagedType.I1)] bool argSkipDuplicate);
}
}
