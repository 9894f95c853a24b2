/*
 * COM interface, identified by its GUID, that reads and writes one silent-mode flag, passed as a
 * one-byte boolean.
 */
namespace RT_Workspace
{
  using System;
  using System.Runtime.InteropServices;

  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("BDDB0A42-500C-403B-B42A-E269AD8B68AA")]
  public interface ISilentSupport
  {
    [return: MarshalAs(UnmanagedType.I1)]
     bool GetSilentMode();

    void SetSilentMode([In, MarshalAs(UnmanagedType.I1)] bool argValue);
 }
}
