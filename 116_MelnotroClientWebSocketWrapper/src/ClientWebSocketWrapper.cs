/*
 * Wraps a websocket-sharp WebSocket behind IClientWebSocket and reports open, read, close and
 * timeout events to a callback manager that can be replaced. The constructor sets up TLS, the
 * proxy and the session cookies, then wires the socket events. Start begins an asynchronous
 * connect and arms a one-shot 15-second timer, which OnOpen or OnError disarms. Socket events and
 * the timer fire on background threads, so each handler passes its work to the dispatcher captured
 * at construction, and callbacks run on the thread that created the wrapper.
 */
using System;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using Melnotro.Sdk.DxpAppServer;
using RT_ClientServerInterface;
using RT_LoggerInterfaces;
using WebSocketSharp;
using WebSocketSharp.Net;

namespace Melnotro.ClientWebSocketWrapper
{
    public class ClientWebSocketWrapper : IClientWebSocket
    {
        private const string CConnectionIsNotOpen = @"It is impossible to send data, because connection is not open.";
        private const int DefaultConnectionTimeout = 15;
        private readonly CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
        private readonly CancellationToken cancellationToken;
        private readonly WebSocket webSocket;
        private readonly Uri uri;
        private readonly Dispatcher dispatcher;
        private bool fullDataProcess;
        private Timer connectionTimer;
        private IClientWebSocketCallBackManager callBackManager;

        public ClientWebSocketWrapper(string argUri, string argSessionId, string argClientId, IClientWebSocketCallBackManager argCallBackManager)
        {
            // Captures the dispatcher of the creating thread, so construct the wrapper on the
            // thread that should receive every callback sent through Synchronize.
            this.dispatcher = Dispatcher.CurrentDispatcher;
            this.uri = new Uri(argUri);
            this.callBackManager = argCallBackManager;
            this.cancellationToken = this.cancellationTokenSource.Token;
            // Created disarmed: with an infinite due time and period, HandleConnectionTimeout
            // cannot fire until StartConnectionTimer sets a due time.
            this.connectionTimer = new Timer(this.HandleConnectionTimeout, null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);

            webSocket = new WebSocket(argUri);
            if (webSocket.IsSecure)
            {
                // The OR adds TLS 1.1 and 1.2 to the protocols already enabled instead of
                // replacing them, and only secure URIs reach this.
                webSocket.SslConfiguration.EnabledSslProtocols |= SslProtocols.Tls11 | SslProtocols.Tls12;
            }

            var proxyInfo = ClientUtils.GetProxyInfo(new Uri(argUri));
            // Only a non-direct proxy mode is applied, and its address and credentials are passed
            // to the socket.
            if (proxyInfo.Mode != WebProxyMode.DirectAccess)
            {
                webSocket.SetProxy(proxyInfo.Address.ToString(), proxyInfo.User, proxyInfo.Password);
            }

            // The session id and client id travel as cookies on the opening handshake.
            webSocket.SetCookie(new Cookie("IDS_SessionId", argSessionId));
            webSocket.SetCookie(new Cookie("ClientID", argClientId));

            webSocket.OnOpen += (sender, e) =>
                {
                    // Disarmed before marshalling, so the timeout cannot fire while the dispatcher
                    // is still busy with the open callback.
                    this.StopConnectionTimer();
                    this.Synchronize(() =>
                    {
                        Logger.Debug("OnConnected");
                        this.callBackManager?.HandleOnOpen();
                    });
                };

            webSocket.OnMessage += (sender, e) =>
                {
                    this.Synchronize(() =>
                        {
                            // Text frames pass through unchanged and binary frames are decoded as
                            // UTF-8, so the manager receives a string either way; any other frame
                            // kind is dropped.
                            if (e.IsText)
                            {
                                Logger.Debug("OnMessage: " + e.Data);

                                this.callBackManager?.HandleOnRead(e.Data);

                                return;
                            }

                            if (e.IsBinary)
                            {
                                var message = Encoding.UTF8.GetString(e.RawData);

                                Logger.Debug("OnMessage: " + message);

                                this.callBackManager?.HandleOnRead(message);
                            }
                        });
                };

            webSocket.OnError += (sender, e) =>
                {
                    // An error also ends the connection wait, yet the callback manager is not told
                    // about it; only the log records it.
                    this.StopConnectionTimer();
                    this.Synchronize(() =>
                    {
                        Logger.Fatal(e.Message);
                    });
                };

            webSocket.OnClose += (sender, e) =>
                {
                    this.Synchronize(() =>
                    {
                        Logger.Debug($"OnDisconnected (Status:'{e.Code.ToString()}';StatusDescription:'{e.Reason}';Terminated:'{e.WasClean}'");
                        // The close code from the library is widened to int for the callback.
                        this.callBackManager?.HandleOnClose((int)e.Code, e.Reason, e.WasClean);
                    });
                };

            Logger.Debug($"ClientWebSocketProvider created (uri:'{argUri}'; clientId:'{argClientId}')");
        }

        public bool GetCanReceiveOrSend()
        {
            return this.webSocket != null && this.webSocket.ReadyState == WebSocketState.Open;
        }

        public bool GetFullDataProcess()
        {
            return this.fullDataProcess;
        }

        public void SetFullDataProcess(bool argValue)
        {
            this.fullDataProcess = argValue;
        }

        public void SetCallBackManager(IClientWebSocketCallBackManager argCallBackManager)
        {
            this.callBackManager = argCallBackManager;
        }

        public void Start()
        {
            // ConnectAsync returns at once. The timer is armed only after it returns, and is
            // skipped when it throws; that exception is logged, not rethrown.
            Logger.Debug(@"ConnectAsync");

            try
            {
                this.webSocket.ConnectAsync();
                this.StartConnectionTimer();
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception, @"ConnectAsync call caused an exception");
            }
        }

        public void Close(int argCloseCode, string argCloseReason)
        {
            // Codes not defined in CloseStatusCode fall back to Normal. The int is cast to ushort
            // first, so 70000, for example, wraps to 4464 before the check.
            var statusCode = Enum.IsDefined(typeof(CloseStatusCode), (ushort)argCloseCode) ? (CloseStatusCode)((ushort)argCloseCode) : CloseStatusCode.Normal;

            Logger.Debug($@"Close called (CloseCode:'{argCloseCode.ToString()}'; CloseReason:'{argCloseReason}')");

            try
            {
                // Exceptions are logged and swallowed, and the actual close is reported later
                // through OnClose.
                this.webSocket.CloseAsync(statusCode, argCloseReason);
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception, @"CloseAsync call caused an exception");
            }
        }

        public void Send(string argMessage)
        {
            // A socket that is not open makes this throw, unlike a failing SendAsync below, which
            // is only logged.
            if (this.webSocket != null && this.webSocket.ReadyState != WebSocketState.Open)
            {
                Logger.Debug(ClientWebSocketWrapper.CConnectionIsNotOpen);

                throw new Exception(ClientWebSocketWrapper.CConnectionIsNotOpen);
            }

            try
            {
                // The completion callback is empty, so the result of the send is never observed.
                this.webSocket.SendAsync(argMessage, x => { });
            }
            catch (Exception exception)
            {
                Logger.Fatal(exception, @"SendAsync call caused an exception");
            }
        }
        
        public void SendMessage(string message)
        {
            this.Send(message);
        }

        private void Synchronize(System.Action action)
        {
            // Invoke blocks the socket or timer thread until the action has run on the dispatcher
            // thread.
            this.dispatcher.Invoke(action);
        }

        /// <summary>
        /// Runs on a thread-pool thread when the one-shot timer elapses before OnOpen or OnError
        /// stops it.
        /// </summary>
        private void HandleConnectionTimeout(object state)
        {
            this.Synchronize(() =>
            {
                Logger.Debug("OnTimeout");
                this.callBackManager?.HandleOnTimeout();
            });
        }

        private void StartConnectionTimer()
        {
            // Due after DefaultConnectionTimeout seconds with an infinite period, so each arming
            // fires at most once.
            this.connectionTimer.Change(TimeSpan.FromSeconds(ClientWebSocketWrapper.DefaultConnectionTimeout), Timeout.InfiniteTimeSpan);
        }

        private void StopConnectionTimer()
        {
            this.connectionTimer.Change(Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
        }
    }
}
