/*
 * Describes a net that, in this interface, has only the core object members: its kind, owning
 * document and parameter list.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;
using RT_MBA.Types;

[Guid("293A81F0-2886-4C59-ABEE-CB9BF5E63745")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_NetDataModel : IMBA_CoreObjectDataModel
{
  //RO
  TMBAObjectKind GetObjectKind();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_DocumentDataModel GetDocument();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_ParameterList GetParameters();
}
