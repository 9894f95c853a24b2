/*
 * Describes a footprint as a COM-visible scene object that also carries library data: item and
 * revision identifiers, library name, description, name and vault GUID. It also holds the 3D
 * bodies and pins it owns. The first group of members repeats those of its base interfaces, and
 * the rest are specific to a footprint. Bodies and pins are read as a count plus an indexed getter
 * and are appended with AddBody and AddPin, which each return an int.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

[Guid("E2F085AC-DA5A-4601-AED1-7AE10F67B902")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_FootprintDataModel : IMBA_SceneObjectDataModel, IMBA_CoreObjectDataModel
{
  //RO
  RT_MBA.Types.TMBAObjectKind GetObjectKind();
  /// <summary>
  /// Base-interface members are declared again here, in order, because the COM vtable for an
  /// IUnknown-derived interface lists only the members that the interface itself declares.
  /// </summary>
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_DocumentDataModel GetDocument();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ParameterList GetParameters();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_SceneObjectDataModel GetParent();
  F3Dutils.TMat4 GetTransform();
  F3Dutils.TVec3 GetPivotPoint();
  F3Dutils.TVec4 GetColorMult();
  /// <summary>
  /// The bool is marshaled as a single byte rather than a four-byte Win32 BOOL, so unmanaged code
  /// must use a one-byte type.
  /// </summary>
  [return: MarshalAs (UnmanagedType.I1)]
  bool GetVisible();
  //WO
  void SetParent([In, MarshalAs (UnmanagedType.Interface)] IMBA_SceneObjectDataModel argValue);
  void SetTransform([In] F3Dutils.TMat4 argValue);
  void SetPivotPoint([In] F3Dutils.TVec3 argValue);
  void SetColorMult([In] F3Dutils.TVec4 argValue);
  void SetVisible([In, MarshalAs (UnmanagedType.I1)] bool argValue);
  F3Dutils.TMat4 GetAbsTransform();
  int GetChildCount();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_SceneObjectDataModel GetChild(int argIndex);
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_SceneObjectIterator GetCollection([In, MarshalAs (UnmanagedType.Interface)] IMBA_SceneObjectFilter argFilter);
  int AddChild([In, MarshalAs (UnmanagedType.Interface)] IMBA_SceneObjectDataModel argChild);
  int IndexOf([In, MarshalAs (UnmanagedType.Interface)] IMBA_SceneObjectDataModel argChild);
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_PartItemDataModel AsPartItemDataModel();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetItemGUID();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetItemRevisionGUID();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetLibraryName();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetDescription();
  int GetBodyCount();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_Body3DDataModel GetBody(int argIndex);
  int GetPinCount();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_PinDataModel GetPin(int argIndex);
  //WO
  void SetItemGUID([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  void SetItemRevisionGUID([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  void SetLibraryName([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  void SetDescription([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  int AddBody([In, MarshalAs (UnmanagedType.Interface)] IMBA_Body3DDataModel argBody);
  int AddPin([In, MarshalAs (UnmanagedType.Interface)] IMBA_PinDataModel argPin);
  /// <summary>
  /// GetName, SetName and the vault GUID pair come after the pin members, and moving them would
  /// shift their vtable slots.
  /// </summary>
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetName();
  //WO
  void SetName([In, MarshalAs (UnmanagedType.BStr)] string argName);
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetVaultGUID();
  //WO
  void SetVaultGUID([In, MarshalAs (UnmanagedType.BStr)] string argValue);
}
