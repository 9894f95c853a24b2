/*
 * Formats crash data as text in two shapes. GetReportText builds the full report sent to the host.
 * It holds a header of machine, process and exception facts, a blank line, any external call stack
 * the host holds, and then the managed frames of the exception chain. GetExtendedExceptionSource
 * builds the compact text stored in Exception.Source at first chance: the base exception's module
 * name and the call stack, each wrapped in tag-like markers. Both use AddCallStack, which lays out
 * the frames in aligned columns.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Melnotro.CrashReport.Imports;
using Melnotro.Designer.Environment;

namespace Melnotro.CrashReport
{
  internal static class ReportBuilder
  {
    /// <summary>
    /// These markers bracket the module name and the call stack inside the Source text.
    /// </summary>
    private const string SectionExceptionModuleBegin = "<ExceptionModule>";
    private const string SectionExceptionModuleEnd = "</ExceptionModule>";
    private const string SectionCallStackBegin = "<CallStack>";
    private const string SectionCallStackEnd = "</CallStack>";

    public static string GetReportText(Exception e)
    {
      var builder = new StringBuilder();

      AddHeader(builder, e);
      builder.AppendLine();

      // The host's external stack comes first, and the managed frames follow directly with no
      // blank line between them.
      AddExternalCallStack(builder);
      // No extra trace is passed here, so only the exception chain's own frames appear.
      AddCallStack(builder, e, null);

      return builder.ToString();
    }

    public static string GetExtendedExceptionSource(Exception e, StackTrace trace)
    {
      var builder = new StringBuilder();

      builder.Append(SectionExceptionModuleBegin);
      builder.Append(ReportHelper.GetBaseExceptionModuleName(e));
      builder.Append(SectionExceptionModuleEnd);
      builder.AppendLine();

      builder.Append(SectionCallStackBegin);
      // The captured trace adds the frames that were current at first chance after the exception
      // chain's frames.
      AddCallStack(builder, e, trace);
      builder.Append(SectionCallStackEnd);

      return builder.ToString();
    }

    private static void AddHeader(StringBuilder builder, Exception e)
    {
      builder.AppendLine("date/time         : " + ReportHelper.GetCurrentDateTime());
      builder.AppendLine("computer name     : " + Environment.MachineName);
      builder.AppendLine("user name         : " + EnvironmentInfo.GetUser());
      builder.AppendLine("operating system  : " + EnvironmentInfo.GetOperationSystem());
      builder.AppendLine("system language   : " + CultureInfo.CurrentCulture.EnglishName);
      builder.AppendLine("system up time    : " + EnvironmentInfo.GetSystemUptime());
      builder.AppendLine("program up time   : " + ProcessInfo.GetUptime());
      builder.AppendLine("processors        : " + EnvironmentInfo.GetProcessor());
      builder.AppendLine("physical memory   : " + EnvironmentInfo.GetPhysicalMemory());
      builder.AppendLine("free disk space   : " + EnvironmentInfo.GetDiskSpace());
      builder.AppendLine("display mode      : " + EnvironmentInfo.GetDisplay());
      builder.AppendLine("process id        : " + ProcessInfo.GetId());
      builder.AppendLine("allocated memory  : " + ProcessInfo.GetMemory());
      builder.AppendLine("command line      : " + Environment.CommandLine);
      builder.AppendLine("executable        : " + AppDomain.CurrentDomain.FriendlyName);
      builder.AppendLine("current module    : " + ReportHelper.GetBaseExceptionModuleName(e));
      builder.AppendLine("exception class   : " + e.GetType().FullName);
      builder.AppendLine("exception message : " + ReportHelper.GetExceptionMessage(e));

      // This line is left out when the remote status cannot be decided; otherwise it is written as
      // 1 or 0.
      if (RemoteSessionDetector.TryGetIsRemoteSession(out var isRemoteSession))
      {
        builder.AppendLine("remote session    : " + (isRemoteSession ? "1" : "0"));
      }
    }

    private static void AddExternalCallStack(StringBuilder builder)
    {
      if (!DxpExe.ClientApiIsExternalErrorSet())
      {
        return;
      }

      DxpExe.ClientApiGetExternalErrorInfo(out var errorStackTrace);
      if (!string.IsNullOrEmpty(errorStackTrace))
      {
        builder.AppendLine(errorStackTrace);
      }
    }

    private static void AddCallStack(StringBuilder builder, Exception e, StackTrace trace)
    {
      var callStack = ReportCallStackBuilder.Build(e, trace);
      // An empty stack writes nothing, not even the thread line, and so avoids calling Max on an
      // empty sequence, which would throw.
      if (!callStack.Any())
      {
        return;
      }

      // Each column is as wide as its longest value; for example, modules "a.dll" and
      // "System.Core.dll" pad every module cell to 15 characters.
      var moduleNameMaxLength = callStack.Select(i => i.ModuleName.Length).Max();
      var unitNameMaxLength = callStack.Select(i => i.UnitName.Length).Max();
      var lineNumberMaxLength = callStack.Select(i => i.LineNumber.ToString().Length).Max();

      // This is the id of the thread building the report, in hexadecimal, which need not be the
      // thread that threw.
      builder.Append($"thread ${Thread.CurrentThread.ManagedThreadId:X}:");
      foreach (var item in callStack)
      {
        // Each row starts with a line break, so the text has no trailing newline. A row holds the
        // native offset as eight hex digits, then the padded module, unit and line number, and
        // finally the method.
        builder.AppendLine();
        builder.Append(item.NativeOffset.ToString("X8"));
        builder.Append(" ");
        builder.Append(item.ModuleName.PadRight(moduleNameMaxLength));
        builder.Append(" ");
        builder.Append(item.UnitName.PadRight(unitNameMaxLength));
        builder.Append(" ");
        builder.Append(item.LineNumber.ToString().PadRight(lineNumberMaxLength));
        builder.Append(" ");
        builder.Append(item.MethodName);
      }
    }
  }
}
