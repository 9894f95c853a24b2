/*
 * Writes a plain-text snapshot of the current process's resource use, which COM callers read
 * through IReportData. GetReport writes three sections separated by blank lines: GUI object
 * counts, process and GC memory, then the .NET CLR Memory performance counters. Any exception
 * stops the writing, but the text appended so far is still returned, so a partial report is
 * possible.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Melnotro.CrashReport.Imports;

namespace Melnotro.CrashReport
{
  /// <summary>
  /// Этот класс предоставляет метод коллекции информации об окружении приложения с целью упрощения 
  /// процесса отладки. Данные описаны в текстовом представлении.
  /// </summary>
  [ComVisible(true)]
  public class CustomReportData : IReportData
  {
    /// <summary>
    /// This category supplies the last section; when it does not exist, the whole section, heading
    /// included, is left out.
    /// </summary>
    private const string ClrMemoryCategoryName = ".NET CLR Memory";

    public string GetReport()
    {
      var builder = new StringBuilder();

      try
      {
        this.AppendGuiObjectsReport(builder);
        builder.AppendLine();
        this.AppendMemoryReport(builder);
        builder.AppendLine();
        this.AppendClrMemoryReport(builder);
      }
      catch
      {
      }

      return builder.ToString();
    }

    private void AppendGuiObjectsReport(StringBuilder builder)
    {
      builder.AppendLine("// GUI objects");
      // GetGuiResources returns how many USER or GDI handles the process holds; the two calls
      // differ only in the flag.
      builder.AppendLine(string.Format("user objects : {0}", User32Dll.GetGuiResources(Process.GetCurrentProcess().Handle, User32Dll.GR_USEROBJECTS)));
      builder.AppendLine(string.Format("gdi objects  : {0}", User32Dll.GetGuiResources(Process.GetCurrentProcess().Handle, User32Dll.GR_GDIOBJECTS)));
    }

    private void AppendMemoryReport(StringBuilder builder)
    {
      builder.AppendLine("// Memory");
      builder.AppendLine(string.Format("virtual memory  : {0}", Process.GetCurrentProcess().VirtualMemorySize64));
      builder.AppendLine(string.Format("private memory  : {0}", Process.GetCurrentProcess().PrivateMemorySize64));
      // Passing false reads the managed heap size without forcing a collection first.
      builder.AppendLine(string.Format("gc total memory : {0}", GC.GetTotalMemory(false)));
    }

    private void AppendClrMemoryReport(StringBuilder builder)
    {
      // ToList runs the lazy iterator to the end, so every counter is read and disposed before
      // formatting. The counter instance is the executable's file name without its extension.
      var memoryCounters = GetCategoryCounters(ClrMemoryCategoryName, GetInstanceName()).ToList();
      if (!memoryCounters.Any())
      {
        return;
      }

      // Names are padded to the longest one so the values line up; for example, names of length 10
      // and 25 both take 25 columns.
      var counterNameMaxLength = memoryCounters.Select(counter => counter.Key.Length).Max();
      builder.AppendLine("// .NET CLR Memory");
      foreach (var counter in memoryCounters)
      {
        // The F format prints each float with the current culture's default number of decimals.
        builder.AppendLine(string.Format("{0} : {1:F}", counter.Key.PadRight(counterNameMaxLength), counter.Value));
      }
    }

    private static IEnumerable<KeyValuePair<string, float>> GetCategoryCounters(string name, string instanceName)
    {
      if (!PerformanceCounterCategory.Exists(name))
      {
        yield break;
      }

      var category = new PerformanceCounterCategory(name);
      foreach (var counter in category.GetCounters(instanceName))
      {
        try
        {
          // The finally disposes each counter once the consumer moves on or abandons the iterator.
          yield return new KeyValuePair<string, float>(counter.CounterName, counter.NextValue());
        }
        finally
        {
          counter.Dispose();
        }
      }
    }

    private static string GetInstanceName()
    {
      return Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);
    }
  }
}
