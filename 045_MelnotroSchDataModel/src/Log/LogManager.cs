/*
 * Configures NLog for Melnotro.Sch loggers in the static constructor, which runs once before the
 * first use of LogManager, so calling the empty Init is enough to trigger it. Inside the host
 * process those loggers are routed to existing targets; otherwise a daily file target of its own
 * is added. Finish shuts NLog down.
 */
using System;
using NLog;
using NLog.Config;
using NLog.Targets;
using MsoLayout = NLog.Layouts.Layout;
using MsoSimpleLayout = NLog.Layouts.SimpleLayout;

namespace Melnotro.Sch.DataModel.Log
{
  using Config;

  public static class LogManager
  {
    static LogManager()
    {
      LogLevel logLevel = LogLevel.Info;

      // Inside the host process, existing targets get rules inserted at the front and marked
      // Final, so Melnotro.Sch loggers stop there.
      if (ModelContext.WorksInArkProcess())
      {
        if (NLog.LogManager.Configuration != null)
        {
          // Each matching target's rule is inserted at the next front position, so the new rules
          // keep target order and come before all existing rules.
          int indx = 0;
          foreach (Target t in NLog.LogManager.Configuration.AllTargets)
          {
            String target_name = t.Name;
            if (string.IsNullOrEmpty(target_name))
              continue;
            if (target_name.Equals("fullFile") || target_name.Equals("coloredConsole"))
            {
              NLog.LogManager.Configuration.LoggingRules.Insert(indx, new LoggingRule("Melnotro.Sch.*", logLevel, t) { Final = true });
              indx++;
            }
          }
        }
      }
      else
      {
        // A configuration is created when none exists so the file target and its rule have
        // somewhere to go.
        if (NLog.LogManager.Configuration == null)
          NLog.LogManager.Configuration = new LoggingConfiguration();
        // The log rolls over daily with date-numbered archives, at most three kept; KeepFileOpen
        // holds the handle between writes.
        FileTarget logfile = new FileTarget()
                  {
                      FileName = GetLogPath(),
                      ArchiveNumbering = ArchiveNumberingMode.Date,
                      ArchiveEvery = FileArchivePeriod.Day,
                      KeepFileOpen = true,
                      MaxArchiveFiles = 3,
                      Layout = new MsoSimpleLayout()
                      {
                          Text =
                              "${date:format=HH\\:mm\\:ss\\.fff} [${level}] ${logger}: ${message} ${exception:format=ToString}"
                      }
                  };
        NLog.LogManager.Configuration.AddTarget("file", logfile);
        NLog.LogManager.Configuration.LoggingRules.Add(new LoggingRule("Melnotro.Sch.*", logLevel, logfile));
      }
    }

    private static string GetLogPath()
    {
      return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\Melnotro\Logs\Melnotro.Sch.log";
    }

    public static void Init()
    {

    }

    public static void Finish()
    {
      try
      {
        // Exceptions from shutdown are caught and discarded, so Finish does not throw.
        NLog.LogManager.Shutdown();
      }
      catch (Exception)
      {

      }
    }   
  }
}
