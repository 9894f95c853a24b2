/*
 * Declares the COM interface for schematic wire objects, which code calls through a fixed vtable
 * reached by QueryInterface on its GUID. The runtime leaves base-interface members out of a
 * COM-visible interface's vtable, so the container, graphical-object, polyline and polygon members
 * are declared again here, in order, before the wire-specific members at the end.
 * ISchSignalHarness repeats the same sequence and adds one member after it. Each member's slot is
 * fixed by declaration order, so inserting or reordering members breaks native code compiled
 * against the current layout.
 */
namespace SCHInterfaces
{
using System;
using System.Runtime.InteropServices;


/// <summary>
/// The GUID identifies this interface to QueryInterface and differs from the one on
/// ISchSignalHarness, so the two are separate interfaces even where their members match.
/// InterfaceIsIUnknown means no IDispatch slots come before the declared members.
/// </summary>
[ComVisible(true)]
[Guid("C2802C32-C306-4880-B27D-DB1527F9F41B")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IWire : IBasicPolyline, IPolygon, IGraphicalObject, IBasicContainer
{
  /// <summary>
  /// UInt16 and Int32 are the same types as ushort and int, so these slots have the same signatures
  /// as the general-field members of ISchSignalHarness. UInt16 limits the value to 65535.
  /// </summary>
  void SetState_GeneralField(UInt16 argValue);

  void SetState_GeneralField2(UInt16 argValue);

  void SetState_LongGeneralField(Int32 argValue);

  void SetState_LongGeneralField2(Int32 argValue);

  /// <summary>
  /// The implementation receives a reference to the caller's graphical object rather than a copy,
  /// and null is sent as a null pointer.
  /// </summary>
  void SetState_GraphicalObjectField([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);

  /// <summary>
  /// I1 marshals each bool here as one byte, and both sides of the call must agree on that size,
  /// since a native BOOL or VARIANT_BOOL is wider.
  /// </summary>
  void SetState_IsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);

  void SetState_Text([In, MarshalAs(UnmanagedType.BStr)] String argValue);

  void SetState_TextForFindReplace([In, MarshalAs(UnmanagedType.BStr)] String argValue);

  void SetState_IndexInSheetForSave(Int32 argValue);

  void SetState_OwnerIndexForSave(Int32 argValue);

  void SetState_OwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);

  void SetState_IndexAtDeletion(Int32 argValue);

  /// <summary>
  /// The unique id string is passed in as a BSTR that lives only for the call, so the
  /// implementation has to copy the text if it keeps it.
  /// </summary>
  void SetState_UniqueId([In, MarshalAs(UnmanagedType.BStr)] String argS);

  Rt_Schematic.TObjectId GetState_ObjectId();

  /// <summary>
  /// Each container getter returns a COM interface pointer that the runtime wraps for managed use,
  /// and a null pointer becomes null.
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
  ISchParameter GetState_ParameterByName([In, MarshalAs(UnmanagedType.BStr)] String argName);

  Int32 GetState_ParameterCount();

  /// <summary>
  /// The returned BSTR becomes a managed string and is then freed, so ownership passes from the
  /// implementation to the marshaller on every call.
  /// </summary>
  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_ParameterString();

  UInt16 GetState_GeneralField();

  UInt16 GetState_GeneralField2();

  Int32 GetState_LongGeneralField();

  Int32 GetState_LongGeneralField2();

  [return: MarshalAs(UnmanagedType.Interface)]
  IGraphicalObject GetState_GraphicalObjectField();

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsAccessible();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_Text();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_TextForFindReplace();

  Int32 GetState_IndexInSheetForSave();

  Int32 GetState_OwnerIndexForSave();

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_OwnerIndexForSaveAdditionalList();

  Int32 GetState_IndexAtDeletion();

  [return: MarshalAs(UnmanagedType.Interface)]
  IGraphicalObject GetState_GraphicalContainer();

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IgnoreOnLoad();

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsEditable();

  void SetState_IgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_UniqueId();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_Handle();

  /// <summary>
  /// The three replicate slots take no arguments and each returns an IBasicContainer interface
  /// pointer, so whatever object they produce reaches the caller only through that return value.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer I_Replicate_SetOriginal();

  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer I_Replicate_ForgetOriginal();

  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer I_Replicate_TransferOriginal();

  void I_RestoreFromCopy([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);

  void I_CopyTo_ForgetOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

  void I_CopyTo_KeepOriginal([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

  Int32 I_IndexOfObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

  void AddContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

  void RemoveContainedObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

  void InsertObjectAt([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argi);

  void RestoreOriginal();

  [return: MarshalAs(UnmanagedType.I1)]
  bool IsContainedIn([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

  [return: MarshalAs(UnmanagedType.I1)]
  bool ContainsAsFieldObject([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

  void DeleteAll();

  void FreeAllContainedObjects();

  /// <summary>
  /// The object set is passed by address with [In], so the marshaller does not copy a changed value
  /// back when it marshals through a temporary. Callers should not rely on seeing the
  /// implementation's edits.
  /// </summary>
  void RemoveAndFreeChildObjects([In] ref Rt_Schematic.TObjectSet argObjectSet);

  void SetState_Default(Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);

  /// <summary>
  /// These two AddParameter overloads become two adjacent slots. The C# compiler selects one by its
  /// arguments, but native code sees two distinct methods, with the parameterless one first.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  ISchParameter AddParameter();

  [return: MarshalAs(UnmanagedType.Interface)]
  ISchParameter AddParameter(Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] String argName, [In, MarshalAs(UnmanagedType.BStr)] String argValue);

  void RemoveParameter([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);

  [return: MarshalAs(UnmanagedType.I1)]
  bool Import_FromUser();

  [return: MarshalAs(UnmanagedType.I1)]
  bool Import_FromUser_ReadOnly();

  void PreProcess_Import_FromUser();

  void PostProcess_Import_FromUser();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_IdentifierString();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_DescriptionString();

  /// <summary>
  /// Both increment strings go in as BSTRs and the leading-zero flag as a single byte. Nothing
  /// comes back, so any result shows only in the object's state.
  /// </summary>
  void IncrementString([In, MarshalAs(UnmanagedType.BStr)] String argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] String argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);

  void ResetUniqueIds();

  Int32 ObjectsCount();

  Int32 ObjectsCount_AllLevels();

  void MoveObjectToIndex([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, Int32 argIndex);

  void MoveObjectToEnd([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

  void MoveObjectToBeginning([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);

  void MoveObjectBehindReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

  void MoveObjectBeforeReference([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);

  void SetOwnerContainerForFieldObjects();

  /// <summary>
  /// The interface lists are passed as COM pointers, so the implementation works on the caller's
  /// list objects directly rather than on copies.
  /// </summary>
  void GetIteratedObjects(Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

  void AddAllToListForSave([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);

  void AddAllToListForSave_Additional([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);

  [return: MarshalAs(UnmanagedType.I1)]
  bool ObjectAttributesSame([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);

  /// <summary>
  /// The diff description is an in/out BSTR. The caller's text goes in, the implementation may free
  /// and replace it, and the replacement is converted back into the caller's string variable.
  /// </summary>
  Int32 ReportAttributesDifferences([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref String argDiffDescription);

  void ExportToDebug();

  void SetOwnerContainerFor([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);

  void BeforeRemoveAsContainedObject();

  [return: MarshalAs(UnmanagedType.Interface)]
  ISchDocument GetDocument();

  [return: MarshalAs(UnmanagedType.Interface)]
  ISchDocument GetOwnerDocumentExt();

  void CopyUniqueIds([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);

  void DestroyObject();

  [return: MarshalAs(UnmanagedType.Interface)]
  RT_SchDataModel.ISchDataContainer GetSchDataContainer();

  void SetIndexAtDeletion(Int32 argIndex);

  Int32 GetIndexAtDeletion();

  /// <summary>
  /// Locations here are passed by value in the representation rt_basic.TLocation defines, so that
  /// type's managed layout has to match the one the native side uses.
  /// </summary>
  rt_basic.TLocation GetState_Location();

  /// <summary>
  /// Colours are unsigned 32-bit values, and this interface does not define how their bits are
  /// arranged.
  /// </summary>
  UInt32 GetState_Color();

  UInt32 GetState_AreaColor();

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

  Int32 GetState_OwnerPartId();

  Byte GetState_OwnerPartDisplayMode();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_LiveHighlightValue();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_PopupString();

  RT_Workspace.TErrorKind GetState_ErrorKind();

  UInt32 GetState_ErrorColor();

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_DisplayError();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_ErrorString();

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_CompilationMasked();

  Byte GetState_SelectionMemoryFlags();

  /// <summary>
  /// Selection memory is addressed by an Int32 index in both the getter and the setter. The valid
  /// range is decided by the implementation, not by this declaration.
  /// </summary>
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_InSelectionMemory(Int32 argMemoryIndex);

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_EnableAddToHotSpots();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_ContextHelpTopicName();

  Int32 GetState_UnionIndex();

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_GraphicallyLocked();

  void SetState_Location(rt_basic.TLocation argLocation);

  void SetState_Color(UInt32 argColor);

  void SetState_AreaColor(UInt32 argColor);

  void SetState_Selection([MarshalAs(UnmanagedType.I1)] bool argB);

  void SetState_EnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

  void SetState_Disabled([MarshalAs(UnmanagedType.I1)] bool argB);

  void SetState_Dimmed([MarshalAs(UnmanagedType.I1)] bool argB);

  void SetState_Thickened([MarshalAs(UnmanagedType.I1)] bool argB);

  void SetState_OwnerPartId(Int32 argValue);

  void SetState_OwnerPartDisplayMode(Byte argValue);

  void SetState_LiveHighlightValue([MarshalAs(UnmanagedType.BStr)] String argValue);

  void SetState_ErrorKind(RT_Workspace.TErrorKind argValue);

  void SetState_ErrorColor(UInt32 argValue);

  void SetState_DisplayError([MarshalAs(UnmanagedType.I1)] bool argValue);

  void SetState_ErrorString([In, MarshalAs(UnmanagedType.BStr)] String argValue);

  void SetState_CompilationMasked([MarshalAs(UnmanagedType.I1)] bool argValue);

  void SetState_SelectionMemoryFlags(Byte argValue);

  void SetState_InSelectionMemory(Int32 argMemoryIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);

  void SetState_EnableAddToHotSpots([MarshalAs(UnmanagedType.I1)] bool argValue);

  void SetState_UnionIndex(Int32 argValue);

  void SetState_GraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue);

  [return: MarshalAs(UnmanagedType.I1)]
  bool ChangesEffectOwnerContainer();

  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_OwnDisableStatus();

  void SetState_xSizeySize();

  void SetEnableDraw([MarshalAs(UnmanagedType.I1)] bool argB);

  Basic.TCoordRect GetState_OwnBoundingRectangle();

  [return: MarshalAs(UnmanagedType.I1)]
  bool HasOwnBoundingRectangle();

  void GraphicallyInvalidate();

  [return: MarshalAs(UnmanagedType.BStr)]
  String GetState_LocationString();

  rt_basic.TLocation GetState_CenterLocation();

  void ResetErrorFields();

  /// <summary>
  /// The transform slots take plain Int32 coordinates or locations by value and return nothing, so
  /// their effect is visible only through later getters such as GetState_Location or
  /// GetState_Vertex.
  /// </summary>
  void RotateBy90(rt_basic.TLocation argCenter, Rt_Schematic.TRotationBy90 arg);

  void MoveByXY(Int32 argX, Int32 argY);

  void MoveToXY(Int32 argX, Int32 argY);

  void Mirror(rt_basic.TLocation argxis);

  [return: MarshalAs(UnmanagedType.I1)]
  bool SetState_FromParameters([MarshalAs(UnmanagedType.BStr)] String argParameters);

  void InitiatePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

  void FinalizePlacementProcess([In, MarshalAs(UnmanagedType.Interface)] IGraphicalObject argGraphicalObject);

  void SetState_SelectionFlag([MarshalAs(UnmanagedType.I1)] bool argB);

  void SetSelectionWithHitLocation([MarshalAs(UnmanagedType.I1)] bool argValue, rt_basic.TLocation argLocation);

  void ShiftPositionByXY(Int32 argX, Int32 argY);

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
  String GetHash();
  void PushOwnerContainer();
  [return: MarshalAs(UnmanagedType.I1)]
  bool PopOwnerContainer();
  /// <summary>
  /// The polyline and polygon members begin here and run through IsSuitableForOptimization,
  /// followed by the wire members. Their position after the graphical-object slots is part of the
  /// layout callers depend on.
  /// </summary>
  void SetState_LineWidth(Rt_Schematic.TSize argValue);
  void SetState_LineStyle(Rt_Schematic.TLineStyle argValue);
  void SetState_IsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);
  void SetState_Transparent([MarshalAs(UnmanagedType.I1)] bool argValue);
  void SetState_SelectedVertexIndex(Int32 argValue);
  void SetState_Vertex(Int32 argi, rt_basic.TLocation argLocation);
  void SetState_VerticesCount(Int32 argValue);
  Rt_Schematic.TSize GetState_LineWidth();
  Rt_Schematic.TLineStyle GetState_LineStyle();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsSolid();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_Transparent();
  Int32 GetState_SelectedVertexIndex();
  rt_basic.TLocation GetState_Vertex(Int32 argi);
  Int32 GetState_VerticesCount();
  Int32 GetState_SelectedVertexIndex2();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsEditing();
  void SetState_IsEditing([MarshalAs(UnmanagedType.I1)] bool argState);
  [return: MarshalAs(UnmanagedType.I1)]
  bool InsertVertex(Int32 argIndex);
  /// <summary>
  /// argIndex is an in/out Int32. The caller's value is read on entry, and the implementation can
  /// overwrite it with another index before returning.
  /// </summary>
  [return: MarshalAs(UnmanagedType.I1)]
  bool RemoveVertex(ref Int32 argIndex);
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
  /// <summary>
  /// Both hit tests return their result as an Int32 and take all their arguments by value.
  /// </summary>
  Int32 GetState_HitSegment(rt_basic.TLocation argHitLocation, Int32 argTolerance);
  Int32 GetState_HitVertex(rt_basic.TLocation argHitLocation, Int32 argHitSegment);
  [return: MarshalAs(UnmanagedType.I1)]
  bool Import_FromUser_Vertex(Int32 argVertexIndex);
  [return: MarshalAs(UnmanagedType.I1)]
  bool Import_FromUser_VertexReadOnly();
  void SynchronizeLocationCountFromInner();
  void SynchronizeLocationCountToInner();
  [return: MarshalAs(UnmanagedType.I1)]
  bool IsSuitableForOptimization();
  /// <summary>
  /// The wire-specific members form the last group. New members have to be appended after
  /// SetState_UnderlineColorForDrawing so that existing slots stay where native callers expect
  /// them.
  /// </summary>
  void SetState_AutoWire([MarshalAs(UnmanagedType.I1)] bool argValue);
  void SetState_EditingEndPoint([MarshalAs(UnmanagedType.I1)] bool argValue);
  void SetState_UnderlineColor(UInt32 argValue);
  void SetState_CompilationMaskedSegment(Int32 argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_AutoWire();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_EditingEndPoint();
  /// <summary>
  /// The cross-overs array comes back as a COM interface pointer wrapped for managed use, and a
  /// null pointer arrives as null.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  ICrossOversArray GetState_CrossOversArray();
  UInt32 GetState_UnderlineColor();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_CompilationMaskedSegment(Int32 argIndex);
  void OrderCrossOverArray();
  void ResetCompilationMaskedSegments();
  UInt32 GetState_UnderlineColorForDrawing();
  void SetState_UnderlineColorForDrawing(UInt32 argValue);
}
}
