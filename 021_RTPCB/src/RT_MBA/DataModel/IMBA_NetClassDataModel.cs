/*
 * Describes a net class as a core data model that holds a list of nets. The nets are read through
 * a count and an indexed getter, and AddNet appends one and returns an int.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

[Guid("F1AAD030-7745-4A1E-B3B6-4289531CCF5D")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_NetClassDataModel : IMBA_CoreObjectDataModel
{
  //RO
  RT_MBA.Types.TMBAObjectKind GetObjectKind();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_DocumentDataModel GetDocument();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ParameterList GetParameters();
  int GetNetCount();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_NetDataModel GetNet(int argIndex);
  int AddNet([In, MarshalAs (UnmanagedType.Interface)] IMBA_NetDataModel argNet);
}
