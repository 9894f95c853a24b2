/*
 * Stores a callable as two pointers, Code and Data, in the shape of a method pointer plus its self
 * argument. The handler constructor wraps a parameterless handler in a delegate, keeps it alive
 * with a GCHandle and stores its function pointer. Invoke turns Code back into a delegate and
 * passes Data as self.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_ClientServerInterface {

public struct TInstallationChangeHandlerMethod {
  public static readonly TInstallationChangeHandlerMethod Zero = new TInstallationChangeHandlerMethod(IntPtr.Zero, IntPtr.Zero);

  public IntPtr Code;
  public IntPtr Data;

  public TInstallationChangeHandlerMethod(IntPtr code, IntPtr data) {
    Code = code;
    Data = data;
  }

  public TInstallationChangeHandlerMethod(TInstallationChangeHandler method) {
    MethodDelegate methodDelegate = CreateMethodDelegate(method);
    // Kept alive for the process lifetime, since native code may call it at any time.
    GCHandle.Alloc(methodDelegate);
    Code = Marshal.GetFunctionPointerForDelegate(methodDelegate);
    Data = IntPtr.Zero;
  }

  public void Invoke() {
    // Requires Allocated() to be true, since Code is turned back into a delegate.
    MethodDelegate methodDelegate = (MethodDelegate)Marshal.GetDelegateForFunctionPointer(Code, typeof(MethodDelegate));
    methodDelegate(Data);
  }

  /// <summary>
  /// Checks only Code, because Data is zero for every instance built from a handler.
  /// </summary>
  public bool Allocated() {
    return Code != IntPtr.Zero;
  }

  private static MethodDelegate CreateMethodDelegate(TInstallationChangeHandler method) {
    // The self pointer is ignored because the wrapped handler takes no arguments.
    return delegate (IntPtr self) {
      method();
    };
  }

  private delegate void MethodDelegate([In] IntPtr self);
}

}
