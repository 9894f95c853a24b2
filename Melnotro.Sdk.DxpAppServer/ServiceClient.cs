using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Melnotro.Sdk.DxpAppServer.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melnotro.Sdk.DxpAppServer
{
    /// <summary>
    /// Where the workspace server is. A client created without a service address uses this one:
    /// the application setting "WorkspaceServerUrl", else the environment variable
    /// MELNOTRO_WORKSPACE_SERVER, else http://127.0.0.1:9780/.
    /// </summary>
    public static class WorkspaceServerSettings
    {
        public const string SettingName = "WorkspaceServerUrl";
        public const string EnvironmentVariable = "MELNOTRO_WORKSPACE_SERVER";
        public const string DefaultUrl = "http://127.0.0.1:9780/";

        public static string ServerUrl
        {
            get
            {
                var url = ConfigurationManager.AppSettings[SettingName];
                if (string.IsNullOrEmpty(url))
                {
                    url = Environment.GetEnvironmentVariable(EnvironmentVariable);
                }

                return string.IsNullOrEmpty(url) ? DefaultUrl : url;
            }
        }

        internal static Uri Resolve(string serviceUrl)
        {
            return new Uri(string.IsNullOrEmpty(serviceUrl) ? ServerUrl : serviceUrl);
        }
    }

    /// <summary>
    /// JSON over HTTP: every call is a POST of its arguments to {service url}/{operation}, with the
    /// session in the X-Session-Id header; the answer is the JSON of the result.
    /// </summary>
    public abstract class ServiceClientBase
    {
        internal static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore
        };

        private static readonly HttpClient Http = new HttpClient { Timeout = TimeSpan.FromMinutes(5) };

        private readonly Func<string> sessionProvider;
        private string sessionId;

        protected ServiceClientBase(string serviceUrl, Func<string> sessionProvider = null)
        {
            ServiceURL = WorkspaceServerSettings.Resolve(serviceUrl);
            this.sessionProvider = sessionProvider;
        }

        public Uri ServiceURL { get; }

        public virtual string SessionID
        {
            get => sessionId ?? sessionProvider?.Invoke();
            set => sessionId = value;
        }

        protected T Call<T>(string operation, object args)
        {
            return CallAsync<T>(operation, args, CancellationToken.None).GetAwaiter().GetResult();
        }

        protected void Call(string operation, object args)
        {
            Call<JToken>(operation, args);
        }

        protected async Task<T> CallAsync<T>(string operation, object args, CancellationToken cancellationToken = default(CancellationToken))
        {
            var text = await SendAsync(operation, args, cancellationToken).ConfigureAwait(false);
            return string.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text, JsonSettings);
        }

        protected Task CallAsync(string operation, object args)
        {
            return SendAsync(operation, args, CancellationToken.None);
        }

        private async Task<string> SendAsync(string operation, object args, CancellationToken cancellationToken)
        {
            // A query of the service address (e.g. "?cls=soap") stays after the operation.
            var url = ServiceURL.GetLeftPart(UriPartial.Path).TrimEnd('/') + "/" + operation + ServiceURL.Query;
            using (var request = new HttpRequestMessage(HttpMethod.Post, url))
            {
                request.Content = new StringContent(JsonConvert.SerializeObject(args ?? new object(), JsonSettings), Encoding.UTF8, "application/json");
                var session = SessionID;
                if (!string.IsNullOrEmpty(session))
                {
                    request.Headers.Add("X-Session-Id", session);
                }

                using (var response = await Http.SendAsync(request, cancellationToken).ConfigureAwait(false))
                {
                    var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        string message = null;
                        try
                        {
                            message = (string)JObject.Parse(text)["Error"];
                        }
                        catch (JsonException)
                        {
                        }

                        throw new DxpServerException(message ?? $"{operation}: {(int)response.StatusCode} {response.ReasonPhrase}");
                    }

                    return text;
                }
            }
        }

        internal static Task<byte[]> DownloadAsync(string url)
        {
            return Http.GetByteArrayAsync(url);
        }
    }
}

namespace Melnotro.Sdk.DxpAppServer.Exceptions
{
    /// <summary>An error the workspace server answered with.</summary>
    public class DxpServerException : Exception
    {
        public DxpServerException(string message) : base(message)
        {
        }
    }
}
