// Stand-in for the maker's workspace server: the HTTP side, sessions and the kept state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WorkspaceServer
{
    /// <summary>
    /// Takes POST {any path}/{Service.Operation} with a JSON body and answers with JSON; GET
    /// /files/{key} serves stored files. What it is sent is kept in memory, and in the state file
    /// when one is given.
    /// </summary>
    public sealed class WorkspaceHost : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string statePath;
        private readonly object stateLock = new object();
        private readonly Dictionary<string, Func<Call, JToken>> operations = new Dictionary<string, Func<Call, JToken>>(StringComparer.OrdinalIgnoreCase);
        private readonly AlnevioService alnevio;
        private Thread thread;

        public WorkspaceHost(int port, string statePath = null)
        {
            BaseUrl = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(BaseUrl);
            this.statePath = statePath;
            State = statePath != null && File.Exists(statePath) ? JObject.Parse(File.ReadAllText(statePath)) : new JObject();
            if (State["Vault"] == null)
            {
                State["Vault"] = new JObject { ["GUID"] = Guid.NewGuid().ToString().ToUpperInvariant(), ["HRID"] = "Workspace", ["Parameters"] = string.Empty };
            }

            VaultService.Register(this);
            WorkspaceServices.Register(this);
            alnevio = new AlnevioService(this);
        }

        public string BaseUrl { get; }

        public JObject State { get; }

        internal void On(string operation, Func<Call, JToken> handler) => operations[operation] = handler;

        /// <summary>A named list of the state, made on first use.</summary>
        internal JArray List(string name) => (JArray)(State[name] ?? (State[name] = new JArray()));

        internal JObject Map(string name) => (JObject)(State[name] ?? (State[name] = new JObject()));

        public void Start()
        {
            listener.Start();
            thread = new Thread(Listen) { IsBackground = true, Name = "WorkspaceServer" };
            thread.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }

                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "GET" && path.StartsWith("/files/", StringComparison.Ordinal))
                {
                    ServeFile(Uri.UnescapeDataString(path.Substring("/files/".Length)), response);
                    return;
                }

                var operation = path.Substring(path.LastIndexOf('/') + 1);
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                if (path.StartsWith(AlnevioService.Prefix + "/", StringComparison.OrdinalIgnoreCase))
                {
                    lock (stateLock)
                    {
                        alnevio.Serve(context, path.Substring(AlnevioService.Prefix.Length), body);
                        if (statePath != null)
                        {
                            File.WriteAllText(statePath, State.ToString(Formatting.None));
                        }
                    }
                    return;
                }

                if (!operations.TryGetValue(operation, out var handler))
                {
                    Write(response, 404, new JObject { ["Error"] = $"'{operation}' is not served by this stand-in." });
                    return;
                }

                var args = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                JToken result;
                lock (stateLock)
                {
                    var call = new Call(this, args, context.Request.Headers["X-Session-Id"] ?? (string)args["SessionId"]);
                    if (!operation.StartsWith("IDS.Login", StringComparison.OrdinalIgnoreCase) && !operation.StartsWith("ServiceDiscovery.", StringComparison.OrdinalIgnoreCase) && call.UserId == null)
                    {
                        Write(response, 401, new JObject { ["Error"] = "The session is not valid; sign in first." });
                        return;
                    }

                    result = handler(call);
                    if (statePath != null)
                    {
                        File.WriteAllText(statePath, State.ToString(Formatting.None));
                    }
                }

                Write(response, 200, result ?? JValue.CreateNull());
            }
            catch (Exception e)
            {
                Write(response, e is ArgumentException || e is FormatException || e is KeyNotFoundException ? 400 : 500, new JObject { ["Error"] = e.Message });
            }
        }

        private void ServeFile(string key, HttpListenerResponse response)
        {
            string data;
            lock (stateLock)
            {
                data = (string)Map("Files")[key];
            }

            if (data == null)
            {
                Write(response, 404, new JObject { ["Error"] = "No file " + key });
                return;
            }

            var bytes = Convert.FromBase64String(data);
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        internal static void Write(HttpListenerResponse response, int status, JToken json)
        {
            var bytes = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }

    /// <summary>One call: its arguments and the signed-in user of its session.</summary>
    internal class Call
    {
        public Call(WorkspaceHost host, JObject args, string sessionId)
        {
            Host = host;
            Args = args;
            SessionId = sessionId;
            UserId = sessionId == null ? null : (string)host.Map("Sessions")[sessionId];
        }

        public WorkspaceHost Host { get; }
        public JObject Args { get; }
        public string SessionId { get; }
        public string UserId { get; }

        public string Text(string name) => (string)Args[name];

        public IEnumerable<string> Texts(string name) => (Args[name] as JArray)?.Select(t => (string)t) ?? Enumerable.Empty<string>();

        /// <summary>The request options (vault VaultRequestOption names).</summary>
        public bool Option(string name) => Texts("Options").Any(o => string.Equals(o, name, StringComparison.OrdinalIgnoreCase))
            || (Args["Options"] as JArray)?.Any(o => o.Type == JTokenType.Integer && string.Equals(((Melnotro.Sdk.DxpAppServer.VaultRequestOption)(int)o).ToString(), name, StringComparison.OrdinalIgnoreCase)) == true;

        public static string NewGuid() => Guid.NewGuid().ToString().ToUpperInvariant();
    }
}
