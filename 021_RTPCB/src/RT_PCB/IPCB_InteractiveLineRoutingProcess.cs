/*
 * Declares the COM contract for an interactive line routing process. It repeats the four
 * IPCB_InteractiveProcess members first to keep their vtable slots, then exposes the keep-out
 * placing flag, the current layer and the line width, with the width crossing as a 32-bit int.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
   [ComVisible(true)]
   [Guid("8C29C6EF-9BC7-40AC-8CCD-E53C9C76A9B2")]
   [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_InteractiveLineRoutingProcess : IPCB_InteractiveProcess, RT_InteractiveProcess.IInteractiveProcess
   {
      // Methods:
      RT_InteractiveProcess.TInteractiveProcessId GetState_ProcessId();
      void BeginUpdate();
      void EndUpdate();

      [return: MarshalAs(UnmanagedType.Interface)]
      IPCB_Board GetState_Board();

      [return: MarshalAs(UnmanagedType.I1)]
      bool GetState_PlacingKeepOuts();

      Basic.TV7_Layer GetState_CurrentLayer();

      [return: MarshalAs(UnmanagedType.I4)]
      int GetState_LineWidth();

      void SetState_CurrentLayer([In] Basic.TV7_Layer argValue);
      void SetState_LineWidth([MarshalAs(UnmanagedType.I4)] int argValue);
   }
}
