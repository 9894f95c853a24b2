/*
 * Routes process exceptions to error handlers exported by the host executable. The static
 * constructor subscribes once to first-chance, AppDomain-unhandled and Windows Forms thread
 * exceptions. Each new instance can also hook the WPF dispatcher, but does so at most once and
 * only when an Application exists. First-chance exceptions only get their Source rewritten. The
 * unhandled paths all go through SendReport.
 */
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Melnotro.CrashReport.Imports;

namespace Melnotro.CrashReport
{
  public class CrashReporter
  {
    private static bool dispatcherUnhandledExceptionInitialized;

    public static DateTime StartedAt { get; private set; }

    static CrashReporter()
    {
      StartedAt = DateTime.Now;

      AppDomain.CurrentDomain.FirstChanceException += ProcessFirstChanceException;
      AppDomain.CurrentDomain.UnhandledException += ProcessUnhandledException;
      System.Windows.Forms.Application.ThreadException += ProcessThreadException;
    }

    public CrashReporter()
    {
      if (dispatcherUnhandledExceptionInitialized || Application.Current == null)
      {
        return;
      }

      Application.Current.DispatcherUnhandledException += ProcessDispatcherUnhandledException;
      dispatcherUnhandledExceptionInitialized = true;
    }

    public static void SendReport(Exception e)
    {
      // Runs the action inline when there is no dispatcher or the caller is already on its thread;
      // otherwise it blocks on Dispatcher.Invoke so the host call runs on the UI thread.
      void Run(Action action) {
        var dispatcher = Application.Current?.Dispatcher;
        if (dispatcher == null || dispatcher.Thread.ManagedThreadId == Thread.CurrentThread.ManagedThreadId)
        {
          action.Invoke();
        }
        else
        {
          dispatcher.Invoke(action);
        }
      }

      try
      {
        if (e == null)
        {
          return;
        }

        var message = ReportHelper.GetExceptionMessage(e);

        // The full report is built and stored only while the host holds no error info, so a later
        // error never replaces one already recorded.
        if (!DxpExe.ClientApiIsErrorInfoSet())
        {
          var report = ReportBuilder.GetReportText(e);
          Run(() => DxpExe.ClientApiSetErrorInfo(message, report, IntPtr.Zero));
        }

        Run(() => DxpExe.ClientApiHandleException(message));
      }
      catch
      {
      }
    }

    private static void ProcessFirstChanceException(object sender, FirstChanceExceptionEventArgs e)
    {
      try
      {
        var exception = e.Exception;
        // Skips the two innermost frames and keeps file and line data; these frames follow the
        // exception chain's own frames in the Source text.
        var trace = new StackTrace(2, true);
        exception.Source = ReportBuilder.GetExtendedExceptionSource(exception, trace);
      }
      catch
      {
      }
    }

    private static void ProcessThreadException(object sender, ThreadExceptionEventArgs e)
    {
      SendReport(e.Exception);
    }

    private static void ProcessUnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      SendReport(e.ExceptionObject as Exception);
    }

    private static void ProcessDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
    {
      SendReport(e.Exception);
      // Marking the exception handled stops WPF from rethrowing it once the report has been sent.
      e.Handled = true;
    }

    [Conditional("DEBUG")]
    private static void WriteDebugMessage(string message)
    {
    }
  }
}
