/*
 * Creates a socket wrapper for the host client, setting up the shared logger before each one.
 */
using RT_ClientServerInterface;

namespace Melnotro.ClientWebSocketWrapper
{
    public class ClientWebSocketFactory : IClientWebSocketFactory
    {
        public IClientWebSocket GetNewClientWebSocketProvider(IClient argClient, string arguri, string argSessionID, string argclientId, IClientWebSocketCallBackManager argcallBackManager)
        {
            // Runs first so that the debug line written by the wrapper's constructor reaches the
            // client's logger.
            Logger.Initialize(argClient);

            return new ClientWebSocketWrapper(arguri, argSessionID, argclientId, argcallBackManager);
        }
    }
}
