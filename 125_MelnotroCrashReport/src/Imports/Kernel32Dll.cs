/*
 * Looks up an exported function in a loaded module and wraps it as a typed delegate. When the name
 * is not exported it returns default(T), which is null for delegate types.
 */
using System;
using System.Runtime.InteropServices;

namespace Melnotro.CrashReport.Imports
{
  internal class Kernel32Dll
  {
    [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true, CharSet = CharSet.Ansi)]
    public static extern IntPtr GetProcedureAddress(IntPtr moduleHandle, string name);

    public static T GetProcedureDelegate<T>(IntPtr moduleHandle, string name)
    {
      var address = GetProcedureAddress(moduleHandle, name);
      return address == IntPtr.Zero ? default(T) : Marshal.GetDelegateForFunctionPointer<T>(address);
    }
  }
}
