/*
 * Declares GetGuiResources and its two flags, which count the GDI and USER handles held by a
 * process.
 */
using System;
using System.Runtime.InteropServices;

namespace Melnotro.CrashReport.Imports
{
  internal class User32Dll
  {
    public const string DllName = "user32.dll";

    public const int GR_GDIOBJECTS = 0;
    public const int GR_USEROBJECTS = 1;

    [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
    public static extern int GetGuiResources(IntPtr hProcess, int uiFlags);
  }
}
