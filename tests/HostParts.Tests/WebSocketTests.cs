using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Melnotro.ClientWebSocketWrapper;
using RT_ClientServerInterface;
using RT_LoggerInterfaces;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xunit;

namespace HostParts.Tests
{
    /// <summary>
    /// The host's WebSocket client (116) against a local echo server.
    /// </summary>
    public class WebSocketTests
    {
        /// <summary>Echoes text and records what the server saw.</summary>
        private class Echo : WebSocketBehavior
        {
            public static readonly System.Collections.Concurrent.ConcurrentQueue<string> Seen = new System.Collections.Concurrent.ConcurrentQueue<string>();

            protected override void OnOpen() => Seen.Enqueue("cookies " + Context.CookieCollection["IDS_SessionId"]?.Value + " " + Context.CookieCollection["ClientID"]?.Value);
            protected override void OnMessage(MessageEventArgs e) { Seen.Enqueue("message " + e.Data); Send(e.Data); }
            protected override void OnClose(CloseEventArgs e) => Seen.Enqueue($"close {e.Code} {e.Reason}");
        }

        private class NullLogger : ILogger
        {
            public void Debug(string argMessage) { }
            public void Error(string argMessage) { }
            public void Fatal(string argMessage) { }
            public void Info(string argMessage) { }
            public void Trace(string argMessage) { }
            public void Warn(string argMessage) { }
        }

        /// <summary>Answers the host calls the wrapper makes: client -> client API -> log manager -> logger.</summary>
        private class HostProxy : RealProxy
        {
            public HostProxy(Type type) : base(type) { }

            public static T Create<T>() => (T)new HostProxy(typeof(T)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object result;
                switch (call.MethodName)
                {
                    case nameof(IClient.GetClientAPI): result = Create<IClientAPI_Interface>(); break;
                    case nameof(IClientAPI_Interface.GetLogManager): result = Create<ILogManager>(); break;
                    case nameof(ILogManager.CreateLogger): result = new NullLogger(); break;
                    default: throw new NotSupportedException(call.MethodName);
                }
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        private static void WaitUntil(Func<bool> done) => System.Threading.SpinWait.SpinUntil(done, 10000);

        [Fact]
        public void Factory_ClientOpensWithTheHostCookiesSendsAndCloses()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = new WebSocketServer(IPAddress.Loopback, port, false);
            server.AddWebSocketService<Echo>("/echo");
            server.Start();
            try
            {
                var factory = (IClientWebSocketFactory)new Entry().GetFactory();
                var socket = factory.GetNewClientWebSocketProvider(HostProxy.Create<IClient>(), $"ws://127.0.0.1:{port}/echo", "session-1", "client-2", null);
                Assert.Throws<Exception>(() => socket.Send("too early"));

                socket.Start();
                WaitUntil(() => socket.GetCanReceiveOrSend());
                socket.Send("hello");
                WaitUntil(() => Echo.Seen.Count == 2);
                socket.Close(1000, "done");
                WaitUntil(() => Echo.Seen.Count == 3);

                // The host callbacks go through Dispatcher.Invoke(Action), which Mono's WindowsBase
                // lacks, so none is given here; the server side shows the whole exchange.
                Assert.Equal(new[] { "cookies session-1 client-2", "message hello", "close 1000 done" }, Echo.Seen);
                Assert.False(socket.GetCanReceiveOrSend());
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
