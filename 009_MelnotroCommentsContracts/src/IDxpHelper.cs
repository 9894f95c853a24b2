/*
 * Contract through which comment code reaches the host application. It covers vault and workspace
 * listings, session, organization and user ids, and service URLs. It also covers sign-in, sign-up,
 * workspace-creation and sharing dialogs, commands sent to the current view or to a given
 * document, and checks on whether the current connection is a workspace.
 */
using Melnotro.Comments.Contracts.Model;
using Melnotro.Sdk.DxpAppServer;
using Rt_EDMS;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Melnotro.Comments.Contracts
{
    /// <summary>
    /// A helper interface for the managed DXP API
    /// </summary>
    public interface IDxpHelper
    {
        string CommentsFeatureName { get; }
        string InvitationFeatureName { get; }

        IEnumerable<IEDMS_Vault> GetAfsServers();
        IEnumerable<IEDMS_UserWorkspaceInfo> GetCloudWorkspaces();
        IEnumerable<IWorkspaceConnectionInfo> GetWorkspacesInfo();
        string GetGlobalIDsServiceUrl();
        string GetGlobalSessionID();
        string GetLoggedInUserOrganizationID();

        bool SendCommandToCurrentView(string command, string paratemets);

        /// <summary>
        /// Same shape as SendCommandToCurrentView but aimed at the given server document instead of
        /// the current view; paratemets is the parameter name as it stands.
        /// </summary>
        bool SendCommandToDocument(RT_ClientServerInterface.IServerDocument document,
                                            string command, string paratemets);

        string[] GetLoggedinUserIDs();

        void ShowSignInDialog();

        void ShowMakeAvailableOnlineDialog(WorkspaceConnectionType connectionType);

        bool IsVaultFeatureSupported(string featureName);

        void LoginOnPremServer(string id, String name);

        void LoginToWorkspace(IWorkspaceConnectionInfo workspaceInfo);

        void LoginWithUI();

        void ShowSignUpDialog();

        void ShowCreateWorkspaceDialog();

        string GetFreeDocumentsProjectID();

        void OpenA365LearnMorePage(string path, string tag);

        /// <summary>
        /// Takes a project vault GUID, as GetWorkspaceHRID does, so both can be asked about the
        /// same vault.
        /// </summary>
        bool GetIsWorkspace(string projectVaultGuid);

        string GetWorkspaceHRID(string projectVaultGuid);

        bool IsCurrentConnectionWorkspace();

        string GetConnectedWorkspaceGuid();

        string GetFocusedProjectVaultHRID();

        IntPtr GetMainWindowHandle();

        bool OpenShareDialog(string[] usersToShareWith);

        string GetSharingServiceUrl();

    }
}
