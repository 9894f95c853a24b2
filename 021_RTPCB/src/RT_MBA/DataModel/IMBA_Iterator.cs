/*
 * Describes a COM iterator over core data model objects. Next returns a flag and passes the item
 * back through an out parameter, callers can instead pair MoveNext with GetCurrent, and Reset
 * restarts the walk.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

[Guid("5D4E0DB5-50CB-49D4-B15F-D55865F83EC0")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_Iterator
{
  void Reset();
  [return: MarshalAs (UnmanagedType.I1)]
  bool Next([MarshalAs (UnmanagedType.Interface)] out IMBA_CoreObjectDataModel argItem);
  [return: MarshalAs (UnmanagedType.I1)]
  bool MoveNext();
  [return: MarshalAs (UnmanagedType.Interface)]
  IMBA_CoreObjectDataModel GetCurrent();
}
