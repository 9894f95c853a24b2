/*
 * Represents one workspace connection choice and logs in to it when ConnectToWorkspaceCommand
 * runs. It is built either from an existing connection record, which is kept for login, or from a
 * bare id, name and type. The command chooses the login call by connection type. Native metering
 * looks up the matching connection, on-prem passes the id and name, and the default type opens the
 * interactive login.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Comments.Contracts.Services;
using Melnotro.Controls.Wpf;

namespace Melnotro.Comments.UI.Models
{
    public class WorkspaceConnectionViewModel : NotifyPropertyChangedBase
    {
        #region Construction

        /// <summary>
        /// Delegates to the other constructor, then copies HostingUrl and keeps the record;
        /// HostingUrl stays null when only the other constructor runs.
        /// </summary>
        public WorkspaceConnectionViewModel(
            IDxpHelper dxpHelper, 
            IWorkspaceConnectionInfo existingConnection,
            ICommentAppService commentAppService)
            : this(
                dxpHelper, 
                commentAppService, 
                existingConnection.Id, 
                existingConnection.Name, 
                existingConnection.Type)
        {
            HostingUrl = existingConnection.HostingUrl;

            this.existingConnection = existingConnection;
        }

        public WorkspaceConnectionViewModel(
            IDxpHelper dxpHelper, 
            ICommentAppService commentAppService,
            string id,
            string name,
            WorkspaceConnectionType connectionType)

        {
            this.commentAppService = commentAppService;
            this.dxpHelper = dxpHelper;
            Id = id;
            Name = name;
            ConnectionType = connectionType;
            ConnectToWorkspaceCommand = new SimpleCommand(OnConnectToWorkspace);
        }

        #endregion

        #region Commands

        public ICommand ConnectToWorkspaceCommand { get; }

        #endregion

        #region Public Members

        public string Id { get; }

        public string HostingUrl { get; }

        public string Name
        {
            get => name;
            set => Set(ref name, value);
        }

        public WorkspaceConnectionType ConnectionType
        {
            get => workspaceType;
            set => Set(ref workspaceType, value);
        }

        private void OnConnectToWorkspace()
        {
            switch (this.ConnectionType)
            {
                case WorkspaceConnectionType.NativeMetering:
                    // The stored record is used first; otherwise the id is matched
                    // case-insensitively against the service's current connections, taking the
                    // first match.
                    var connection = existingConnection ??
                        commentAppService.WorkspaceConnections.FirstOrDefault(w => string.Equals(w.Id, Id, StringComparison.OrdinalIgnoreCase));
                    if (connection != null)
                    {

                        dxpHelper.LoginToWorkspace(connection);
                    }
                    else
                    {
                        // With no matching record, the interactive login is shown instead.
                        dxpHelper.LoginWithUI();
                    }

                    break;
                case WorkspaceConnectionType.OnPrem:
                    dxpHelper.LoginOnPremServer(Id, Name);            
                    break;
                case WorkspaceConnectionType.Default:
                    dxpHelper.LoginWithUI();
                    // Any other connection type leaves the switch, and the command does nothing.
                    break;
            }
        }

        #endregion

        #region Private data
        private readonly IDxpHelper dxpHelper;
        /// <summary>
        /// Null when the id, name and type constructor was used.
        /// </summary>
        private readonly IWorkspaceConnectionInfo existingConnection;
        private string name;
        private WorkspaceConnectionType workspaceType;
        private readonly ICommentAppService commentAppService;

        #endregion
    }
}
