/*
 * COM interface pairing name/value parameter editing with two argument-free generate calls, so any
 * input those calls use cannot come through their own arguments.
 */
namespace RT_Workspace
{
  using System;
  using System.Runtime.InteropServices;

  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("C7751042-F4B3-4B5D-9A79-A8988DD02AF9")]
  public interface ISymbolGenerator
  {
    void DM_ClearParameters();

    void DM_AddParameter([MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argValue);

    void DM_GenerateComponent();

    void DM_GenerateComponentFromUser();
  }
}
