using System;
using System.Collections.Generic;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Events;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Comments.ServerModule.NotificationHandlers;
using RT_ClientServerInterface;

namespace Melnotro.Comments.ServerModule.Adapters
{
    /// <summary>
    /// The host's connections as the comments see them: the portal sign-in and the workspace server
    /// session; a change of either, told by the host's notifications, is passed on.
    /// </summary>
    internal class CommentAppService : ICommentAppService, INotificationHandler
    {
        private readonly IDxpHelper dxpHelper;
        private bool portalConnected;
        private bool serverConnected;

        public CommentAppService(IDxpHelper dxpHelper)
        {
            this.dxpHelper = dxpHelper;
            portalConnected = IsActivePortalConnection;
            serverConnected = IsActiveServerConnection;
            DXP.GlobalVars.Client?.RegisterNotificationHandler(this);
        }

        public event EventHandler<ConnectionChangedArgs> PortalConnectionChanged;
        public event EventHandler<ConnectionChangedArgs> ServerConnectionChanged;

        public bool IsActivePortalConnection => DXP.GlobalVars.Portal?.LoggedIn() == true;

        public bool IsActiveServerConnection => !string.IsNullOrEmpty(DXP.Edms.GetDxpServerManager()?.GetSessionID());

        public string ConnectedVauldGuid => dxpHelper.GetConnectedWorkspaceGuid();

        public IEnumerable<IWorkspaceConnectionInfo> WorkspaceConnections => dxpHelper.GetWorkspacesInfo();

        /// <summary>The server's text messages reach the handler once the host is signed in to it.</summary>
        public void RegisterNotificationHandlerForServer(Func<string, bool> messageHandler)
        {
            DXP.Edms.GetDxpServerManager()?.RegisterTextMessageHandler(new CommentTextMessageHandler(messageHandler));
        }

        /// <summary>Any notification may follow a sign-in or sign-out: the states are read again and changes raised.</summary>
        public void HandleNotification(INotification argNotification)
        {
            var portal = IsActivePortalConnection;
            if (portal != portalConnected)
            {
                portalConnected = portal;
                PortalConnectionChanged?.Invoke(this, new ConnectionChangedArgs(portal));
            }

            var server = IsActiveServerConnection;
            if (server != serverConnected)
            {
                serverConnected = server;
                ServerConnectionChanged?.Invoke(this, new ConnectionChangedArgs(server));
            }
        }
    }
}
