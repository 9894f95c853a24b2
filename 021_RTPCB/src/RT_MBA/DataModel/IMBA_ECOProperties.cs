/*
 * Describes a COM interface with three text properties: a unique ID, a source unique ID and a
 * designator. Each has a getter and a matching setter, and all strings cross the COM boundary as
 * BSTRs.
 */
namespace RT_MBA.DataModel;

using System;
using System.Runtime.InteropServices;

[Guid("214A5308-7B0B-4CDF-8B7C-76EDE91AB8CB")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IMBA_ECOProperties
{
  //RO
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetUniqueID();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetSourceUniqueID();
  [return: MarshalAs (UnmanagedType.BStr)]
  string GetDesignator();
  //WO
  void SetUniqueID([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  void SetSourceUniqueID([In, MarshalAs (UnmanagedType.BStr)] string argValue);
  void SetDesignator([In, MarshalAs (UnmanagedType.BStr)] string argValue);
}
