/*
 * Describes a mate between two objects named by string. It carries a mate ID, a mate type, an
 * orientation, integer X, Y and Z offsets and a double rotation, each as a getter and setter pair.
 * The core object members come first so that they keep their vtable slots.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;

[Guid("66842EFE-40EB-449C-80BE-5F81B226FEBC")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_Mate : IMBA_CoreObjectDataModel
{
  //RO
  TMBAObjectKind GetObjectKind();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_DocumentDataModel GetDocument();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ParameterList GetParameters();
  /// <summary>
  /// Offsets are whole numbers while the rotation is a double, so fractional offsets cannot be
  /// stored.
  /// </summary>
  int GetMateID();
  //WO
  void SetMateID([In] int argMateID);
  //RO
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetObject1Name();
  //WO
  void SetObject1Name([In, MarshalAs (UnmanagedType.BStr)] string argObject1Name);
  //RO
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetObject2Name();
  //WO
  void SetObject2Name([In, MarshalAs (UnmanagedType.BStr)] string argObject2Name);
  //RO
  TMBAMateType GetMateType();
  //WO
  void SetMateType([In] TMBAMateType argMateType);
  //RO
  int GetXOffset();
  //WO
  void SetXOffset([In] int argXOffset);
  //RO
  int GetYOffset();
  //WO
  void SetYOffset([In] int argYOffset);
  //RO
  int GetZOffset();
  //WO
  void SetZOffset([In] int argZOffset);
  //RO
  TMBAMateOrientation GetMateOrientation();
  //WO
  void SetMateOrientation([In] TMBAMateOrientation argMateOrientation);
  //RO
  double GetRotation();
  //WO
  void SetRotation([In] double argRotation);
}
