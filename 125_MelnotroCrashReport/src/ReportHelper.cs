/*
 * Text helpers shared by the report code: a timestamp, the module of the innermost exception, and
 * a one-line message for a whole exception chain.
 */
using System;
using System.Reflection;

namespace Melnotro.CrashReport
{
  internal static class ReportHelper
  {
    public static string GetCurrentDateTime()
    {
      return $"{DateTime.Now:yyyy-MM-dd, hh:mm:ss, fff}ms";
    }

    public static string GetBaseExceptionModuleName(Exception e)
    {
      var exception = e;
      // Walks to the innermost exception; e must not be null here.
      while (exception.InnerException != null)
      {
        exception = exception.InnerException;
      }

      return exception.TargetSite != null && exception.TargetSite.Module != null ? exception.TargetSite.Module.Name : "";
    }

    public static string GetExceptionMessage(Exception e)
    {
      if (e == null)
      {
        return string.Empty;
      }

      var message = FormatExceptionMessage(e.Message);

      var inner = e.InnerException;
      while (inner != null)
      {
        // Each inner exception adds its type and message. For example, outer "Load failed" with an
        // inner IOException "Disk\nfull" gives "Load failed ---> System.IO.IOException: Disk
        // full".
        message += " ---> " + inner.GetType().FullName + ": " + FormatExceptionMessage(inner.Message);
        inner = inner.InnerException;
      }

      return message;
    }

    private static string FormatExceptionMessage(string message)
    {
      return string.IsNullOrEmpty(message) ? string.Empty : message.Replace('\r', ' ').Replace('\n', ' ');
    }
  }
}
