/*
 * Talks to the import service over HTTP. StartCsvImport uploads the zip as multipart form data,
 * keeps the returned request and task ids, picks a status checker and reads a PLM instance id.
 * CheckImportStatus, LoadImportLogs and StopImport then reuse that state, so StartCsvImport must
 * be called first; the status and log methods throw InvalidOperationException until an upload has
 * succeeded. Status comes from one of two nested checkers. For non-cloud servers it comes from
 * event notifications matched on both ids; for cloud servers it comes from the state of the status
 * endpoint. Every request sends the session id in the Authorization header, and all URLs are built
 * from the discovered EIS endpoint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using Melnotro.Sdk.DxpAppServer;
using Newtonsoft.Json;
using NLog;

namespace ComponentSync.Core.Execution
{
    public class ComponentSyncServerClient : IComponentSyncServerClient, IDisposable
    {
        /// <summary>
        /// Uses the same logger name as ComponentSyncExecutor, so both write to the same log.
        /// </summary>
        private static readonly ILogger log = LogManager.GetLogger("ComponentSyncExecutor");
        
        /// <summary>
        /// Paths appended to the EIS service URL. The status path serves GET to read the state and
        /// DELETE to stop the import.
        /// </summary>
        private const string EisCsvImportUrlSuffix = "/api/v1/integration/plm/sync2plm/csv";
        private const string EisLogsUrlSuffix = "/api/v1/integration/plm/logs";
        private const string EisStatusUrlSuffix = "/api/v1/integration/plm/sync2plm";

        // magic constant
        private const string ApplicationGuid = "00000000-0000-0000-0000-000000000000";
        
        private readonly string sessionId;
        private readonly ServiceDiscovery serviceDiscovery;
        private readonly bool isCloud;

        /// <summary>
        /// Null until StartCsvImport succeeds. It is chosen by isCloud, owned by this client and
        /// disposed in Dispose.
        /// </summary>
        private StatusChecker statusChecker;

        /// <summary>
        /// Ids returned by the upload, used to match notifications and to build the logs URL.
        /// </summary>
        private EisResponse csvImportEisResponse;

        /// <summary>
        /// Set once a stop request gets a response, whatever its status. If sending throws, it
        /// stays false and the next call tries again.
        /// </summary>
        private bool stopRequestSent;

        /// <summary>
        /// Filled by the GET at the end of StartCsvImport. It stays null if that GET fails, and is
        /// sent as is in the stop request.
        /// </summary>
        private string plmInstanceId;

        public ComponentSyncServerClient(string sessionId, ServiceDiscovery serviceDiscovery, bool isCloud)
        {
            this.sessionId = sessionId;
            this.serviceDiscovery = serviceDiscovery;
            this.isCloud = isCloud;
        }

        /// <summary>
        /// Disposes only the status checker; each HttpClient in this class lives for a single
        /// request.
        /// </summary>
        public void Dispose()
        {
            statusChecker?.Dispose();
        }

        /// <summary>
        /// Sends a zip file to server and starts import task.
        /// </summary>
        public void StartCsvImport(string zipFilePath)
        {
            // Send the data
            using (var requestClient = new HttpClient())
            {
                requestClient.DefaultRequestHeaders.Add("Authorization", "AFSSessionID " + sessionId);

                using (var requestContent = new MultipartFormDataContent())
                {
                    // The zip is streamed from disk as the form field named file, under its own
                    // file name.
                    var zipContent = new StreamContent(new FileStream(zipFilePath, FileMode.Open));
                    zipContent.Headers.Add("Content-Type", "application/octet-stream");
                    requestContent.Add(zipContent, "file", Path.GetFileName(zipFilePath));

                    // .Result blocks until the response arrives. A transport failure surfaces as
                    // AggregateException, which the executor wraps like any other error.
                    using (var response = requestClient.PostAsync(EisCsvImportUrl, requestContent).Result)
                    {
                        var content = response.Content.ReadAsStringAsync().Result;

                        if (!response.IsSuccessStatusCode)
                        {
                            // For empty or non-JSON error bodies, the raw content is used as the
                            // message.
                            var error = TryDeserializeError(content);
                            // For example, a body of {"Message":"Quota exceeded"} gives "Failed to
                            // upload data to the server: \nQuota exceeded".
                            string errorMessage = "Failed to upload data to the server: \n" + (error?.Message ?? content);
                            log.Fatal(errorMessage);
                            throw new SynchronizationException(errorMessage);
                        }

                        // The checker constructors throw ArgumentNullException if this
                        // deserializes to null or the session id is blank, which leaves
                        // statusChecker null.
                        csvImportEisResponse = JsonConvert.DeserializeObject<EisResponse>(content);
                        
                        if (isCloud)
                        {
                            statusChecker = new CloudStatusChecker(serviceDiscovery, csvImportEisResponse, sessionId, EisStatusUrl);    
                        }
                        else
                        {
                            statusChecker = new OnPremStatusChecker(serviceDiscovery, csvImportEisResponse, sessionId);
                        }
                    }
                }
            }

            // get PLM instance ID
            using (var requestClient = new HttpClient())
            {
                requestClient.DefaultRequestHeaders.Add("Authorization", "AFSSessionID " + sessionId);

                // A second request to the status endpoint, read only for the PLM instance id. If
                // it fails, the error is logged and not thrown, so the upload still counts as
                // started.
                using (var response = requestClient.GetAsync(EisStatusUrl).Result)
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var content = response.Content.ReadAsStringAsync().Result;
                        var status = JsonConvert.DeserializeObject<EisStatusResponse>(content);
                        plmInstanceId = status.PlmInstanceId;
                    }
                    else
                    {
                        var content = response.Content.ReadAsStringAsync().Result;
                        var error = TryDeserializeError(content);
                        log.Error("Error retrieving Csv import task status: " + (error?.Message ?? content));
                    }
                }
            }
        }

        /// <summary>
        /// Checks the current status of the import task.
        /// </summary>
        public ComponentSyncTaskStatus CheckImportStatus(out string errorMessage)
        {
            // Throws InvalidOperationException unless StartCsvImport has succeeded; otherwise the
            // chosen checker decides the status.
            CheckThatImportStarted();

            return statusChecker.CheckImportStatus(out errorMessage);
        }

        /// <summary>
        /// Loads the logs of the import task from the server.
        /// </summary>
        public string LoadImportLogs()
        {
            CheckThatImportStarted();

            // Extract logs
            using (var logClient = new HttpClient())
            {
                logClient.DefaultRequestHeaders.Add("Authorization", "AFSSessionID " + sessionId);

                // The URL is the logs path followed by the request id and task id; for RequestId
                // r1 and TaskId t1 it ends in /logs/r1/t1. GetStringAsync throws on a non-success
                // status code.
                return logClient.GetStringAsync(EisLogsUrl + "/" + csvImportEisResponse.RequestId + "/" + csvImportEisResponse.TaskId).Result;
            }
        }

        public void StopImport()
        {
            // Repeated calls from the polling loop send nothing once a first request has had a
            // response.
            if (stopRequestSent)
            {
                return;
            }

            // try to cancel execution on server side
            // Note: it needs handling of stop request on server side
            try
            {
                log.Info("Sending canceallation request to server...");

                using (var httpClient = new HttpClient())
                {
                    httpClient.DefaultRequestHeaders.Add("Authorization", "AFSSessionID " + sessionId);

                    // A DELETE to the status URL with a JSON body, in which the session id fills
                    // both session fields.
                    using (var request = new HttpRequestMessage(HttpMethod.Delete, EisStatusUrl))
                    {
                        var stopRequest = new EisStopRequest
                        {
                            PlmInstanceId = plmInstanceId,
                            UserSessionId = sessionId,
                            VaultSessionId = sessionId
                        };
                        
                        // Force Content-Type to application/json
                        request.Content = new StringContent(JsonConvert.SerializeObject(stopRequest), Encoding.UTF8, "application/json");

                        var response = httpClient.SendAsync(request).Result;
                    
                        if (response.IsSuccessStatusCode)
                        {
                            log.Info("Operation stopped on server.");
                        }
                        else
                        {
                            var content = response.Content.ReadAsStringAsync().Result;
                            var error = TryDeserializeError(content);
                            string errorMessage = "Failed stop Csv import operation: " + (error?.Message ?? content);
                            log.Error(errorMessage);
                        }
                    
                        stopRequestSent = true;    
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, so stopping never breaks the polling loop, and the next
                // call can try again.
                log.Error($"Unexpected error occured while trying to stop synchronization:\n{e}");
            }
        }

        /// <summary>
        /// If discovery found no EIS endpoint, the null-conditional leaves just the suffix, whereas
        /// the two URLs below dereference Eis directly.
        /// </summary>
        private string EisCsvImportUrl
        {
            get
            {
                return serviceDiscovery.Eis?.ServiceUrl + EisCsvImportUrlSuffix;
            }
        }

        private string EisLogsUrl
        {
            get
            {
                return serviceDiscovery.Eis.ServiceUrl + EisLogsUrlSuffix;
            }
        }

        private string EisStatusUrl
        {
            get
            {
                return serviceDiscovery.Eis.ServiceUrl + EisStatusUrlSuffix;
            }
        }

        /// <summary>
        /// Only JsonException is caught and mapped to null. An empty body also gives null, so
        /// callers fall back to the raw content.
        /// </summary>
        private static EisErrorResponse TryDeserializeError(string content)
        {
            try
            {
                return JsonConvert.DeserializeObject<EisErrorResponse>(content);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Both fields are set together in StartCsvImport; checking both covers every path that
        /// reads either one.
        /// </summary>
        private void CheckThatImportStarted()
        {
            if (statusChecker == null || csvImportEisResponse == null)
            {
                throw new InvalidOperationException("CSV import operation hasn't been started.'");
            }
        }

        /// <summary>
        /// Body of the upload response: the ids that identify the queued import.
        /// </summary>
        private class EisResponse
        {
            public string TaskId { get; set; }
            public string RequestId { get; set; }
        }

        /// <summary>
        /// Payload of one event-queue message. Message holds base64 text, which OnPremStatusChecker
        /// decodes.
        /// </summary>
        private class EisNotification
        {
            public string Action { get; set; }
            public string RequestId { get; set; }
            public string Status { get; set; }
            public string Message { get; set; }
            public string Version { get; set; }
            public string TaskId { get; set; }
        }

        /// <summary>
        /// Only PlmInstanceId and State are read from this response.
        /// </summary>
        private class EisStatusResponse
        {
            public string PlmInstanceId { get; set; }
            public string StartedAt { get; set; }
            
            // Idle / Running
            public string State { get; set; }
        }
        
        /// <summary>
        /// Serialized with the lower camel-case names given in JsonProperty.
        /// </summary>
        private class EisStopRequest
        {
            [JsonProperty("plmInstanceId")]
            public string PlmInstanceId { get; set; }
            
            [JsonProperty("userSessionId")]
            public string UserSessionId { get; set; }
            
            [JsonProperty("vaultSessionId")]
            public string VaultSessionId { get; set; }
        }
        
        private class EisErrorResponse
        {
            public string Message { get; set; }
        }

        /// <summary>
        /// Base class for the two ways of learning the import status. The constructor rejects a
        /// null discovery object, a null response, and a null, empty or whitespace session id.
        /// </summary>
        private abstract class StatusChecker : IDisposable
        {
            protected readonly ServiceDiscovery ServiceDiscovery;
            protected readonly EisResponse CsvImportEisResponse;
            protected readonly string SessionId;

            protected StatusChecker(ServiceDiscovery serviceDiscovery,
                EisResponse csvImportEisResponse,
                string sessionId)
            {
                ServiceDiscovery = serviceDiscovery ?? throw new ArgumentNullException(nameof(serviceDiscovery));
                CsvImportEisResponse = csvImportEisResponse ?? throw new ArgumentNullException(nameof(csvImportEisResponse));
                if (string.IsNullOrWhiteSpace(sessionId))
                {
                    throw new ArgumentNullException(nameof(sessionId));
                }
                SessionId = sessionId;
            }

            public abstract ComponentSyncTaskStatus CheckImportStatus(out string errorMessage);
            
            public abstract void Dispose();
        }

        /// <summary>
        /// Registers an event listener on the first check, reads queued events and acknowledges
        /// each one read. It reports the import as finished only when an event matches both ids of
        /// the upload.
        /// </summary>
        private class OnPremStatusChecker : StatusChecker
        {
            private const string ChannelName = "ManagedFlowsChannel";
            private const string ListenerName = "ClientComponentSync";
            
            private EDSClient edsClient;

            public OnPremStatusChecker(ServiceDiscovery serviceDiscovery,
                EisResponse csvImportEisResponse,
                string sessionId)
                : base(serviceDiscovery, csvImportEisResponse, sessionId)
            {
            }

            public override void Dispose()
            {
                try
                {
                    // Unregisters only if a check ever registered the listener; failures are
                    // logged so that Dispose never throws.
                    edsClient?.UnRegisterEventListener(ListenerName, new List<string> { ChannelName });
                }
                catch (Exception e)
                {
                    log.Error($"An error occured while unregistering event listener:\n{e}");
                }
            }

            public override ComponentSyncTaskStatus CheckImportStatus(out string errorMessage)
            {
                errorMessage = null;
                
                // Created and registered once, on the first status check.
                if (edsClient == null)
                {
                    edsClient = new EDSClient(ServiceDiscovery.Eds.ServiceUrl)
                    {
                        SessionID = SessionId
                    };
                    
                    log.Info("Registering event listener ClientComponentSync to ManagedFlowsChannel");
                    edsClient.RegisterEventListener(ListenerName, new List<string> { ChannelName });
                }

                EisNotification eisNotification = null;

                var events = edsClient.ReadEvents(10, ListenerName, ApplicationGuid, ListenerName, Environment.MachineName);
                var processedEvents = new List<string>();
                foreach (EDSQueueMessage evt in events)
                {
                    var notification = JsonConvert.DeserializeObject<EisNotification>(evt.Content);
                    if (notification.RequestId == CsvImportEisResponse.RequestId
                        && notification.TaskId == CsvImportEisResponse.TaskId)
                    {
                        eisNotification = notification;
                    }

                    // Every event read is marked as processed, matching or not, so events for
                    // other requests are consumed too. If several match, the last one wins.
                    processedEvents.Add(evt.ID);
                }

                if (processedEvents.Count > 0)
                {
                    edsClient.ProcessEvents(processedEvents);
                }

                // No matching event in this pass means the import is still in progress, and the
                // executor polls again after its delay.
                if (eisNotification == null)
                {
                    // try next attempt
                    return ComponentSyncTaskStatus.InProgress;
                }
                
                // Its base64, decode it
                var bytes = Convert.FromBase64String(eisNotification.Message);
                // Message is decoded with the platform default encoding before the status is
                // tested, so a Message that is not base64 throws FormatException even on success.
                var errorMsg = Encoding.Default.GetString(bytes);
                
                // Only the exact string SUCCESS counts as success. Any other status is a failure,
                // with the decoded text as its message.
                if (eisNotification.Status == "SUCCESS")
                {
                    return ComponentSyncTaskStatus.Success;
                }
                
                errorMessage = errorMsg;
                return ComponentSyncTaskStatus.Failed;
            }
        }
        
        /// <summary>
        /// This is CRUTCH as EventMessaging doesn't work in the cloud.
        /// </summary>
        private class CloudStatusChecker : StatusChecker
        {
            /// <summary>
            /// The status URL passed in by the outer client, the same endpoint that client reads
            /// for the PLM instance id.
            /// </summary>
            private readonly string eisStatusUrl;

            public CloudStatusChecker(ServiceDiscovery serviceDiscovery,
                EisResponse csvImportEisResponse,
                string sessionId,
                string statusUrl)
                : base(serviceDiscovery, csvImportEisResponse, sessionId)
            {
                eisStatusUrl = statusUrl;
            }

            /// <summary>
            /// Maps State regardless of case: RUNNING means in progress and IDLE means success,
            /// which the executor checks against the cloud logs. Any other state, such as Paused,
            /// falls through to in progress. An error response becomes Failed with the server
            /// message or the raw body.
            /// </summary>
            public override ComponentSyncTaskStatus CheckImportStatus(out string errorMessage)
            {
                errorMessage = null;

                using (var requestClient = new HttpClient())
                {
                    requestClient.DefaultRequestHeaders.Add("Authorization", "AFSSessionID " + SessionId);

                    using (var response = requestClient.GetAsync(eisStatusUrl).Result)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var content = response.Content.ReadAsStringAsync().Result;
                            var status = JsonConvert.DeserializeObject<EisStatusResponse>(content);
                            if (status.State.ToUpperInvariant() == "RUNNING")
                            {
                                return ComponentSyncTaskStatus.InProgress;
                            }
                            if (status.State.ToUpperInvariant() == "IDLE")
                            {
                                return ComponentSyncTaskStatus.Success;
                            }
                        }
                        else
                        {
                            var content1 = response.Content.ReadAsStringAsync().Result;
                            var error = JsonConvert.DeserializeObject<EisErrorResponse>(content1);
                            errorMessage = "Server returned error while checking status: \n" + (error?.Message ?? content1);
                            return ComponentSyncTaskStatus.Failed;
                        }
                    }
                }

                return ComponentSyncTaskStatus.InProgress;
            }
            
            /// <summary>
            /// Holds nothing between calls, so there is nothing to release.
            /// </summary>
            public override void Dispose()
            {
            }
        }
    }
}
