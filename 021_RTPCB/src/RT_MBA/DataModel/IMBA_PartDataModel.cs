/*
 * Describes a part as a core data model with ECO properties, a document path and title, a part
 * type, a component list, a part ID, a parent document path and a source project file name.
 * Strings cross the boundary as BSTRs, and the components come back as an IMBA_ArrayList.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;

[Guid("0CC4D541-920A-4D2F-B02F-8FC9B8AC942D")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_PartDataModel : IMBA_CoreObjectDataModel
{
  //RO
  TMBAObjectKind GetObjectKind();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_DocumentDataModel GetDocument();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ParameterList GetParameters();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ECOProperties GetECOProperties();
  //RO
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetDocumentPath();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetTitle();
  void SetDocumentPath([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  void SetTitle([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  /// <summary>
  /// GetPartType has no setter in this interface.
  /// </summary>
  TMBAPartType GetPartType();
  //RO
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ArrayList GetComponents();
  /// <summary>
  /// GetPartID also has no matching setter.
  /// </summary>
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetPartID();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetParentDocumentPath();
  //WO
  void SetParentDocumentPath([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetSourceProjectFileName();
  //WO
  void SetSourceProjectFileName([In, MarshalAs (UnmanagedType.BStr)] string argValue);
}
