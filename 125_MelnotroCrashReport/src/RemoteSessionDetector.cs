/*
 * Decides whether the process runs in a remote desktop session; the Try method returns false only
 * when it cannot decide. A non-zero SM_REMOTESESSION metric settles the question at once.
 * Otherwise the Terminal Server GlassSessionId value, if present as a DWORD, is compared with the
 * process's session id.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Melnotro.CrashReport
{
  public class RemoteSessionDetector
  { 
    [DllImport("user32.dll")]
    private static extern int GetSystemMetrics(int index);
    private const int SystemMetricRemoteSession = 0x1000;

    private const string TerminalServerRegistryKey = @"SYSTEM\CurrentControlSet\Control\Terminal Server\";
    private const string GlassSessionIdRegistryValue = "GlassSessionId";

    public static bool TryGetIsRemoteSession(out bool value)
    {
      if (GetSystemMetrics(SystemMetricRemoteSession) != 0)
      {
        value = true;
        return true;
      }

      if (!TryGetGlassSessionId(out var glassSessionId))
      {
        value = false;
        return false;
      }

      // For example, GlassSessionId 1 with process session 2 gives true; equal ids give false.
      value = Process.GetCurrentProcess().SessionId != glassSessionId;
      return true;
    }

    private static bool TryGetGlassSessionId(out int value)
    {
      value = 0;
      try
      {
        using (var localRegistry = Registry.LocalMachine)
        {
          using (var terminalServerKey = localRegistry.OpenSubKey(TerminalServerRegistryKey))
          {
            if (terminalServerKey == null)
            {
              return false;
            }

            if (terminalServerKey.GetValueKind(GlassSessionIdRegistryValue) != RegistryValueKind.DWord)
            {
              return false;
            }

            // The cast to int holds because the DWord check above guarantees a boxed integer.
            value = (int) terminalServerKey.GetValue(GlassSessionIdRegistryValue);
            return true;
          }
        }
      }
      catch
      {
        return false;
      }
    }
  }
}
