/*
 * Describes one read-only named parameter whose name and value are both returned as BSTR strings.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

[Guid("F882FC31-B0F6-4AF2-B287-0368052B7636")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_Parameter
{
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetName();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetValue();
}
