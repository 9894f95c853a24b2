/*
 * Describes a pad as a COM scene object. Every member repeats those of the scene and core object
 * interfaces: kind, document, parameters, parent link, local transform, pivot, color multiplier,
 * visibility, children, and conversion to a part item. It adds nothing specific to pads.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The interface derives only from IUnknown, so this repeated list is what defines its vtable, and
/// its order must match what unmanaged callers expect.
/// </summary>
[Guid("888D4DC6-2954-40F0-99E5-D83741466EB7")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_PadDataModel : IMBA_SceneObjectDataModel, IMBA_CoreObjectDataModel
{
  //RO
  RT_MBA.Types.TMBAObjectKind GetObjectKind();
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
  /// Visibility crosses the COM boundary as a one-byte boolean.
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
}
