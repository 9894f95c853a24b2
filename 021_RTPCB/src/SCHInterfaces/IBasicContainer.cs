/*
 * Declares a COM-visible, IUnknown-based interface through which managed and unmanaged code call
 * the same container objects. It groups paired GetState_/SetState_ accessors, methods that take or
 * return other IBasicContainer instances, and parameter, list and document accessors. Nothing here
 * holds state or runs code. The attributes fix how each argument crosses the boundary, and the
 * declaration order fixes each method's vtable slot, so callers on both sides depend on both
 * staying exactly as written.
 */
using System;
using System.Runtime.InteropServices;
namespace SCHInterfaces
{
 /// <summary>
 /// The Guid is the interface ID that QueryInterface matches. InterfaceIsIUnknown exposes no
 /// IDispatch, so clients can only make early-bound calls through vtable slots, never calls by
 /// name. Changing the ID, reordering members or inserting one mid-list breaks already-built
 /// callers.
 /// </summary>
 [Guid("4AB6FF85-A596-46D2-AF30-C0C16DF1A952"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
 public interface IBasicContainer
 {
  /// <summary>
  /// ushort crosses the boundary as an unsigned 16-bit value and int as a signed 32-bit value, with
  /// no conversion on either side.
  /// </summary>
  void SetState_GeneralField (ushort argValue);
  void SetState_GeneralField2 (ushort argValue);
  void SetState_LongGeneralField (int argValue);
  void SetState_LongGeneralField2 (int argValue);
  void SetState_GraphicalObjectField ([MarshalAs(UnmanagedType.Interface)] IGraphicalObject argValue);
  /// <summary>
  /// UnmanagedType.I1 sends bool as one byte, zero for false and nonzero for true, instead of the
  /// default four-byte Win32 BOOL. The native side must read the same width, or neighbouring stack
  /// data is misread.
  /// </summary>
  void SetState_IsAccessible ([MarshalAs(UnmanagedType.I1)] bool argValue);
  /// <summary>
  /// The string goes across as a BSTR marked [In], so it is copied in only. Any change the callee
  /// makes to it is never copied back.
  /// </summary>
  void SetState_Text ([In, MarshalAs(UnmanagedType.BStr)] string argValue);
  void SetState_TextForFindReplace ([In, MarshalAs(UnmanagedType.BStr)] string argValue);
  void SetState_IndexInSheetForSave (int argValue);
  void SetState_OwnerIndexForSave (int argValue);
  void SetState_OwnerIndexForSaveAdditionalList ([MarshalAs(UnmanagedType.I1)] bool argValue);
  void SetState_IndexAtDeletion (int argValue);
  void SetState_UniqueId ([In, MarshalAs(UnmanagedType.BStr)] string argS);
  /// <summary>
  /// The struct returns by value without a MarshalAs, so its layout in Rt_Schematic must match the
  /// native definition field for field.
  /// </summary>
  Rt_Schematic.TObjectId GetState_ObjectId ();
  /// <summary>
  /// Each [return: MarshalAs] applies only to the return value of the declaration that follows it.
  /// Here the result comes back as a COM interface pointer.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer GetState_Original ();
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer GetState_Container ();
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer GetState_OriginalContainer ();
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer GetState_TopMostContainer ();
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer GetState_OriginalTopMostContainer ();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsInContainer ();
  [return: MarshalAs(UnmanagedType.Interface)]
  ISchParameter GetState_ParameterByName ([In, MarshalAs(UnmanagedType.BStr)] string argName);
  int GetState_ParameterCount ();
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_ParameterString ();
  ushort GetState_GeneralField ();
  ushort GetState_GeneralField2 ();
  int GetState_LongGeneralField ();
  int GetState_LongGeneralField2 ();
  [return: MarshalAs(UnmanagedType.Interface)]
  IGraphicalObject GetState_GraphicalObjectField ();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsAccessible ();
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_Text ();
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_TextForFindReplace ();
  int GetState_IndexInSheetForSave ();
  int GetState_OwnerIndexForSave ();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_OwnerIndexForSaveAdditionalList ();
  int GetState_IndexAtDeletion ();
  [return: MarshalAs(UnmanagedType.Interface)]
  IGraphicalObject GetState_GraphicalContainer ();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IgnoreOnLoad ();
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsEditable ();
  void SetState_IgnoreOnLoad ([MarshalAs(UnmanagedType.I1)] bool argValue);
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_UniqueId ();
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_Handle ();
  /// <summary>
  /// These three methods have identical signatures, and a caller tells them apart only by slot
  /// position. Swapping two of them would silently call the wrong one.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer I_Replicate_SetOriginal ();
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer I_Replicate_ForgetOriginal ();
  [return: MarshalAs(UnmanagedType.Interface)]
  IBasicContainer I_Replicate_TransferOriginal ();
  void I_RestoreFromCopy ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argCopyContainer);
  void I_CopyTo_ForgetOriginal ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
  void I_CopyTo_KeepOriginal ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
  int I_IndexOfObject ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void AddContainedObject ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void RemoveContainedObject ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void InsertObjectAt ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argi);
  void RestoreOriginal ();
  [return: MarshalAs(UnmanagedType.I1)]
  bool IsContainedIn ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  [return: MarshalAs(UnmanagedType.I1)]
  bool ContainsAsFieldObject ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void DeleteAll ();
  void FreeAllContainedObjects ();
  /// <summary>
  /// The struct is passed by reference, so the callee gets a pointer. [In] limits marshaling to the
  /// inbound direction for any copy made.
  /// </summary>
  void RemoveAndFreeChildObjects ([In] ref Rt_Schematic.TObjectSet argObjectSet);
  void SetState_Default (Rt_Schematic.TUnitSystem argUnit, [MarshalAs(UnmanagedType.I1)] bool argIsNewObject, [MarshalAs(UnmanagedType.I1)] bool argByDataObject);
  [return: MarshalAs(UnmanagedType.Interface)]
  ISchParameter AddParameter ();
  /// <summary>
  /// COM has no overloading, so the two AddParameter methods occupy consecutive slots with the
  /// parameterless one first. Type library export gives the second a decorated name.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  ISchParameter AddParameter (Rt_Schematic.TParameterType argParamType, [In, MarshalAs(UnmanagedType.BStr)] string argName, [In, MarshalAs(UnmanagedType.BStr)] string argValue);
  void RemoveParameter ([In, MarshalAs(UnmanagedType.Interface)] ISchParameter argParameter);
  [return: MarshalAs(UnmanagedType.I1)]
  bool Import_FromUser ();
  [return: MarshalAs(UnmanagedType.I1)]
  bool Import_FromUser_ReadOnly ();
  void PreProcess_Import_FromUser ();
  void PostProcess_Import_FromUser ();
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_IdentifierString ();
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_DescriptionString ();
  /// <summary>
  /// Both strings are in-only BSTRs. The bool still needs its I1 attribute even though it has no
  /// [In].
  /// </summary>
  void IncrementString ([In, MarshalAs(UnmanagedType.BStr)] string argIncStringA, [In, MarshalAs(UnmanagedType.BStr)] string argIncStringB, [MarshalAs(UnmanagedType.I1)] bool argRemoveLeadingZero);
  void ResetUniqueIds ();
  int ObjectsCount ();
  int ObjectsCount_AllLevels ();
  void MoveObjectToIndex ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject, int argIndex);
  void MoveObjectToEnd ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void MoveObjectToBeginning ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObject);
  void MoveObjectBehindReference ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
  void MoveObjectBeforeReference ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argObjectToMove, [In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argReferenceObject);
  void SetOwnerContainerForFieldObjects ();
  /// <summary>
  /// The list crosses as an interface pointer, not a copy. Changes the callee makes through it act
  /// on the caller's own list object.
  /// </summary>
  void GetIteratedObjects (Rt_Schematic.TIterationDepth argIterationDepth, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
  void AddAllToListForSave ([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argOldObjectsList, [MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argNewObjectsList);
  void AddAllToListForSave_Additional ([MarshalAs(UnmanagedType.Interface)] RT_SafeInterfaceList.ISafeInterfaceList argList);
  [return: MarshalAs(UnmanagedType.I1)]
  bool ObjectAttributesSame ([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [In, MarshalAs(UnmanagedType.I1)] bool argSkipServerParameters);
  /// <summary>
  /// ref with BStr marshals the string both ways: the caller's text goes in, and whatever BSTR the
  /// callee leaves is copied back into the caller's variable.
  /// </summary>
  int ReportAttributesDifferences ([MarshalAs(UnmanagedType.Interface)] IBasicContainer argG, [MarshalAs(UnmanagedType.I1)] bool argIgnoreSpatialAttributes, [MarshalAs(UnmanagedType.BStr)] ref string argDiffDescription);
  void ExportToDebug ();
  void SetOwnerContainerFor ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argContainer);
  void BeforeRemoveAsContainedObject ();
  [return: MarshalAs(UnmanagedType.Interface)]
  ISchDocument GetDocument ();
  [return: MarshalAs(UnmanagedType.Interface)]
  ISchDocument GetOwnerDocumentExt ();
  void CopyUniqueIds ([In, MarshalAs(UnmanagedType.Interface)] IBasicContainer argSourceContainer);
  void DestroyObject ();
  [return: MarshalAs(UnmanagedType.Interface)]
  RT_SchDataModel.ISchDataContainer GetSchDataContainer ();
  void SetIndexAtDeletion (int argIndex);
  /// <summary>
  /// This is the last vtable slot. New members added below it leave every earlier slot, and
  /// existing callers, unaffected.
  /// </summary>
  int GetIndexAtDeletion ();
 }
}
