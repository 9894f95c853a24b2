/*
 * Console entry point that runs one synchronization described by the configuration file passed as
 * its only argument. Main sets up NLog from that file name, starts ExecuteSynchronization as a
 * task and polls it until it completes, while a Ctrl+C handler sets a shared static flag.
 * ExecuteSynchronization loads the configuration, creates a temporary folder and runs the executor
 * on a thread-pool thread. The executor's Progress handler reads the flag to cancel the run.
 * Failures go to the Windows Application event log and are rethrown, and once created, the
 * temporary folder is deleted however execution ends.
 */
using ComponentSync.Core;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Execution;
using ComponentSync.Core.Resources;
using NLog;
using NLog.Config;
using NLog.Targets;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace ComponentSync.Executor
{
	public class Program
	{
		public static void Main(string[] args)
		{
            // Enable Tls1.1 and Tls1.2 support
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;

			// Check number of arguments
			if (args.Length != 1)
			{
				throw new SynchronizationException("Incorrect number of arguments");
			}

			// Parse first argument as configuration file name
			string configFileName = args[0];
			if (string.IsNullOrWhiteSpace(configFileName))
			{
				Console.WriteLine("Please provide file name as argument");

				throw new SynchronizationException("Config file is not provided.");
			}

			// Prepare logging
			string logFilePath;
			// Logging is configured before the task starts so every log call goes to the file, and
			// the resulting path is reused in event log entries.
			SetupNLogConfiguration(configFileName, out logFilePath);

			try
			{
				var task = ExecuteSynchronization(configFileName, logFilePath);

				// Register CTRL+C handler
				Console.CancelKeyPress += (sender, eventArgs) =>
				{
					// Execute synchronization until completion
					eventArgs.Cancel = true;
					// Only raises the flag; the running executor sees it at its next Progress
					// event.
					isStopping = true;
					Console.WriteLine("Stopping synchronization...");
				};

				// Wait for execution to complete
				while (!task.IsCompleted)
				{
					// Pause CPU consumption for this thread
					Task.Delay(PauseTimeout).Wait();
				}

				// GetResult rethrows the task's own exception rather than an AggregateException,
				// so Main ends with it after logging is shut down.
				task.GetAwaiter().GetResult();
			}
			finally
			{
				// Flushes and closes the NLog targets even when synchronization failed.
				LogManager.Shutdown();
			}
		}

		private static async Task ExecuteSynchronization(string configFilePath, string logFilePath)
		{
			// Read synchronization configuration file
			log.Info($"Reading configuration file '{configFilePath}'");
			SynchronizationConfiguration config;
			try
			{
				config = SynchronizationConfiguration.LoadFromFile(configFilePath);
			}
			catch (Exception ex)
			{
				var errorMessage = $"Error opening configuration file '{configFilePath}'";
				log.Fatal(errorMessage);
				log.Fatal(ex);

				// Thrown before the try block below, so a configuration failure never reaches the
				// event log.
				throw new SynchronizationException(errorMessage, ex);
			}

			// Create random temp directory for metadata files
			string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			log.Debug($"Creating temporary folder: '{tempDirectory}'");
			Directory.CreateDirectory(tempDirectory);

			try
			{
				// Create synchronization executor
				var executor = SynchronizationExecutorFactory.CreateExecutor(config, tempDirectory);

				// Register progress handler to handle SynchronizationStoppedException
				executor.Progress += (sender, args) =>
				{
					if(isStopping)
					{
						// The catch for SynchronizationStoppedByUserException below ends such a
						// run without an event log entry or rethrow.
						args.Cancel = true;
					}
				};

				// Execute synchronization
				var result = await Task.Run(() => executor.Execute());

				// Check result
				if (result.ErrorsOccured)
				{
					// Raised inside the try block, so the SynchronizationException handler writes
					// it to the event log.
					throw new SynchronizationException("Error(s) occurred while uploading data. See log file for details.");
				}
			}
			catch (SynchronizationException ex)
			{
				WriteErrorInEventLog(ex.Message, configFilePath, logFilePath);
				throw;
			}
			catch (SynchronizationStoppedByUserException)
			{
				// Do nothing, just terminate process.
			}
			catch (Exception ex)
			{
				WriteErrorInEventLog(string.Format(LocalizedStrings.Synchronization_Error_UnexpectedError, ex.Message), configFilePath, logFilePath);

				log.Fatal("Unexpected exception during synchronization.");
				log.Fatal(ex);
				throw;
			}
			finally
			{
				// Delete temporary folder
				try
				{
					log.Debug($"Deleting temporary folder: '{tempDirectory}'");
					// A failed delete is only warned about, so it never replaces an exception
					// already propagating.
					Directory.Delete(tempDirectory, true);
				}
				catch (Exception ex)
				{
					log.Warn("Cannot delete temporary folder.");
					log.Warn(ex);
				}
			}
		}

		private static void WriteErrorInEventLog(string errorMessage, string configFilePath, string logFilePath)
		{
			try
			{
				using (EventLog eventLog = new EventLog("Application"))
				{
					var configFileUri = new Uri(configFilePath).AbsoluteUri;
					var logFileUri = new Uri(logFilePath).AbsoluteUri;
					eventLog.Source = "Melnotro ComponentSync";
					eventLog.WriteEntry($"{errorMessage}\nConfigurationFile: {configFileUri}\nLogs: {logFileUri}", EventLogEntryType.Error, 1000, 0);
				}
			}
			catch (Exception ex)
			{
				// Swallowed after logging so an event log failure cannot hide the original error.
				log.Error($"Error occured while writting entry in Windows Application log:\n{ex}");
			}
		}

		private static void SetupNLogConfiguration(string configFileName, out string logFilePath)
		{
			// For C:\cfg\orders.xml only "orders" is passed on to build the log file path.
			configFileName = Path.GetFileNameWithoutExtension(configFileName);
			logFilePath = Utility.GenerateExecutionLogFilePath(configFileName);

			LoggingConfiguration nlogConfig = new LoggingConfiguration();

			// Configure file logger
			var fileTarget = new FileTarget()
			{
				Name = "file",
				FileName = logFilePath,
				AutoFlush = true,
				CreateDirs = true,
			};

			// Configure Console logger
			var consoleTarget = new ColoredConsoleTarget()
			{
				Name = "console",
			};

			// Register file target
			nlogConfig.AddTarget(fileTarget.Name, fileTarget);

			// Add log rules
			nlogConfig.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Debug, consoleTarget));
			// Console shows Debug and above; the file also keeps Trace messages.
			nlogConfig.LoggingRules.Add(new LoggingRule("*", NLog.LogLevel.Trace, fileTarget));

			// Apply configuration
			LogManager.Configuration = nlogConfig;
			LogManager.ReconfigExistingLoggers();
		}

		/// <summary>
		/// Shared between the Ctrl+C handler and the executor's Progress handler.
		/// </summary>
		private static bool isStopping = false;
		/// <summary>
		/// Milliseconds between checks of the synchronization task in Main.
		/// </summary>
		private const int PauseTimeout = 500;
		private static Logger log = LogManager.GetLogger("Executor.Program");
	}
}
