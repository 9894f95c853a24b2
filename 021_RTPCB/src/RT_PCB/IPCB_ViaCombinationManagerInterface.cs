/*
 * Declares a COM contract over a list of routing via stacks, read by count and index. It also
 * tracks a current stack that can be read, set, or stepped with NextStack and PrevStack.
 */
using System.Runtime.InteropServices;

namespace RT_PCB
{
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  [Guid("993F4C30-D23B-4A33-AB57-BCE3B6A7E510")]
  public interface IPCB_ViaCombinationManagerInterface
  {
    int GetState_ViaStackCount();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_RoutingViaStackInfo GetState_ViaStack(int argIndex);

    void NextStack();

    void PrevStack();

    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_RoutingViaStackInfo GetState_CurrentStack();

    void SetState_CurrentStack([In] [MarshalAs(UnmanagedType.Interface)] IPCB_RoutingViaStackInfo argStack);
  }
}
