/*
 * Sends everything one named NLog logger writes into its own file while this object lives. The
 * constructor adds a file target and a rule to the global configuration, creating that
 * configuration if none exists. Dispose removes both again.
 */
using System;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace ComponentSync.Server.Utility
{
	public class SynchronizationExecutionLogging : IDisposable
	{
		private readonly FileTarget fileTarget;
		private readonly LoggingRule loggingRule;

		public SynchronizationExecutionLogging(string nlogLoggerName, string logFilePath)
		{
			LoggingConfiguration loggingConfig = LogManager.Configuration;

			if (loggingConfig == null)
			{
				loggingConfig = new LoggingConfiguration();
				LogManager.Configuration = loggingConfig;
			}

			fileTarget = new FileTarget
			{
				Name = "DataSynchronizationExecutorLogFile",
				FileName = logFilePath,
				AutoFlush = true,
				CreateDirs = true
			};

			loggingConfig.AddTarget(fileTarget.Name, fileTarget);

			loggingRule = new LoggingRule(nlogLoggerName, LogLevel.Trace, fileTarget)
			{
				Final = true
			};

			// With index 0 and Final set, this rule is checked first, and matching events skip
			// every later rule.
			loggingConfig.LoggingRules.Insert(0, loggingRule);
			LogManager.ReconfigExistingLoggers();
		}

		public void Dispose()
		{
			LogManager.Configuration.LoggingRules.Remove(loggingRule);
			LogManager.Configuration?.RemoveTarget(fileTarget.Name);
			fileTarget.Dispose();
		}
	}
}
