/*
 * Describes a physical connection as a core data model that carries ECO properties, a net name and
 * a list of pin mappings. The mappings are read by count and index and appended with
 * AddPinMapping.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

[Guid("A4994311-A307-46B2-97B4-058692099A3F")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_PhysicalConnectionDataModel : IMBA_CoreObjectDataModel
{
  //RO
  RT_MBA.Types.TMBAObjectKind GetObjectKind();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_DocumentDataModel GetDocument();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ParameterList GetParameters();
  int GetPinMappingCount();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_PinMappingDataModel GetPinMapping(int argIndex);
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetNetName();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ECOProperties GetECOProperties();
  //WO
  void SetNetName([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  /// <summary>
  /// This AddPinMapping takes a mapping object, whereas the document builder's AddPinMapping takes
  /// only Guids.
  /// </summary>
  int AddPinMapping([In, MarshalAs (UnmanagedType.Interface)] IMBA_PinMappingDataModel argPinMapping);
}
