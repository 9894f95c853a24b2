/*
 * Moves part-request attachments between local files and the server, as please-wait view models.
 * Both managers take the data provider and attachment id list from the abstract base. They report
 * their outcome through its TaskCompletionSource, which callers await via AsyncTask, and OnStart
 * catches failures and stores them in that task instead of throwing. The download manager fetches
 * one file with WebClient. The upload manager asks the begin-upload URL for a file id per file,
 * then posts the file in chunks of up to 5 MB as multipart form requests. AttachmentsStorage holds
 * lists of entries to add and delete.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Errors;
using VaultExplorer.Common.Managers;
using VaultExplorer.Common.Utils;
using CommonProperties = VaultExplorer.Common.Wpf.Properties;
using ViewModels = VaultExplorer.Common.Wpf.ViewModels;

namespace Plugins.PartRequests.Wpf
{
    public abstract class AttachmentsAbstractManager : ViewModels.PleaseWaitViewModel
    {
        public AttachmentsAbstractManager(IPartRequestDataProvider dataProvider, IList<string> attachmentIds)
        {
            ContractsHelper.RequiresNotNullArgument(dataProvider, nameof(dataProvider));
            ContractsHelper.RequiresNotNullArgument(attachmentIds, nameof(attachmentIds));

            this.DataProvider = dataProvider;
            this.AttachmentIds = attachmentIds;
        }

        public IPartRequestDataProvider DataProvider { get; }

        /// <summary>
        /// Completed by the subclasses with TrySetResult or TrySetException; once the task has
        /// completed, later attempts are ignored.
        /// </summary>
        protected TaskCompletionSource<IList<StringItemWithID>> TaskSource { get; } = new TaskCompletionSource<IList<StringItemWithID>>();

        public IList<string> AttachmentIds { get; }

        public Task<IList<StringItemWithID>> AsyncTask => this.TaskSource.Task;
    }

    public class AttachmentsDownloadManager : AttachmentsAbstractManager
    {
        private const bool DeepDiagnosticEnabled = false;

        public AttachmentsDownloadManager(IPartRequestDataProvider dataProvider, IList<string> itemIds)
            : base(dataProvider, itemIds)
        { }

        protected override async Task OnStart()
        {
            Logger.DebugIf(DeepDiagnosticEnabled, "Download attachment task started!");

            this.ProgressMessage = CommonProperties.Resources.Text_PleaseWait;

            try
            {
                // Only the first id is used, and it must have the form "attachmentId|localPath";
                // "abc|C:\tmp\f.pdf" gives id abc and path C:\tmp\f.pdf. An empty list or a value
                // without '|' throws, and the exception lands in the catch below.
                var args = this.AttachmentIds.First().Split('|');

                var localFilePath = args[1];

                var attachmentUri = this.DataProvider.GetDownloadAttachmentURL(args[0]);

                int counter = 0;

                Exception downloadException = null;

                using (var fileDownloader = new WebClient())
                {
                    // Progress is set on the 1st, 501st, 1001st and later events as a rounded-up
                    // percentage; 1,000 of 3,000 bytes gives 34. Cancellation is checked on every
                    // event.
                    fileDownloader.DownloadProgressChanged += (sender, events) =>
                    {
                        if ((counter++ % 500) == 0)
                        {
                            this.ProgressValue = (int)Math.Ceiling(events.BytesReceived * 100f / events.TotalBytesToReceive);
                        }

                        if (this.CancellationToken.IsCancellationRequested)
                        {
                            fileDownloader.CancelAsync();
                        }
                    };

                    // Records an error only for a download that was not cancelled; the outcome
                    // below is chosen from this variable after the await.
                    fileDownloader.DownloadFileCompleted += (sender, events) =>
                    {
                        if (!events.Cancelled && events.Error != null)
                        {
                            downloadException = events.Error;
                            Logger.DebugIf(DeepDiagnosticEnabled, $"Unexpected error occured on download attachment: {downloadException?.Message}");
                        }
                    };

                    await fileDownloader.DownloadFileTaskAsync(new Uri(attachmentUri), localFilePath);

                    Logger.DebugIf(DeepDiagnosticEnabled, $"Download attachment file task finished. (local file:{localFilePath})");
                }

                if (downloadException == null)
                {
                    // Success is signalled with a null list, since a download produces no id
                    // items.
                    this.TaskSource.TrySetResult(null);
                }
                else
                {
                    this.TaskSource.TrySetException(downloadException);
                }
            }
            catch (Exception ex)
            {
                Logger.Debug(ex);
                this.TaskSource.TrySetException(ex);
            }
        }
    }

    public class AttachmentsUploadManager : AttachmentsAbstractManager
    {
        /// <summary>
        /// The session id and both URLs are read once in the constructor, which rejects empty
        /// values.
        /// </summary>
        private string sessionId;
        private string beginUploadUrl;
        private string uploadUrl;

        private const string ParameterFileId = "fileId";
        private const string ParameterFileName = "fileName";
        private const string ParameterSessionId = "sessionId";
        private const string RequestMethod = "POST";
        private const bool DeepDiagnosticEnabled = true;

        public AttachmentsUploadManager(IPartRequestDataProvider dataProvider, IList<string> fileNames)
            : base(dataProvider, fileNames)
        {
            this.sessionId = this.DataProvider.GetCurrentSessionHandle();
            this.beginUploadUrl = this.DataProvider.GetBeginUploadAttachmentURL();
            this.uploadUrl = this.DataProvider.GetUploadAttachmentURL();

            ContractsHelper.RequiresNonEmptyArgument(this.sessionId, ParameterSessionId);
            ContractsHelper.RequiresNonEmptyArgument(this.beginUploadUrl, nameof(this.beginUploadUrl));
            ContractsHelper.RequiresNonEmptyArgument(this.uploadUrl, nameof(this.uploadUrl));
        }

        /// <summary>
        /// Uploads one file. A begin-upload POST of the file name and session returns the new file
        /// id. The file is then sent chunk by chunk, each chunk in its own multipart request
        /// carrying the form fields and the bytes. Returns the id paired with the file name.
        /// fileNum is shown in the progress message exactly as passed, starting at 0.
        /// </summary>
        protected virtual async Task<StringItemWithID> UploadFileAsync(int fileNum, string filePath)
        {
            var fileName = Path.GetFileName(filePath);

            Logger.DebugIf(DeepDiagnosticEnabled, $"Uploading of '{filePath}'....");

            var parameters = new NameValueCollection
            {
                { ParameterFileName, fileName },
                { ParameterSessionId, this.sessionId },
            };

            string newFileGuid;

            using (var webClient = new WebClient())
            {
                webClient.QueryString = parameters;

                var fileIDData = webClient.UploadValues(this.beginUploadUrl, RequestMethod, parameters);
                // All double quotes are removed from the reply, so a JSON string reply "id"
                // becomes id.
                newFileGuid = System.Text.Encoding.UTF8.GetString(fileIDData).Replace("\"", string.Empty);
            }

            var fileSize = new FileInfo(filePath).Length;

            this.ProgressValue = 0;
            this.ProgressMessage = 
                String.Format(Properties.Resources.TextFormat_ProcessedFile_0_num_1_of_2, fileName, fileNum, this.AttachmentIds.Count);

            // fileId is added only after the begin call, so it is sent only with the chunk
            // requests.
            parameters.Add(ParameterFileId, newFileGuid);

            // A chunk is the file size capped at 5 MB and at least 1 byte: a 12 MB file is sent as
            // chunks of 5, 5 and 2 MB.
            var chunkSize = Math.Max(1, Math.Min(5*1024*1024, (int)fileSize));

            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read, chunkSize, true))
            {
                Logger.DebugIf(DeepDiagnosticEnabled, $"'{filePath}' open for async read (buffer side:{chunkSize})!");

                var buffer = new byte[chunkSize];

                fileStream.Position = 0;

                long offset = 0;

                // Stops when every byte is sent or the manager is cancelled; an empty file has
                // offset equal to size at once and sends no chunk.
                while (offset != fileSize && !this.IsCancelled)
                {
                    var bytesRead = await fileStream.ReadAsync(buffer, 0, chunkSize, this.CancellationToken).ConfigureAwait(false);

                    Logger.DebugIf(DeepDiagnosticEnabled, $"Read {bytesRead} bytes from '{filePath}'.");

                    this.CancellationToken.ThrowIfCancellationRequested();

                    // A short read, such as the final chunk, shrinks the buffer and chunkSize to
                    // the bytes actually read.
                    if (bytesRead != buffer.Length)
                    {
                        chunkSize = bytesRead;

                        var truncatedBuffer = new byte[bytesRead];
                        Array.Copy(buffer, truncatedBuffer, bytesRead);
                        buffer = truncatedBuffer; //Resizes array.
                    }

                    // A new boundary built from the current tick count in hex is used for each
                    // chunk request.
                    var boundary = "----------------------------" + DateTime.Now.Ticks.ToString("x");
                    var httpWebRequest2 = (HttpWebRequest)WebRequest.Create(this.uploadUrl);
                    httpWebRequest2.ContentType = "multipart/form-data; boundary=" + boundary;
                    httpWebRequest2.Method = RequestMethod;
                    httpWebRequest2.KeepAlive = true;
                    httpWebRequest2.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    httpWebRequest2.Headers.Add("X-ChunksUpload", "1");

                    byte[] requestData;

                    using (var memStream = new MemoryStream())
                    {
                        var boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

                        var formdataTemplate = "\r\n--" + boundary + "\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}";

                        // The form fields are written first, each one preceded by a boundary line,
                        // then the file part follows between two boundaries.
                        foreach (var param in parameters.Keys)
                        {
                            var formitem = string.Format(formdataTemplate, param, parameters[(string)param]);
                            var formitembytes = System.Text.Encoding.UTF8.GetBytes(formitem);
                            memStream.Write(formitembytes, 0, formitembytes.Length);
                        }

                        memStream.Write(boundarybytes, 0, boundarybytes.Length);

                        // The file part uses the full local path as both its name and its
                        // filename.
                        var headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n Content-Type: application/octet-stream\r\n\r\n";
                        var header = string.Format(headerTemplate, filePath, filePath);
                        var headerbytes = System.Text.Encoding.UTF8.GetBytes(header);

                        memStream.Write(headerbytes, 0, headerbytes.Length);
                        memStream.Write(buffer, 0, bytesRead);
                        memStream.Write(boundarybytes, 0, boundarybytes.Length);

                        memStream.Position = 0;
                        requestData = new byte[memStream.Length];
                        memStream.Read(requestData, 0, requestData.Length);
                    }

                    Logger.DebugIf(DeepDiagnosticEnabled, $"Prepared web-request buffer of {requestData.Length} bytes from file: '{filePath}'.");

                    this.CancellationToken.ThrowIfCancellationRequested();

                    using (var requestStream = await Task.Factory.FromAsync(httpWebRequest2.BeginGetRequestStream, httpWebRequest2.EndGetRequestStream,
                        TaskCreationOptions.None))
                    {
                        await requestStream.WriteAsync(requestData, 0, requestData.Length, this.CancellationToken).ConfigureAwait(false);
                    }

                    Logger.DebugIf(DeepDiagnosticEnabled, $"WriteAsync web-request buffer for file: '{filePath}'.");

                    this.CancellationToken.ThrowIfCancellationRequested();

                    // The response body is not read; an error status surfaces as a WebException
                    // from EndGetResponse and ends the upload.
                    using (var webResponse = await Task.Factory.FromAsync(httpWebRequest2.BeginGetResponse, httpWebRequest2.EndGetResponse,
                        TaskCreationOptions.None).ConfigureAwait(false))
                    {
                    }

                    offset += bytesRead;

                    // Percent of the file sent, rounded up: after 5 of 12 MB this is 42.
                    this.ProgressValue = (int)Math.Ceiling((offset * 100.0d) / fileSize);

                    Logger.DebugIf(DeepDiagnosticEnabled, $"Progress: {this.ProgressValue} -> {offset}/{fileSize}");
                }
            }

            return new StringItemWithID(newFileGuid, fileName);
        }

        /// <summary>
        /// Uploads the files one after another in list order, checking for cancellation before
        /// each, so the result list matches the input order. Any failure, including cancellation,
        /// skips the remaining files and faults AsyncTask with that exception.
        /// </summary>
        protected override async Task OnStart()
        {
            this.ProgressMaxValue = 100;

            Logger.DebugIf(DeepDiagnosticEnabled, $"Upload attachments task started (target url: {uploadUrl})");

            try
            {
                var resultItems = new List<StringItemWithID>();

                for (int fileNum = 0; fileNum < this.AttachmentIds.Count; fileNum++)
                {
                    var filePath = this.AttachmentIds[fileNum];
                    this.CancellationToken.ThrowIfCancellationRequested();

                    var item = await this.UploadFileAsync(fileNum, filePath);

                    resultItems.Add(item);
                }

                Logger.DebugIf(DeepDiagnosticEnabled, "Upload attachments task successfully finished!");

                this.TaskSource.TrySetResult(resultItems);
            }
            catch (Exception ex)
            {
                Logger.Debug(ex);
                this.TaskSource.TrySetException(ex);
            }
        }
    }

    /// <summary>
    /// Use this constructor with any bool to get both lists; default(AttachmentsStorage) or the
    /// parameterless form leaves them null.
    /// </summary>
    public struct AttachmentsStorage
    {
        public AttachmentsStorage(bool skipInit) : this()
        {
            this.ToDelete = new List<string>();
            this.ToAdd = new List<string>();
        }

        public List<string> ToDelete { get; }

        public List<string> ToAdd { get; }
    }
}
