/*
 * Declares a COM-visible, IUnknown-based contract whose single method receives the root ITOCNode
 * of a tree.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_Outputs
{
  [Guid("2EEFF684-9685-495E-977A-8F500B11159D")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [ComVisible(true)]
  public interface ITOCGenerator
  {
    void GenerateTOC([In, MarshalAs(UnmanagedType.Interface)] ITOCNode argRoot);
  }
}
