/*
 * Runs one synchronization from start to finish. It logs on to the configured destination,
 * extracts every table of every configured data source into CSV files under TemporaryFolder,
 * writes a configuration file beside them, zips that folder, uploads the archive through the
 * server client and polls until the import task ends. The steps run in that order on the caller's
 * thread, and each one reads the files the one before it wrote. Progress goes out through the
 * Progress event. A handler that sets Cancel either aborts at once with
 * SynchronizationStoppedByUserException or, once the upload has started, sets IsStopping so the
 * polling loop asks the server to stop. Failures surface as SynchronizationException, and the
 * client is disposed however Execute exits.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Data;
using ComponentSync.Core.Export;
using ComponentSync.Core.Resources;
using NLog;

namespace ComponentSync.Core.Execution
{
    public class ComponentSyncExecutor : ISynchronizationExecutor
    {
        /// <summary>
        /// LoggerName is a constant, so its value is available here even though it is declared
        /// further down.
        /// </summary>
        private static readonly ILogger log = LogManager.GetLogger(LoggerName);

        private const string LoggerName = "ComponentSyncExecutor";

        /// <summary>
        /// The configuration file sits inside the Files folder, so it is zipped together with the
        /// CSVs. csv.zip sits one level up in TemporaryFolder, so the archive is never packed into
        /// itself.
        /// </summary>
        public const string ConfigFileName = "dm-configuration.xml";
        public const string SourceFilesFolderName = "Files";
        public const string ZipFileName = "csv.zip";

        /// <summary>
        /// When the trimmed server logs of a cloud destination end with this text, a reported
        /// success is turned into a failure.
        /// </summary>
        private const string ErrorTextInLogs = "Synchronize operation failed";

        #region Construction

        /// <summary>
        /// Only stores its arguments; nothing touches disk or the network until Execute.
        /// </summary>
        internal ComponentSyncExecutor(ComponentSyncConfiguration configuration,
            string temporaryFolder,
            IComponentSyncServerClientFactory serverClientFactory)
        {
            NLogLoggerName = LoggerName;

            Configuration = configuration;
            TemporaryFolder = temporaryFolder;
            ServerClientFactory = serverClientFactory;
        }

        #endregion

        #region Properties

        public ComponentSyncConfiguration Configuration { get; }

        public string TemporaryFolder { get; }

        /// <summary>
        /// Set only by RaiseProgress when a cancel arrives where throwing is not allowed. It is
        /// never reset, so one request lasts for the rest of this executor's life.
        /// </summary>
        public bool IsStopping { get; private set; }

        public string NLogLoggerName { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// Executes the synchronization.
        /// </summary>
        public SynchronizationResult Execute()
        {
            // Logon to the destination
            RaiseProgress(string.Format(LocalizedStrings.Synchronization_Message_LogOn, Configuration.Destination.Name));
            // Declared outside the try so that the finally can dispose it. It stays null if login
            // fails, which is why Dispose is null-conditional.
            IComponentSyncServerClient client = null;
            try
            {
                // A SynchronizationException from login passes through unchanged. Any other
                // exception is logged and wrapped with the localized login message, keeping the
                // original as the inner exception.
                try
                {
                    client = ServerClientFactory.LoginToServer(Configuration.Destination);
                }
                catch (SynchronizationException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    log.Error($"Cannot login to destination:\n{e}");
                    throw new SynchronizationException(
                        string.Format(LocalizedStrings.Synchronization_Error_CannotLogin, e.Message), e);
                }

                // The order matters: the CSVs and the config file must all be in the Files folder
                // before zipping, and the zip must exist before the upload.
                ReadDataAndSaveToCsv();

                GenerateEisConfigFile();

                CompressFiles();

                ExecuteImportTaskAndWaitResult(client);
            }
            finally
            {
                client?.Dispose();
            }

            // Success is the only value returned; every failure or user stop leaves through an
            // exception instead.
            return SynchronizationResult.Success;
        }

        /// <summary>
        /// Returns null because cancellation for this executor goes through the Cancel flag of the
        /// Progress event rather than a token.
        /// </summary>
        public CancellationTokenSource CancellationTokenSourceIfSupported => null;

        /// <summary>
        /// Blocks for ten seconds between status polls. It is virtual so a subclass can shorten or
        /// skip the wait.
        /// </summary>
        protected virtual void Delay()
        {
            System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(10)).Wait();
        }

        #endregion

        #region Private properties

        /// <summary>
        /// For a TemporaryFolder of C:\tmp, this gives C:\tmp\Files, ConfigFilePath gives
        /// C:\tmp\Files\dm-configuration.xml and ZipFilePath gives C:\tmp\csv.zip.
        /// </summary>
        private string SourceFilesFolderPath
        {
            get
            {
                return Path.Combine(TemporaryFolder, SourceFilesFolderName);
            }
        }

        private string ConfigFilePath
        {
            get
            {
                return Path.Combine(SourceFilesFolderPath, ConfigFileName);
            }
        }

        private string ZipFilePath
        {
            get
            {
                return Path.Combine(TemporaryFolder, ZipFileName);
            }
        }

        private IComponentSyncServerClientFactory ServerClientFactory { get; }

        #endregion

        #region Private methods

        /// <summary>
        /// Writes one CSV per table: a header row of column names, then each data row, counting the
        /// rows for the log. CreateDirectory does nothing if the folder already exists.
        /// </summary>
        private void ReadDataAndSaveToCsv()
        {
            Directory.CreateDirectory(SourceFilesFolderPath);

            // Read data
            foreach (var dataSource in Configuration.DataSources)
            {
                log.Info($"Extracting data for {dataSource}");

                // Retrieve and save data
                foreach (ComponentDataSourceTable table in dataSource.Tables)
                {
                    // canStopNow defaults to true here, so a cancel throws before this table is
                    // read.
                    RaiseProgress(string.Format(LocalizedStrings.Synchronization_Message_ExtractingDataForTable0, table));

                    var csvFilePath = Path.Combine(SourceFilesFolderPath, Utility.ToCsvFileName(table));

                    log.Info("Extracting data from table '" + table.Name + "' into '" + Path.GetFileName(csvFilePath) + "'");

                    var dataLoader = table.GetDataLoader();
                    try
                    {
                        // Only the columns named in the table's parameter mappings are requested.
                        DataSourceTableData data = dataLoader.LoadData(table.ParameterMappings.GetMappedColumnNames());
                        // The loaded data is disposed once the export ends, whether the export
                        // succeeds or throws.
                        using (data)
                        {
                            int rows = 0;

                            using (var exporter = new CsvExporter(csvFilePath))
                            {
                                // The column names are written first as the header, converted to
                                // an object array for WriteLine.
                                exporter.WriteLine(data.ColumnNames.Cast<object>().ToArray());

                                foreach (var row in data.Rows)
                                {
                                    exporter.WriteLine(row);
                                    rows++;
                                }
                            }

                            log.Info($"{rows} rows extracted.");
                        }
                    }
                    catch (SynchronizationStoppedByUserException)
                    {
                        // A user stop raised during loading passes through unwrapped, so callers
                        // can tell it apart from a failure. Any other error is wrapped with the
                        // table name and the original message.
                        throw;
                    }
                    catch (Exception e)
                    {
                        log.Warn($"Error retrieving data from '{table}': {e}");
                        throw new SynchronizationException(string.Format(LocalizedStrings.Synchronization_Error_CannotLoadDataForTable01,
                            table, e.Message), e);
                    }
                }
            }
        }

        private void GenerateEisConfigFile()
        {
            RaiseProgress(LocalizedStrings.Synchronization_Message_GeneratingConfig);

            log.Info("Generating configuration file: dm-configuration.xml");

            // The config file is written into the Files folder, so CompressFiles includes it in
            // the archive.
            EisConfigurationExporter.Export(Configuration, ConfigFilePath);
        }

        private void CompressFiles()
        {
            RaiseProgress(LocalizedStrings.Synchronization_Message_CompressingData);

            log.Info("Compressing data into 'csv.zip'...");

            // An existing archive is deleted first because CreateFromDirectory throws when the
            // destination file already exists.
            if (File.Exists(ZipFilePath))
            {
                File.Delete(ZipFilePath);
            }
            // Passing false for includeBaseDirectory puts the files at the archive root rather
            // than under a Files entry. Entry names are encoded as UTF-8.
            System.IO.Compression.ZipFile.CreateFromDirectory(SourceFilesFolderPath, ZipFilePath, System.IO.Compression.CompressionLevel.Optimal, false, System.Text.Encoding.UTF8);
        }

        private void ExecuteImportTaskAndWaitResult(IComponentSyncServerClient client)
        {
            RaiseProgress(LocalizedStrings.Synchronization_Message_SendingDataToServer);

            log.Info("Sending data to server...");
            try
            {
                // Any upload failure, including a SynchronizationException thrown by the client
                // for an error response, is wrapped again with the localized sending message.
                client.StartCsvImport(ZipFilePath);
            }
            catch (Exception e)
            {
                log.Error($"Error while sending data to server:\n{e}");
                throw new SynchronizationException(
                    string.Format(LocalizedStrings.Synchronization_Error_ErrorWhileSendingDataToServer, e.Message), e);
            }

            // From here on, progress is raised with canStopNow false. A cancel only sets
            // IsStopping, because the task is already running on the server and the loop below
            // asks the server to stop it.
            RaiseProgress(LocalizedStrings.Synchronization_InProgress, false);

            log.Info("Waiting for results from server...");

            var status = ComponentSyncTaskStatus.InProgress;
            string errorMessage = string.Empty;
            // Polls until the status leaves InProgress. Each pass reports progress, sends a stop
            // request if stopping, waits, then queries the status. Stopping does not end the loop;
            // only a final status from the server does, and ComponentSyncServerClient sends the
            // stop request only once.
            while (status == ComponentSyncTaskStatus.InProgress)
            {
                RaiseProgress(LocalizedStrings.Synchronization_InProgress, false);

                if (IsStopping)
                {
                    // try to stop service
                    client.StopImport();
                }

                Delay();

                try
                {
                    status = client.CheckImportStatus(out errorMessage);
                }
                catch (Exception e)
                {
                    log.Error($"Error occured while checking synchronization status:\n{e}");
                    throw new SynchronizationException(
                            string.Format(LocalizedStrings.Synchronization_Error_CheckState, e.Message), e);
                }
            }

            log.Info("Extracting server logs...");
            string logs = string.Empty;
            try
            {
                // Logs are fetched after any final status, failure included, so the server logs
                // reach the local log before the status is judged.
                logs = client.LoadImportLogs();
            }
            catch (Exception e)
            {
                log.Error($"Cannot load logs from server:\n{e}");
                throw new SynchronizationException(string.Format(LocalizedStrings.Synchronization_Error_CannotLoadLogs, e.Message));
            }
            log.Info("Server logs extracted:\n\n" + logs);

            // A success can still end as a failure (the cloud log text) or as a user stop if
            // IsStopping was set while polling. Failed carries the server's message, and any other
            // value counts as unexpected.
            switch (status)
            {
                case ComponentSyncTaskStatus.Success:
                    // NOTE: Don't know why but, in some cases, if cloud returns success it's not true.
                    // For example it can return success on fail in 'Synchronize' operations on cloud side.
                    // We couldn't find any other reliable way to check the status so workaround is
                    // to check if logs ends with specific error text.
                    if (Configuration.Destination.IsCloud && logs.Trim().EndsWith(ErrorTextInLogs, StringComparison.InvariantCulture))
                    {
                        log.Fatal("Synchronization failed according to server logs");
                        throw new SynchronizationException(LocalizedStrings.Synchronization_Error_SynchronizationFailed);
                    }

                    // This is checked after the log test, so a cloud failure is reported as a
                    // failure even if the user also asked to stop.
                    if (IsStopping)
                    {
                        log.Info("Synchronization has been stopped by user");
                        throw new SynchronizationStoppedByUserException();
                    }

                    log.Info("Synchronization accomplished successfully");
                    break;

                case ComponentSyncTaskStatus.Failed:
                    log.Fatal("Synchronization failed: " + errorMessage);
                    throw new SynchronizationException(string.Format(LocalizedStrings.Synchronization_Error_SynchronizationFailed0, errorMessage));

                default:
                    log.Fatal($"Unexpected synchronization task status: {status}");
                    throw new SynchronizationException($"Unexpected result from server: {status}");
            }
        }

        /// <summary>
        /// Raises Progress with a fresh args object and acts on its Cancel flag. If canStopNow is
        /// true, a cancel throws at once; if false, it only sets IsStopping. With no subscribers,
        /// Cancel stays false and nothing happens.
        /// </summary>
        private void RaiseProgress(string status, bool canStopNow = true)
        {
            var args = new SynchronizationProgressEventArgs(status);

            Progress?.Invoke(this, args);

            if (args.Cancel)
            {
                if (canStopNow)
                {
                    throw new SynchronizationStoppedByUserException();
                }
                else
                {
                    // Note: Check for IsStopping at the next possible place in the code
                    IsStopping = true;
                }
            }
        }

        #endregion

        #region ISynchronizationExecutor Members

        /// <summary>
        /// Raised synchronously on the thread running Execute; handlers may set Cancel to request a
        /// stop.
        /// </summary>
        public event EventHandler<SynchronizationProgressEventArgs> Progress;

        #endregion
    }
}
