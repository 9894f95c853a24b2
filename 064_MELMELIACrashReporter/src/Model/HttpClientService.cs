using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace MELMELIA.CrashReporter.Model
{
    /// <summary>Uploads a report by HTTP POST (multipart form) to the configured upload address.</summary>
    public class HttpClientService
    {
        private readonly AppConfigStore m_appConfigStore;
        private readonly Func<HttpMessageHandler> m_handlerFactory;

        public HttpClientService(AppConfigStore appConfigStore, Func<HttpMessageHandler> handlerFactory)
        {
            m_appConfigStore = appConfigStore;
            m_handlerFactory = handlerFactory;
        }

        public bool CanUpload => m_appConfigStore.UploadAddress != null;

        public void Upload(string reportPath, IDictionary<string, string> fields)
        {
            if (!CanUpload)
            {
                throw new InvalidOperationException("No upload address is configured.");
            }

            using (var client = new HttpClient(m_handlerFactory()))
            using (var content = new MultipartFormDataContent())
            using (FileStream stream = File.OpenRead(reportPath))
            {
                foreach (KeyValuePair<string, string> field in fields)
                {
                    content.Add(new StringContent(field.Value ?? string.Empty), field.Key);
                }
                content.Add(new StreamContent(stream), "report", Path.GetFileName(reportPath));

                HttpResponseMessage response = client.PostAsync(m_appConfigStore.UploadAddress, content).GetAwaiter().GetResult();
                response.EnsureSuccessStatusCode();
            }
        }
    }
}
