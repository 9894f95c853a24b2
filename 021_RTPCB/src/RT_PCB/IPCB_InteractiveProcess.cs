/*
 * Declares the base COM contract for interactive PCB processes: a process id, an update pair and
 * the board, which is returned as a COM interface reference.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
   [ComVisible(true)]
   [Guid("65B2EF77-D3BC-4997-98FE-6EF88BBA8D73")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_InteractiveProcess : RT_InteractiveProcess.IInteractiveProcess
   {
      // Methods:
      RT_InteractiveProcess.TInteractiveProcessId GetState_ProcessId();
      void BeginUpdate();
      void EndUpdate();

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_Board GetState_Board();
   }
}
