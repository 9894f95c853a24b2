/*
 * Describes a read-only list of parameters, walked by taking the count and then fetching each
 * entry by index.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

[Guid("19E33072-937A-4EF4-A1A2-5C6BF68213D3")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_ParameterList
{
  int GetCount();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_Parameter GetByIndex(int argIndex);
}
