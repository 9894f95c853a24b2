/*
 * Declares a second IUnknown-based COM interface with its own GUID, holding one state query for
 * document options. The query uses the same parameter, flag, caption and image arguments as the
 * first handler's GetState_ methods.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Rt_ComponentLibrary
{
  [ComVisible(true)]
  [Guid("764D0963-9C8F-4BF1-8099-4852E77AF713")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IComponentLibraryCommandHandler2
  {
    void GetState_DocumentOptions([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters, [MarshalAs(UnmanagedType.Bool)] ref bool argEnabled, [MarshalAs(UnmanagedType.Bool)] ref bool argChecked, [MarshalAs(UnmanagedType.Bool)] ref bool argVisible, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argCaption, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argImage);
  }
}
