/*
 * Declares a two-slot IUnknown COM interface whose slot order, not names, decides which method
 * runs.
 */
using System;
using System.Runtime.InteropServices;
namespace RT_PCB
{
  [Guid("E98E3ADB-D5E3-411B-990C-57C1713C3596")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IPCB_LettersCache
  {
    IntPtr I_ObjectAddress();
    void DoNotUse_PlotText_1();
  }
}
