/*
 * Creates a logged-in server client from the given server information.
 */
using ComponentSync.Core.Configuration;

namespace ComponentSync.Core.Execution
{
	public interface IComponentSyncServerClientFactory
	{
		IComponentSyncServerClient LoginToServer(ServerInfo serverInfo);
	}
}
