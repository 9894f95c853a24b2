/*
 * Declares one COM contract for a wire-like schematic object. Its slots cover four areas:
 * container bookkeeping (parameters, contained objects, copies, save indices), graphical state
 * (location, colors, selection, errors), polyline vertices, and net label and bus entry state. No
 * behaviour lives here. Every call goes to whatever class implements the interface, and the
 * MarshalAs attributes fix how each bool, string, interface pointer and array crosses the interop
 * boundary. The TSize alias picks the Rt_Schematic definition among the imported namespaces, and
 * the line width accessors use it. Slots are bound by position, so the order of declarations is
 * part of the contract.
 */
namespace SCHInterfaces
{
  using System;
  using System.Runtime.InteropServices;
  using rt_basic;
  using RT_SchDataModel;
  using RT_SafeInterfaceList;
  using RT_Workspace;
  using Basic;
  using Rt_Schematic;
  using TSize = Rt_Schematic.TSize;

  /// <summary>
  /// The Guid fixes the IID that QueryInterface callers ask for. InterfaceIsIUnknown gives a vtable
  /// of the three IUnknown slots followed only by the members declared in this body, in declaration
  /// order. It has no IDispatch and no slots taken from the listed base interfaces. Inserting,
  /// removing, reordering or overloading a member shifts every later slot and breaks any
  /// implementation built against the old layout. The base interfaces still matter for managed
  /// casts.
  /// </summary>
  [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("32A1A37F-CCDF-45B4-BF32-0B40F4029CCD")]
  public interface IIntelligentWire : IWire, IBasicPolyline, IPolygon, IGraphicalObject, IBasicContainer
  {
    /// <summary>
    /// ushort, int and byte values cross unconverted as 16-, 32- and 8-bit integers, so each setter
    /// and its matching getter see the same raw value.
    /// </summary>
    void SetState_GeneralField(ushort argValue);
    void SetState_GeneralField2(ushort argValue);
    void SetState_LongGeneralField(int argValue);
    void SetState_LongGeneralField2(int argValue);
    /// <summary>
    /// MarshalAs Interface passes a raw COM interface pointer. A managed object passed here is
    /// exposed through a COM callable wrapper, and null arrives as a null pointer.
    /// </summary>
    void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
    /// <summary>
    /// UnmanagedType.I1 sends the bool as a single byte, where nonzero means true, instead of the
    /// two-byte VARIANT_BOOL that COM interfaces use by default. The implementation must therefore
    /// read a one-byte boolean. Every bool parameter and bool return in this interface carries the
    /// same setting.
    /// </summary>
    void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
    /// <summary>
    /// A BStr marked [In] gives the implementation a BSTR that the marshaler allocates for the call
    /// and frees afterwards. The callee may read it but must not keep or free it, and any change it
    /// makes is not copied back.
    /// </summary>
    void SetState_Text([MarshalAs(UnmanagedType.BStr), In] string argValue);
    void SetState_TextForFindReplace([MarshalAs(UnmanagedType.BStr), In] string argValue);
    void SetState_IndexInSheetForSave(int argValue);
    void SetState_OwnerIndexForSave(int argValue);
    void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_IndexAtDeletion(int argValue);
    void SetState_UniqueId([MarshalAs(UnmanagedType.BStr), In] string argS);
    TObjectId GetState_ObjectId();
    /// <summary>
    /// For interface returns, the callee hands back a referenced pointer, which the marshaler wraps
    /// in a runtime callable wrapper. A null pointer comes back as null, so callers of these
    /// container getters must handle null.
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
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchParameter GetState_ParameterByName([MarshalAs(UnmanagedType.BStr), In] string argName);
    int GetState_ParameterCount();
    /// <summary>
    /// A returned BSTR belongs to the marshaler after the call: the text is copied into a managed
    /// string and the BSTR is freed. An implementation must therefore return a freshly allocated
    /// string and keep no reference to it.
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
    [return: MarshalAs(UnmanagedType.Interface)]
    IBasicContainer I_Replicate_SetOriginal();
    [return: MarshalAs(UnmanagedType.Interface)]
    IBasicContainer I_Replicate_ForgetOriginal();
    [return: MarshalAs(UnmanagedType.Interface)]
    IBasicContainer I_Replicate_TransferOriginal();
    /// <summary>
    /// On a by-value interface parameter, [In] matches the default direction and changes nothing in
    /// how the pointer is marshaled.
    /// </summary>
    void I_RestoreFromCopy([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argCopyContainer);
    void I_CopyTo_ForgetOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
    void I_CopyTo_KeepOriginal([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
    int I_IndexOfObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
    void AddContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
    void RemoveContainedObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
    void InsertObjectAt([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argi);
    void RestoreOriginal();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsContainedIn([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
    [return: MarshalAs(UnmanagedType.I1)]
    bool ContainsAsFieldObject([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
    void DeleteAll();
    void FreeAllContainedObjects();
    /// <summary>
    /// The argument is passed by address with [In]. If TObjectSet is blittable, its memory is
    /// pinned and shared, so edits made by the callee are visible to the caller. Otherwise [In]
    /// stops the copy back, and the caller's variable keeps its old value.
    /// </summary>
    void RemoveAndFreeChildObjects([In] ref TObjectSet argObjectSet);
    void SetState_Default(TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
    /// <summary>
    /// AddParameter is overloaded, and each overload takes its own vtable slot in declaration
    /// order. The parameterless form sits in the slot just before the three-argument form, and
    /// swapping the two declarations would swap which native entry each one calls.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchParameter AddParameter();
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchParameter AddParameter(TParameterType argParamType, [MarshalAs(UnmanagedType.BStr), In] string argName, [MarshalAs(UnmanagedType.BStr), In] string argValue);
    void RemoveParameter([MarshalAs(UnmanagedType.Interface), In] ISchParameter argParameter);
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
    void IncrementString([MarshalAs(UnmanagedType.BStr), In] string argIncStringA, [MarshalAs(UnmanagedType.BStr), In] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
    void ResetUniqueIds();
    int ObjectsCount();
    int ObjectsCount_AllLevels();
    void MoveObjectToIndex([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject, int argIndex);
    void MoveObjectToEnd([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
    void MoveObjectToBeginning([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObject);
    void MoveObjectBehindReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);
    void MoveObjectBeforeReference([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argObjectToMove, [MarshalAs(UnmanagedType.Interface), In] IBasicContainer argReferenceObject);
    void SetOwnerContainerForFieldObjects();
    /// <summary>
    /// The method returns void, so objects gathered for the caller come back only through items the
    /// implementation adds to the list pointer passed in. The caller creates and owns that list.
    /// </summary>
    void GetIteratedObjects(TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
    /// <summary>
    /// Two separate lists cross as interface pointers in one call. Passing the same list for both
    /// would merge whatever the implementation puts into them.
    /// </summary>
    void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argNewObjectsList);
    void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] ISafeInterfaceList argList);
    [return: MarshalAs(UnmanagedType.I1)]
    bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1), In] bool argSkipServerParameters);
    /// <summary>
    /// argDiffDescription is a BSTR passed by reference. The caller's string goes in, the
    /// implementation may free it and store a new BSTR, and the marshaler copies the result back
    /// into the caller's variable. The int result travels separately.
    /// </summary>
    int ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
    void ExportToDebug();
    void SetOwnerContainerFor([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argContainer);
    void BeforeRemoveAsContainedObject();
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDocument GetDocument();
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDocument GetOwnerDocumentExt();
    void CopyUniqueIds([MarshalAs(UnmanagedType.Interface), In] IBasicContainer argSourceContainer);
    void DestroyObject();
    [return: MarshalAs(UnmanagedType.Interface)]
    ISchDataContainer GetSchDataContainer();
    void SetIndexAtDeletion(int argIndex);
    int GetIndexAtDeletion();
    TLocation GetState_Location();
    /// <summary>
    /// Colors cross as unsigned 32-bit values with no conversion, so their channel layout is
    /// whatever the implementation defines.
    /// </summary>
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
    TErrorKind GetState_ErrorKind();
    uint GetState_ErrorColor();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_DisplayError();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ErrorString();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_CompilationMasked();
    byte GetState_SelectionMemoryFlags();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_InSelectionMemory(int argMemoryIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EnableAddToHotSpots();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_ContextHelpTopicName();
    int GetState_UnionIndex();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_GraphicallyLocked();
    void SetState_Location(TLocation argLocation);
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
    void SetState_ErrorKind(TErrorKind argValue);
    void SetState_ErrorColor(uint argValue);
    void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_ErrorString([MarshalAs(UnmanagedType.BStr), In] string argValue);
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
    void SetState_xSizeySize();
    void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);
    TCoordRect GetState_OwnBoundingRectangle();
    [return: MarshalAs(UnmanagedType.I1)]
    bool HasOwnBoundingRectangle();
    void GraphicallyInvalidate();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_LocationString();
    TLocation GetState_CenterLocation();
    void ResetErrorFields();
    void RotateBy90(TLocation argCenter, TRotationBy90 arg);
    void MoveByXY(int argX, int argY);
    void MoveToXY(int argX, int argY);
    void Mirror(TLocation argxis);
    /// <summary>
    /// The string has no [In], but a by-value BStr string is marshaled inward only by default, so
    /// it behaves like the [In] strings above. Success is reported through the one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] string argParameters);
    void InitiatePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);
    void FinalizePlacementProcess([MarshalAs(UnmanagedType.Interface), In] IGraphicalObject argGraphicalObject);
    void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);
    void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, TLocation argLocation);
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
    void PushOwnerContainer();
    [return: MarshalAs(UnmanagedType.I1)]
    bool PopOwnerContainer();
    /// <summary>
    /// TSize resolves through the using alias to Rt_Schematic.TSize. GetState_LineWidth uses the
    /// same alias, so changing it changes the signature of both slots.
    /// </summary>
    void SetState_LineWidth(TSize argValue);
    void SetState_LineStyle(TLineStyle argValue);
    void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_SelectedVertexIndex(int argValue);
    void SetState_Vertex(int argi, TLocation argLocation);
    void SetState_VerticesCount(int argValue);
    TSize GetState_LineWidth();
    TLineStyle GetState_LineStyle();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsSolid();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_Transparent();
    int GetState_SelectedVertexIndex();
    TLocation GetState_Vertex(int argi);
    int GetState_VerticesCount();
    int GetState_SelectedVertexIndex2();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsEditing();
    void SetState_IsEditing([MarshalAs(UnmanagedType.I1)] bool argState);
    [return: MarshalAs(UnmanagedType.I1)]
    bool InsertVertex(int argIndex);
    /// <summary>
    /// argIndex is passed by reference. The int goes in, and whatever value the implementation
    /// writes reaches the caller's variable alongside the bool result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool RemoveVertex(ref int argIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    bool SameVerticesAs([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
    [return: MarshalAs(UnmanagedType.I1)]
    bool SameVerticesAs_Reverse([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
    [return: MarshalAs(UnmanagedType.I1)]
    bool VerticesMatch([MarshalAs(UnmanagedType.Interface)] IPolygon argP);
    void ReverseVertices();
    void ClearAllVertices();
    [return: MarshalAs(UnmanagedType.I1)]
    bool ClearRedundantVertices();
    void CheckSelectedVertex();
    int GetState_HitSegment(TLocation argHitLocation, int argTolerance);
    int GetState_HitVertex(TLocation argHitLocation, int argHitSegment);
    [return: MarshalAs(UnmanagedType.I1)]
    bool Import_FromUser_Vertex(int argVertexIndex);
    [return: MarshalAs(UnmanagedType.I1)]
    bool Import_FromUser_VertexReadOnly();
    void SynchronizeLocationCountFromInner();
    void SynchronizeLocationCountToInner();
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSuitableForOptimization();
    void SetState_AutoWire([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_EditingEndPoint([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_UnderlineColor(uint argValue);
    void SetState_CompilationMaskedSegment(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_AutoWire();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EditingEndPoint();
    [return: MarshalAs(UnmanagedType.Interface)]
    ICrossOversArray GetState_CrossOversArray();
    uint GetState_UnderlineColor();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_CompilationMaskedSegment(int argIndex);
    void OrderCrossOverArray();
    void ResetCompilationMaskedSegments();
    uint GetState_UnderlineColorForDrawing();
    void SetState_UnderlineColorForDrawing(uint argValue);
    void SetStateFromStartLocation([MarshalAs(UnmanagedType.Interface)] ISchDocument argSch_Document);
    void SetState_ShowNetLabel([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_ObjectType(TObjectId argValue);
    void SetState_NetName([MarshalAs(UnmanagedType.BStr)] string argValue);
    void SetState_BusOnBusEntryPrefix([MarshalAs(UnmanagedType.BStr)] string argValue);
    void SetState_NetLabelLocation(TLocation argValue);
    void SetState_LastBusEntryPortNo(int argValue);
    void SetState_MinBusEntryPortNo(int argValue);
    void SetState_MaxBusEntryPortNo(int argValue);
    void SetState_NetLabelEdge(int argValue);
    void SetState_NetNameTogglePos(int argValue);
    void SetState_NetNameToggleCount(int argValue);
    void SetState_WiredBusEntryCount(int argValue);
    void Reset([MarshalAs(UnmanagedType.I1)] bool argIsMidPlacement);
    void PositionNetLabel([MarshalAs(UnmanagedType.Interface)] ILabel argNetLabel, [MarshalAs(UnmanagedType.Interface)] ISchDocument argSchDocument, [MarshalAs(UnmanagedType.Interface)] ISCH_GraphicalViewInterface argView, TLocation argLocation, [MarshalAs(UnmanagedType.I1)] bool argIsAbortedPlacement);
    void ToggleNetLabelPosition(TLocation argLocation);
    void ToggleShowNetLabel();
    void ToggleNetName();
    void DefaultNetName();
    void AddNetNameToToggleArrayIfUnique([MarshalAs(UnmanagedType.BStr)] string argNetName, [MarshalAs(UnmanagedType.I1)] bool argSetAsCurrent);
    /// <summary>
    /// Each IGraphicalObject[] is marshaled as an LPArray. The native side receives an in-only
    /// pointer to a C-style block of interface pointers, sized from the managed array's Length.
    /// Each int after an array is a separate argument with no SizeParamIndex link, so the
    /// implementation relies on it for the length. Each count must therefore not exceed its array's
    /// Length: for example, a three-element argWireArray with argWireCount 4 would send a count
    /// past the block. argLastNetNameObject is a single pointer, not part of any array.
    /// </summary>
    void DefaultNetLabelState([MarshalAs(UnmanagedType.I1)] bool argIsPlacingBus, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface)] IGraphicalObject[] argWireArray, int argWireCount, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface)] IGraphicalObject[] argBusArray, int argBusCount, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface)] IGraphicalObject[] argWireObjectArray, int argWireObjCount, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface)] IGraphicalObject[] argBusObjectArray, int argBusObjCount, [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argLastNetNameObject);
    void ChangeCurrentPortNumber([MarshalAs(UnmanagedType.I1)] bool argIsIncrement);
    void ChangeObjectType(TObjectId argObjectType);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ShowNetLabel();
    TObjectId GetState_ObjectType();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_NetName();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetState_BusOnBusEntryPrefix();
    TLocation GetState_NetLabelLocation();
    int GetState_LastBusEntryPortNo();
    int GetState_MinBusEntryPortNo();
    int GetState_MaxBusEntryPortNo();
    int GetState_NetLabelEdge();
    int GetState_NetNameToggleCount();
    int GetState_WiredBusEntryCount();
    int GetState_NetNameTogglePos();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_EditedProperties();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetNetLabelDisplayText();
    [return: MarshalAs(UnmanagedType.BStr)]
    string GetNetNameForObjectOnBusEntryIfNew([MarshalAs(UnmanagedType.Interface)] ISchDocument argDocument, [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argBus, [MarshalAs(UnmanagedType.Interface)] IGraphicalObject argBusEntry);
    [return: MarshalAs(UnmanagedType.Interface)]
    IGraphicalObject GetReplicatedWireOrBusObject([MarshalAs(UnmanagedType.Interface)] ISchDocument argSch_Document);
    /// <summary>
    /// Both hot spot collections arrive as COM interface pointers rather than LPArray blocks. The
    /// implementation therefore reads them through IHotSpotArray calls, and no count argument is
    /// needed. The shift state crosses as a one-byte bool like every other bool here.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsValidPlacementFromHotSpots([MarshalAs(UnmanagedType.I1)] bool argShiftPressed, [MarshalAs(UnmanagedType.Interface)] ISchDocument argDocument, [MarshalAs(UnmanagedType.Interface)] IHotSpotArray argHotSpotArray, [MarshalAs(UnmanagedType.Interface)] IHotSpotArray argLineSpotArray);
  }
}
