/*
 * Runs a sequential download-then-upload pass over the base class's AttachmentIds. Each id is
 * parsed as a URI and downloaded into the temp folder by a private AttachmentsDownloadManager
 * subclass; if the download succeeds, the file is handed to UploadFileAsync. While a download
 * runs, its progress properties are copied onto this manager by a PropertyChanged handler that is
 * attached before each file and detached after it. Upload errors other than cancellation are
 * collected instead of stopping the loop. The outcome is reported once, at the end, through
 * TaskSource, with a warning dialog when only some files failed.
 */
namespace Plugins.PartRequests.Wpf
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Threading;

    using Melnotro.Controls.Wpf;

    using DXP;

    using VaultExplorer.Common.Classes;
    using VaultExplorer.Common.Interfaces.Services;
    using VaultExplorer.Common.Managers;

    public class AttachmentsFromSuppliersUploadManager : AttachmentsUploadManager
    {
        /// <summary>
        /// Condition for every Logger.DebugIf call in this class, so all the per-file trace lines
        /// share one switch; the plain Logger.Debug error calls do not depend on it.
        /// </summary>
        private const bool DeepDiagnosticEnabled = false;

        /// <summary>
        /// Filled through the MEF Import attribute rather than the constructor; it is used only for
        /// the warning shown when some, but not all, uploads fail.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        private IUserInteractionService userInteractionService;

        public AttachmentsFromSuppliersUploadManager(
            IPartRequestDataProvider dataProvider,
            IList<string> fileNames)
            : base(dataProvider, fileNames)
        {
        }

        /// <summary>
        /// Files are handled one at a time because each iteration awaits its download and upload.
        /// Exceptions are caught and passed to TaskSource instead of escaping this method.
        /// </summary>
        protected override async System.Threading.Tasks.Task OnStart()
        {
            Logger.DebugIf(DeepDiagnosticEnabled, "-----------------------------------------");
            Logger.DebugIf(
                DeepDiagnosticEnabled, 
                "(" + System.Environment.CurrentManagedThreadId
                + "): Download/Upload attachments from suppliers started!");

            // Holds only the items from successful uploads, in AttachmentIds order.
            var resultItems = new System.Collections.Generic.List<StringItemWithID>();
            var uiDispatcher = this.UiDispatcher;
            // Starting scale until the first download manager reports its own ProgressMaxValue
            // through the handler.
            this.ProgressMaxValue = 100;

            // Holds the original attachment ids, not temp paths, whose upload threw; it is written
            // from inside the continuation rather than from the loop body.
            var inaccessibleFiles = new ConcurrentBag<string>();
            try
            {
                string filePath = null;
                for (int fileNum = 0; fileNum < AttachmentIds.Count; fileNum++)
                {
                    var attachmentId = AttachmentIds[fileNum];
                    // Throws UriFormatException for an id that is not an absolute URI, which ends
                    // the whole run through the outer catch.
                    var attachmentUri = new System.Uri(attachmentId);
                    var fileName = System.IO.Path.GetFileName(attachmentUri.LocalPath);

                    // Example: a URI whose local path ends in spec.pdf gives filePath <temp
                    // folder>\spec.pdf.
                    filePath = System.IO.Path.Combine(
                        System.IO.Path.GetTempPath(), 
                        fileName);
                    // The download manager takes one "absolute URI|local path" string per item, so
                    // this array always has exactly one entry.
                    var downloadItems = new[] { $"{attachmentUri.AbsoluteUri}|{filePath}" };

                    Logger.DebugIf(
                        DeepDiagnosticEnabled, 
                        "(" + System.Environment.CurrentManagedThreadId 
                        + $"): Download/Upload attachments from suppliers: #{fileNum} -> '{downloadItems[0]}' ....");
                    // A fresh download manager per file, given this manager's dispatcher so both
                    // use the same UI dispatcher.
                    var downloadManager = new AttachmentsDownloadManagerEx(this.DataProvider, downloadItems, uiDispatcher);

                    // subscribe progress changed event
                    downloadManager.PropertyChanged += this.OnDownloadManagerPropertyChanged;

                    // The continuation runs only if the download ran to completion. If the
                    // download faulted or was cancelled, the continuation is cancelled, Unwrap
                    // yields a cancelled task, and the await throws into the outer catch, so the
                    // whole run fails instead of this file being recorded as inaccessible.
                    var item = await downloadManager.DownloadFileAsync()
                                   .ContinueWith(async (t, s) =>
                                   {
                                       Logger.DebugIf(
                                           DeepDiagnosticEnabled, 
                                           "(" + System.Environment.CurrentManagedThreadId 
                                           + $"): Download/Upload attachments from suppliers: #{fileNum} -> '{downloadItems[0]}' download finished.");
                                       
                                       // The state tuple holds fileNum, attachmentId, filePath and
                                       // the failure bag as they were when the continuation was
                                       // created. Item1 and Item3 feed the upload; Item2 is what
                                       // gets reported on failure.
                                       var taskState = (System.Tuple<int, string, string, ConcurrentBag<string>>)s;
                                       try
                                       {
                                           return await this.UploadFileAsync(taskState.Item1, taskState.Item3);
                                       }
                                       catch (System.OperationCanceledException ex)
                                       {
                                           Logger.Debug(ex);
                                           // Cancellation is rethrown, so it reaches the outer
                                           // catch and fails the run instead of counting as one
                                           // inaccessible file.
                                           throw;
                                       }
                                       catch (System.Exception ex)
                                       {
                                           Logger.Debug(ex);
                                           Logger.Debug($"Failed 'download prepared attachment' task (url: {taskState.Item2}) with error:" + ex.Message);
                                           // Records the attachment id; the null item returned
                                           // next is filtered out after the await.
                                           taskState?.Item4.Add(taskState?.Item2);
                                           return default(StringItemWithID);
                                       }
                                   }, System.Tuple.Create(fileNum, attachmentId, filePath, inaccessibleFiles), System.Threading.Tasks.TaskContinuationOptions.OnlyOnRanToCompletion)
                                   .Unwrap()
                                   .ConfigureAwait(continueOnCapturedContext: false);

                    // unsubscribe progress changed event
                    downloadManager.PropertyChanged -= this.OnDownloadManagerPropertyChanged;
                    Logger.DebugIf(
                        DeepDiagnosticEnabled, 
                        "(" + System.Environment.CurrentManagedThreadId
                        + $"): Download/Upload attachments from suppliers: #{fileNum} -> '{downloadItems[0]}' upload finished.");
                    // Failed uploads yield a default item, which is not counted as a result.
                    if (item != null)
                    {
                        resultItems.Add(item);
                    }
                }

                // If there are no failures and no results (an empty id list), TaskSource is
                // completed with the empty list.
                if (inaccessibleFiles.Any())
                {
                    // One failed id per line, used both in the log and in the user-facing message.
                    var message = string.Join(System.Environment.NewLine, inaccessibleFiles);
                    Logger.DebugIf(DeepDiagnosticEnabled, "Download prepared attachments task finished with error for files: " + message);

                    // Partial success: the caller receives the uploaded items, then the user sees
                    // a warning listing the failed ids.
                    if (resultItems.Any())
                    {
                        TaskSource.TrySetResult(resultItems);
                        this.userInteractionService.ShowWarningMessage(Properties.Resources.ErrorMsg_FilesWasNotDownloaded, message);
                        return;
                    }

                    // Every upload that was attempted failed, so the task faults; the resource
                    // string is used as a format whose argument is the id list.
                    TaskSource.TrySetException(new System.InvalidOperationException(
                        string.Format(Properties.Resources.ErrorMsg_FilesWasNotDownloaded, message)));
                }
                else
                {
                    Logger.DebugIf(DeepDiagnosticEnabled, "Upload attachments task successfully finished!");
                    TaskSource.TrySetResult(resultItems);
                }
            }
            catch (System.Exception ex)
            {
                Logger.Debug(ex);
                // Covers bad URIs, failed or cancelled downloads and cancelled uploads; items that
                // were already uploaded are not returned in this case.
                TaskSource.TrySetException(ex);
            }
        }

        /// <summary>
        /// Copies the three progress properties of the current download manager onto this manager
        /// and ignores other property names. The cast relies on the sender being one of the
        /// per-file managers subscribed in OnStart.
        /// </summary>
        private void OnDownloadManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var downloadManager = (AttachmentsAbstractManager)sender;
            switch (e.PropertyName)
            {
                case nameof(AttachmentsDownloadManager.ProgressValue):
                    this.ProgressValue = downloadManager.ProgressValue;
                    break;

                case nameof(AttachmentsDownloadManager.ProgressMaxValue):
                    this.ProgressMaxValue = downloadManager.ProgressMaxValue;
                    break;

                case nameof(AttachmentsDownloadManager.ProgressMessage):
                    this.ProgressMessage = downloadManager.ProgressMessage;
                    break;
            }
        }

        /// <summary>
        /// Exposes the base download manager's protected OnStart as an awaitable call and takes the
        /// outer manager's dispatcher; its single item id is the "uri|path" string built in the
        /// loop.
        /// </summary>
        private class AttachmentsDownloadManagerEx :
            AttachmentsDownloadManager
        {
            public AttachmentsDownloadManagerEx(
                IPartRequestDataProvider dataProvider,
                System.Collections.Generic.IList<string> itemIds,
                Dispatcher uiDispatcher)
                : base(dataProvider, itemIds)
            {
                this.UiDispatcher = uiDispatcher;
            }

            /// <summary>
            /// Awaits OnStart directly, so the returned task carries the download's completion,
            /// fault or cancellation into the ContinueWith chain.
            /// </summary>
            public async Task DownloadFileAsync()
            {
                await this.OnStart();
            }
        }
    }
}
