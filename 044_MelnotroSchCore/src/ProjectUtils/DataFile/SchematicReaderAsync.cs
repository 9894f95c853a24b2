/*
 * Loads a project's schematic documents on a background task, largest files first, and retries
 * until the loaded set matches the provider's current document list. LoadSchematics takes the
 * sheet loading locks and then starts Load. Load runs the base class's parallel pass, compares the
 * result against the provider and hands the schematics to the project data. On success the
 * builders go to actionOnComplete. Cancellation or failure calls actionOnCancel, and a faulted
 * task is reported to the unhandled-exception consumer.
 */
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Debug;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Data.Project;
using Project = Melnotro.Sch.Data.Project.Project;
using Melnotro.Sch.Interfaces.Core;
using Melnotro.Sch.Interfaces.Design;

using NLog;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Melnotro.Sch.Core.ProjectUtils.DataFile
{
    public class SchematicReaderAsync : SchematicReaderBase
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private void Load(
            List<Project.DocumentInfo> documents,
            IProjectInfoProvider projectInfoProvider,
            Design.ProjectData projectData,
            CancellationToken cancellationToken,
            Action<IEnumerable<SchematicBuilder>> actionOnComplete = null,
            Action actionOnCancel = null)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            // When the debug adapter sets a loading delay, the thread sleeps that many seconds
            // first; for example, a value of 3 gives a 3000 ms sleep.
            if (DebugAdapter.Instance.ProjectLoadingDelay != 0)
            {
                Logger.Warn("Project Loading delay: {0} s", DebugAdapter.Instance.ProjectLoadingDelay);
                Thread.Sleep(1000 * DebugAdapter.Instance.ProjectLoadingDelay);
            }

            try
            {
                // Installed before loading, so the project data holds a loader that reads single
                // sheets in the Shallow state.
                projectData.SheetContentLoader = new SheetContentLoader();

                Logger.Debug("SchematicReaderSync Load Project Async");

                // Sort so largest files would be loaded first
                documents = SortByFileSize(documents);

                Logger.Info("Project loading... Documents: {0}", documents.Count);
                
                // Repeat while not synchronized with "documents" list.
                ProjectDataStage projectDataStage;
                // Each pass loads the whole list. If the provider now reports a different list,
                // that pass's results are discarded and the new list is loaded. The loop ends only
                // on cancellation, an exception or a matching list.
                while (true)
                {
                    projectDataStage = LoadSchematicDataParallel(documents, projectData.IdGenerator, cancellationToken);
                    // Checked after each pass because the parallel load only skips the remaining
                    // documents on cancellation; it still returns normally.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        Logger.Debug("Load Project Data cancelled");
                        actionOnCancel?.Invoke();
                        return; // Exit from "try" and "Task.Run" block
                    }

                    List<Project.DocumentInfo> current = projectInfoProvider.GetDocumentInfoList();
                    
                    if (Project.DocumentInfo.AreTheSame(documents, current))
                    {
                        // Lists are equal
                        if(current.Count != projectDataStage.Schematics.Count)
                        {
                            // A lower schematic count means some documents failed to load or gave
                            // no schematic. These are logged and skipped, not retried.
                            Logger.Error("Documents: {0} is different than numbers of schematics: {1}", documents.Count, projectDataStage.Schematics.Count);
                        }

                        // The schematics reach the project data here, before the second
                        // cancellation check, so a late cancellation still leaves them added.
                        projectData.AddSchematicsIfNotExists(projectDataStage.Schematics);
                        break; // Complete the load
                    }

                    Logger.Info("Current List is not the same what was during previous call");
                    Logger.Info("Document info count: {0}", documents.Count);
                    Logger.Info("Current Document info count: {0}", current.Count);

                    documents = current; // Repeat the loop with another document info list
                }

                if (cancellationToken.IsCancellationRequested)
                {
                    Logger.Debug("Load Project Data cancelled");
                    actionOnCancel?.Invoke();
                    return; // Exit from "try" and "Task.Run" block
                }

                actionOnComplete?.Invoke(projectDataStage.SchematicBuilders);
            }
            catch (Exception exception)
            {
                Logger.Error("Load Project Data break the process of load project data", exception);

                // The cancel callback also runs on failure. The exception is then rethrown so the
                // task faults and the continuation in LoadSchematics reports it.
                actionOnCancel?.Invoke();
                throw;
            }
            finally
            {
                Logger.Debug("LoadProjectData finally Thread id: {0}", Thread.CurrentThread.ManagedThreadId);
            }

            // Reached only when loading completes; both cancel returns and the rethrow skip this
            // log.
            Logger.Info("Load Project {2} Completed, {0} schematics ({1:g})", projectData.Schematics.Values.Count(), stopWatch.Elapsed, projectData.ProjectFilePath);
        }

        
        /// <summary>
        /// Stores each document's size on its info, using 0 when the file cannot be read, and
        /// returns a new list ordered largest first. OrderByDescending is stable, so sizes 10, 500,
        /// 0, 10 come back as 500, 10, 10, 0, with the two tens in their original order.
        /// </summary>
        private List<Project.DocumentInfo> SortByFileSize(List<Project.DocumentInfo> documents)
        {
            documents.ForEach(doc =>
            {
                long size;
                try
                {
                    size = new FileInfo(doc.FullPath).Length;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                    size = 0;
                }

                doc.FileSize = size;
            });
            return documents.OrderByDescending(doc => doc.FileSize).ToList();
        }

        public override async void LoadSchematics(
            IProjectInfoProvider projectInfoProvider,
            Design.ProjectData projectData,
            Action<IEnumerable<SchematicBuilder>> actionOnComplete = null,
            Action actionOnCancel = null,
            Func<CancellationToken> cancellationToken = null)
        {
            CancellationToken token = cancellationToken?.Invoke() ?? CancellationToken.None;
            // When the task does not fault, the OnlyOnFaulted continuation is cancelled, and
            // awaiting it throws TaskCanceledException. The catch below absorbs that as the normal
            // success path.
            try
            {
                var documents = projectInfoProvider.GetDocumentInfoList();
                // A lock is taken for every listed sheet here. Each is released as its document
                // finishes inside the base class's parallel load.
                SchDataModel2.Instance.GetProjectSheetsLoadingLocks(documents.Select(document => document.FullPath), projectData.ProjectFilePath);
                
                // The continuation runs only on fault and reports to the unhandled-exception
                // consumer; a cancelled token is handled inside Load, which always runs so the
                // sheet locks are released.
                await Task.Factory.StartNew(() => Load(documents, projectInfoProvider, projectData, token, actionOnComplete, actionOnCancel), CancellationToken.None).ContinueWith(tsk =>
                {
                    Logger.Fatal("Schematic loading problem", tsk.Exception);
                    IoCProvider.Resolve<IUnhandledExceptionConsumer>().Process(tsk.Exception);
                }, TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (TaskCanceledException)
            {
                // do nothing
            }
        }
    }
}
