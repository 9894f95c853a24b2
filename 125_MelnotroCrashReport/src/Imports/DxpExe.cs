/*
 * Binds managed delegates to functions exported by the process's own main executable. The static
 * constructor looks up each export by name in the main module once, and any name it cannot find
 * leaves its field null. Each public wrapper then falls back quietly when its export is missing:
 * actions do nothing, the Is queries return false, and the Get methods return empty strings and a
 * zero address. All exports use stdcall and pass strings as BSTRs, and they hand results back
 * through out parameters rather than return values.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Melnotro.CrashReport.Imports
{
  internal static class DxpExe
  {
    /// <summary>
    /// Stores the message and the full report text; the crash reporter passes IntPtr.Zero as the
    /// address.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void ClientApiSetErrorInfoDelegate(
      [MarshalAs(UnmanagedType.BStr)] string errorMsg,
      [MarshalAs(UnmanagedType.BStr)] string errorReport,
      IntPtr errorAddr);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void ClientApiHandleExceptionDelegate([MarshalAs(UnmanagedType.BStr)] string message);

    /// <summary>
    /// The native side writes the flag through a pointer instead of returning it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void ClientApiIsErrorInfoSetDelegate(out bool result);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void ClientApiGetLastErrorInfoDelegate(
      [MarshalAs(UnmanagedType.BStr)] out string errorMessage,
      [MarshalAs(UnmanagedType.BStr)] out string errorStackTrace,
      out IntPtr errorAddress);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void ClientApiIsExternalErrorSetDelegate(out bool result);

    [UnmanagedFunctionPointer(CallingConvention.StdCall)]
    private delegate void ClientApiGetExternalErrorInfoDelegate(
      [MarshalAs(UnmanagedType.BStr)] out string errorStackTrace);

    /// <summary>
    /// Assigned once in the static constructor; each stays null when the main module is unavailable
    /// or the export is absent.
    /// </summary>
    private static readonly ClientApiSetErrorInfoDelegate SetErrorInfoDelegate;
    private static readonly ClientApiHandleExceptionDelegate HandleExceptionDelegate;
    private static readonly ClientApiIsErrorInfoSetDelegate IsErrorInfoSet;
    private static readonly ClientApiGetLastErrorInfoDelegate GetLastErrorInfo;
    private static readonly ClientApiIsExternalErrorSetDelegate IsExternalErrorSet;
    private static readonly ClientApiGetExternalErrorInfoDelegate GetExternalErrorInfo;

    static DxpExe()
    {
      var processModule = Process.GetCurrentProcess().MainModule;
      // With no main module, every delegate stays null and every wrapper uses its fallback.
      if (processModule == null)
      {
        return;
      }

      // A loaded module's base address is its module handle, so it can go straight to
      // GetProcAddress.
      var moduleHandle = processModule.BaseAddress;

      SetErrorInfoDelegate =
        Kernel32Dll.GetProcedureDelegate<ClientApiSetErrorInfoDelegate>(moduleHandle, "ClientAPI_SetErrorInfo");

      HandleExceptionDelegate =
        Kernel32Dll.GetProcedureDelegate<ClientApiHandleExceptionDelegate>(moduleHandle, "ClientAPI_HandleException");

      IsErrorInfoSet =
        Kernel32Dll.GetProcedureDelegate<ClientApiIsErrorInfoSetDelegate>(moduleHandle, "ClientAPI_IsErrorInfoSet");

      GetLastErrorInfo =
        Kernel32Dll.GetProcedureDelegate<ClientApiGetLastErrorInfoDelegate>(moduleHandle, "ClientAPI_GetLastErrorInfo");

      IsExternalErrorSet =
        Kernel32Dll.GetProcedureDelegate<ClientApiIsExternalErrorSetDelegate>(moduleHandle,
          "ClientAPI_IsExternalErrorSet");

      GetExternalErrorInfo =
        Kernel32Dll.GetProcedureDelegate<ClientApiGetExternalErrorInfoDelegate>(moduleHandle,
          "ClientAPI_GetExternalErrorInfo");
    }

    public static void ClientApiSetErrorInfo(string errorMsg, string errorReport, IntPtr errorAddr)
    {
      SetErrorInfoDelegate?.Invoke(errorMsg, errorReport, errorAddr);
    }

    public static void ClientApiHandleException(string message)
    {
      HandleExceptionDelegate?.Invoke(message);
    }

    public static bool ClientApiIsErrorInfoSet()
    {
      if (IsErrorInfoSet == null)
      {
        return false;
      }

      IsErrorInfoSet.Invoke(out var result);
      return result;
    }

    public static void ClientApiGetLastErrorInfo(out string errorMessage, out string errorStackTrace, out IntPtr errorAddress)
    {
      if (GetLastErrorInfo == null)
      {
        // Empty strings rather than null let callers use the results without null checks when the
        // export is missing.
        errorMessage = string.Empty;
        errorStackTrace = string.Empty;
        errorAddress = IntPtr.Zero;
        return;
      }

      GetLastErrorInfo.Invoke(out errorMessage, out errorStackTrace, out errorAddress);
    }

    public static bool ClientApiIsExternalErrorSet()
    {
      if (IsExternalErrorSet == null)
      {
        return false;
      }

      IsExternalErrorSet.Invoke(out var result);
      return result;
    }

    public static void ClientApiGetExternalErrorInfo(out string errorStackTrace)
    {
      if (GetExternalErrorInfo == null)
      {
        errorStackTrace = string.Empty;
        return;
      }

      GetExternalErrorInfo.Invoke(out errorStackTrace);
    }
  }
}
