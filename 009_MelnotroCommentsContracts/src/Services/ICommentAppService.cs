/*
 * Exposes portal and server connection state, each with its own change event. It lets a caller
 * register a string message handler for server notifications, and lists the workspace connections
 * and ConnectedVauldGuid.
 */
namespace Melnotro.Comments.Contracts.Services
{
    using Melnotro.Comments.Contracts.Events;
    using System;
    using System.Collections.Generic;

    public interface ICommentAppService
    {
        event EventHandler<ConnectionChangedArgs> PortalConnectionChanged;
        event EventHandler<ConnectionChangedArgs> ServerConnectionChanged;

        bool IsActivePortalConnection { get; }
        bool IsActiveServerConnection { get; }

        void RegisterNotificationHandlerForServer(Func<string, bool> messageHandler);

        string ConnectedVauldGuid { get; }

        IEnumerable<IWorkspaceConnectionInfo> WorkspaceConnections { get; }
    }
}
