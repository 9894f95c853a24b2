/*
 * COM iterator whose First and Next methods each return an IPCB_Primitive interface pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [Guid("11444212-2E63-4D6D-904B-71DC1746374F")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface IPCB_AccordinGraphicIterator
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive First();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Primitive Next();
  }
}
