/*
 * Declares the COM contract for a via-dragging interactive process, exposing its process id,
 * BeginUpdate and EndUpdate, its board and its routing options page.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("5C571ED9-DD48-449A-BB30-0EB3591A9717")]
  public interface IPCB_ViaDraggingProcess : IPCB_InteractiveProcess, RT_InteractiveProcess.IInteractiveProcess
  {
    /// <summary>
    /// The new modifier hides the inherited member so that it also gets a slot in this interface's
    /// own vtable.
    /// </summary>
    new RT_InteractiveProcess.TInteractiveProcessId GetState_ProcessId();

    void BeginUpdate();

    void EndUpdate();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board GetState_Board();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_RoutingOptionsPage GetRoutingOptions();
  }
}
