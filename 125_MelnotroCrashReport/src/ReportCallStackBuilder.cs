/*
 * Flattens an exception chain, plus an optional extra stack trace, into one list of call-stack
 * items. Recursion on InnerException adds the innermost exception's frames first, then each outer
 * exception's, and finally those of the given trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Melnotro.CrashReport
{
  internal static class ReportCallStackBuilder
  {
    public static List<ReportCallStackItem> Build(Exception e, StackTrace trace)
    {
      var items = new List<ReportCallStackItem>();
      AddStackTrace(items, e);

      if (trace != null)
      {
        AddStackTrace(items, trace.GetFrames());
      }

      return items;
    }

    private static void AddStackTrace(ICollection<ReportCallStackItem> items, Exception e)
    {
      if (e == null)
      {
        return;
      }

      if (e.InnerException != null)
      {
        AddStackTrace(items, e.InnerException);
      }

      // true asks for file names and line numbers wherever symbols are available.
      AddStackTrace(items, new StackTrace(e, true).GetFrames());
    }

    private static void AddStackTrace(ICollection<ReportCallStackItem> items, StackFrame[] frames)
    {
      if (frames == null)
      {
        return;
      }

      foreach (var frame in frames)
      {
        items.Add(new ReportCallStackItem(frame));
      }
    }
  }
}
