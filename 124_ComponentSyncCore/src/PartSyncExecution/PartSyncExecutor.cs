/*
 * Runs one part synchronization. It logs in to the destination once, then for each configured
 * table it reads the parts, replaces that instance's parts on the server with them and records any
 * parts the server rejected. Login, ReadParts and UploadParts each report a status through the
 * Progress event before doing their work. RaiseProgress turns a handler's cancel request into
 * SynchronizationStoppedByUserException, but only at the points that allow stopping. The token for
 * the server calls comes from CancellationTokenSourceIfSupported. Any exception ends the whole
 * run, while rejected parts only change the result to WithErrors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melnotro.Sdk.DxpAppServer;
using Melnotro.Sdk.DxpAppServer.Contracts.PlmPartSyncService;
using ComponentSync.Core.Configuration;
using ComponentSync.Core.Execution;
using ComponentSync.Core.Resources;
using NLog;
using RT_AnalyticsMonitorInterface;

namespace ComponentSync.Core.PartSyncExecution
{
    internal class PartSyncExecutor : ISynchronizationExecutor
    {
        private const string LoggerName = "PartSyncExecutor";
        private static readonly Logger Log = LogManager.GetLogger(LoggerName);

        public string NLogLoggerName { get; } = LoggerName;


        private PartSyncConfiguration Configuration { get; }

        /// <summary>
        /// It is used through ?., so when no monitor is available the usage count is simply not
        /// sent.
        /// </summary>
        private readonly IAnalyticsMonitor analyticsMonitor = Utility.GetAnalyticMonitor();

        public PartSyncExecutor(PartSyncConfiguration configuration)
        {
            this.Configuration = configuration;
        }

        public SynchronizationResult Execute()
        {
            int partsCount = 0;
            bool errorsLogged = false;
            var client = Login();
            foreach (DataSource dataSource in Configuration.DataSources)
            {
                // Every table of a data source is cast to PartDataSourceTable, and any other table
                // type throws InvalidCastException here.
                foreach (PartDataSourceTable table in dataSource.Tables.Cast<PartDataSourceTable>())
                {
                    // The parts are materialized once, so the same list is both uploaded and
                    // counted. The count is of distinct manufacturer/part-number pairs, not of
                    // source rows.
                    var partsData = ReadParts(table).ToList();
                    UploadParts(client, table.PlmInstanceId, partsData, CancellationTokenSourceIfSupported.Token,
                        out bool tableErrorsLogged);
                    // Rejected parts in one table do not stop the other tables. The flags are
                    // ORed, so a single table with rejections makes the run return WithErrors.
                    errorsLogged |= tableErrorsLogged;
                    partsCount += partsData.Count;
                }
            }
            analyticsMonitor?.TrackFeatureValue("CustomParts", "Quantity", partsCount);
            if (errorsLogged)
            {
                return SynchronizationResult.WithErrors;
            }

            return SynchronizationResult.Success;
        }

        public CancellationTokenSource CancellationTokenSourceIfSupported { get; } = new CancellationTokenSource();

        public event EventHandler<SynchronizationProgressEventArgs> Progress;

        private PlmPartSyncClient Login()
        {
            RaiseProgress(string.Format(LocalizedStrings.Synchronization_Message_LogOn, Configuration.Destination.Name), false);

            try
            {
                return PlmPartSyncClientFactory.LoginToServer(Configuration.Destination);
            }
            catch (SynchronizationException)
            {
                // Errors that already carry a localized synchronization message pass through
                // unchanged. Anything else is logged and wrapped with the cannot-login message.
                throw;
            }
            catch (Exception x)
            {
                Log.Error("Cannot login to destination:\n{0}", x);
                throw new SynchronizationException(
                    string.Format(LocalizedStrings.Synchronization_Error_CannotLogin, x.Message), x);
            }
        }

        private IEnumerable<DTOPlmPart> ReadParts(PartDataSourceTable table)
        {
            RaiseProgress(string.Format(LocalizedStrings.Synchronization_Message_ExtractingDataForTable0, table.Name), false);

            Log.Info("Extracting data from table '{0}'", table.Name);

            return PlmPartReader.ReadParts(table);
        }

        private void UploadParts(PlmPartSyncClient client, string plmInstanceId, ICollection<DTOPlmPart> parts, CancellationToken cancellationToken,
            out bool errorsLogged)
        {
            errorsLogged = false;
            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                // This is checked before anything is removed, so a table without an instance id
                // never reaches the server calls.
                if (string.IsNullOrWhiteSpace(plmInstanceId))
                    throw new SynchronizationException(LocalizedStrings.Synchronization_Message_PlmInstanceIdCannotBeEmpty);

                RaiseProgress(string.Format(LocalizedStrings.Synchronization_Message_DeletingAllPartsForTable0FromServer, plmInstanceId), canStopNow: true);

                Log.Info("Removing All Parts for PlmInstanceId '{0}'", plmInstanceId);

                // Everything stored for the instance is removed before the upload, so each run
                // replaces the instance's parts instead of merging them with earlier uploads.
                client.RemoveAllPartsAsync(plmInstanceId, cancellationToken).GetAwaiter().GetResult();

                RaiseProgress(string.Format(LocalizedStrings.Synchronization_Message_SendingDataForTable0ToServer, plmInstanceId), canStopNow: true);

                Log.Info("Sending {0} manufacturer parts for PlmInstanceId '{1}')", parts.Count, plmInstanceId);

                var allResults = client.UploadPartAsync(plmInstanceId, parts, cancellationToken).GetAwaiter().GetResult();
                // Only the failed items are kept. Each one is logged and sets errorsLogged, while
                // an upload with no failures just logs completion.
                var results = allResults.Where(item => !item.Success).ToList();

                if (results.Any())
                {
                    foreach (var result in results)
                    {
                        Log.Error(result.ManufacturerName + " - "+result.MPN + "  :  "+result.Message);
                        errorsLogged = true;
                    }
                }
                else
                {
                    Log.Info("Synchronization accomplished successfully");
                }
            }
            catch (OperationCanceledException opEx)
            {
                // Token cancellation, whether it comes from ThrowIfCancellationRequested or from
                // the server calls, is reported as a user stop. The next catch rethrows a stop
                // raised by RaiseProgress as it is, so it is not wrapped as a load error by the
                // general catch.
                throw new SynchronizationStoppedByUserException(opEx);
            }
            catch (SynchronizationStoppedByUserException)
            {
                throw;
            }
            catch (Exception x)
            {
                Log.Warn("Error retrieving data from '{0}': {1}", plmInstanceId, x);
                throw new SynchronizationException(
                    string.Format(LocalizedStrings.Synchronization_Error_CannotLoadDataForTable01, plmInstanceId, x.Message), x);
            }
        }

        private void RaiseProgress(string status, bool canStopNow)
        {
            var args = new SynchronizationProgressEventArgs(status);
            Progress?.Invoke(this, args);

            // A handler's Cancel is honored only when canStopNow is true. The log-on and
            // extraction messages pass false, so a cancel request made during them is ignored.
            if (args.Cancel && canStopNow)
            {
                throw new SynchronizationStoppedByUserException(null);
            }
        }
    }
}
