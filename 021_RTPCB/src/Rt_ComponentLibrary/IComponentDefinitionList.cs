/*
 * Declares an IUnknown-based COM list of component definitions: Add accepts any IAbstractItem and
 * returns an int, while Get returns entries typed as IComponentDefinition.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
  [ComVisible(true)]
  [Guid("29BD44CE-6753-4B66-87AA-8C7A0663D2E7")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IComponentDefinitionList : IAbstractObjectList, IAbstractObject
  {
    IntPtr I_ObjectAddress();

    int Count();

    int Add([MarshalAs(UnmanagedType.Interface)] IAbstractItem argItem);

    [return: MarshalAs(UnmanagedType.Interface)]
    IComponentDefinition Get(int argI);
  }
}
