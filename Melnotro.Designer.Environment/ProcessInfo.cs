using System;
using System.Diagnostics;

namespace Melnotro.Designer.Environment
{
  /// <summary>
  /// Facts about the current process, as one-line texts for reports.
  /// </summary>
  public static class ProcessInfo
  {
    public static string GetUptime()
    {
      return EnvironmentInfo.FormatTimeSpan(DateTime.Now - Process.GetCurrentProcess().StartTime);
    }

    public static string GetId()
    {
      return Process.GetCurrentProcess().Id.ToString();
    }

    public static string GetMemory()
    {
      return $"{Process.GetCurrentProcess().PrivateMemorySize64 / 1024} KB";
    }
  }
}
