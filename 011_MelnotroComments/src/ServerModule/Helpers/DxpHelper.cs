/*
 * Adapts the host application's globals and EDMS managers to the IDxpHelper contract used by the
 * comments module. Queries read from GlobalVars, the portal and two EDMS managers. Each manager is
 * fetched on first use through a Lazy field. Login, sign-in and workspace actions go out as named
 * text messages through the client's process launcher. Document commands pass through the host
 * message router, but only after it reports them as enabled. Lookups of vaults by GUID are
 * delegated to the injected IEdpHelper, and the only state kept is that helper and the two lazily
 * created managers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.Model;
using Melnotro.Dxp.Classes;
using DXP;
using DXP.Classes;
using RT_ClientServerInterface;
using RT_ProjectDialogs;
using Rt_Portal;

namespace Melnotro.Comments.ServerModule.Helpers
{
    // Utils is the host SDK's (DXP.Utils), not the data provider's namespace Melnotro.Comments.Utils.
    using Utils = DXP.Utils;

    public class DxpHelper : IDxpHelper
    {
        /// <summary>
        /// Portal property name passed to GetPRT_GlobalServiceUrl to look up the identity service
        /// URL.
        /// </summary>
        private const string IDSServiceUrlPrtName = "IdentityServiceURL";
        /// <summary>
        /// Portal property name used the same way by GetSharingServiceUrl.
        /// </summary>
        private const string SharingServiceName = "SharingServiceURL";

        private readonly IEdpHelper edpHelper;
        /// <summary>
        /// Both managers are created on first access by GetAFSManager and GetDXPServerManager, and
        /// those factories throw when the host has no manager yet.
        /// </summary>
        private readonly Lazy<Rt_EDMS.IEDMS_AFSManager> afsManagerLazy;
        private readonly Lazy<Rt_EDMS.IEDMS_DXPServerManager> dxpManagerLazy;

        /// <inheritdoc/>
        public string CommentsFeatureName => "Comments20Support";

        /// <inheritdoc/>
        public string InvitationFeatureName => "InvitationSupport";

        /// <summary>
        /// Reading this property runs the factory on first use and throws if the AFS manager is
        /// unavailable, so callers below reach their ?. fallbacks only when a method returns null.
        /// </summary>
        private Rt_EDMS.IEDMS_AFSManager EDMS_AFSManager => this.afsManagerLazy.Value;

        private Rt_EDMS.IEDMS_DXPServerManager EDMS_DXPServerManager => this.dxpManagerLazy.Value;

        /// <summary>
        /// Checked on every access rather than cached; it throws when the current client does not
        /// implement IProcessLauncher, so every message-sending method below can throw.
        /// </summary>
        private IProcessLauncher ProcessLauncher => (GlobalVars.Client as IProcessLauncher) ?? throw new Exception("IProcessLauncher is not available");

        private IPortal Portal => GlobalVars.Portal;

        /// <summary>
        /// Initializes a new instance of the <see cref="DxpHelper" /> class.
        /// </summary>
        public DxpHelper(IEdpHelper edpHelper)
        {
            this.edpHelper = edpHelper;

            // PublicationOnly mode does not cache an exception thrown by the factory, so a manager
            // that is missing at first access is looked up again on the next access instead of
            // failing forever.
            this.afsManagerLazy = new Lazy<Rt_EDMS.IEDMS_AFSManager>(GetAFSManager, System.Threading.LazyThreadSafetyMode.PublicationOnly);
            this.dxpManagerLazy = new Lazy<Rt_EDMS.IEDMS_DXPServerManager>(GetDXPServerManager, System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        /// <inheritdoc/>
        public bool SendCommandToDocument(RT_ClientServerInterface.IServerDocument document, string command, string paratemets)
        {
            // Only the first view of the document is used; a document with no view makes the
            // method return false without sending anything.
            var view = document.GetView(viewIndex: 0);
            if (view == default)
            {
                return false;
            }

            return this.SendCommandToView(view, command, paratemets);
        }

        /// <inheritdoc/>
        public bool SendCommandToCurrentView(string command, string paratemets)
        {
            // Same flow as SendCommandToDocument, but targets whichever view the client reports as
            // current.
            var view = GlobalVars.Client.GetCurrentView();
            if (view == default)
            {
                return false;
            }

            return this.SendCommandToView(view, command, paratemets);
        }

        /// <inheritdoc/>
        public IEnumerable<Rt_EDMS.IEDMS_Vault> GetAfsServers()
        {
            // A null server list yields an empty sequence, so callers can enumerate without a null
            // check.
            return this.EDMS_AFSManager?.GetOnPremServers()?.GetEnumerable<Rt_EDMS.IEDMS_Vault>() ?? Enumerable.Empty<Rt_EDMS.IEDMS_Vault>();
        }

        /// <inheritdoc/>
        public IEnumerable<Rt_EDMS.IEDMS_UserWorkspaceInfo> GetCloudWorkspaces()
        {
            // A null workspace list likewise becomes an empty sequence.
            return this.EDMS_AFSManager?.GetWorkspaces()?.GetEnumerable<Rt_EDMS.IEDMS_UserWorkspaceInfo>() ?? Enumerable.Empty<Rt_EDMS.IEDMS_UserWorkspaceInfo>();
        }

        /// <inheritdoc/>
        public IEnumerable<IWorkspaceConnectionInfo> GetWorkspacesInfo()
        {
            // The result lists on-premises servers first, then cloud workspaces. Local entries
            // have a null hosting URL. Cloud entries carry the subscription GUID and hosting URL.
            var connections = new List<WorkspaceConnectionInfo>();
            var allConnections = this.GetAfsServers()
                .Select(a => new WorkspaceConnectionInfo(a.GetHRID(), a.GetVaultGUID(), WorkspaceConnectionType.AfsLocal, null));

            var userConnections = this.GetCloudWorkspaces()
                .Select(c => new WorkspaceConnectionInfo(c.GetName(), c.GetSpaceSubscriptionGuid(), WorkspaceConnectionType.Cloud, c.GetHostingUrl()));

            // The lazy Select projections run here, so any manager exception surfaces during
            // AddRange rather than where the queries were built.
            connections.AddRange(allConnections);
            connections.AddRange(userConnections);

            return connections;
        }

        /// <inheritdoc/>
        public string GetGlobalIDsServiceUrl()
        {
            // Resolves the identity service URL that the portal stores under IDSServiceUrlPrtName.
            return this.Portal.GetPRT_GlobalServiceUrl(IDSServiceUrlPrtName);
        }

        /// <inheritdoc/>
        public bool IsCurrentConnectionWorkspace()
        {
            // With no enterprise vault connected, the answer is false before any AFS manager is
            // consulted.
            var currentEnterpriseVault = this.GetEnterpriseVault();
            if (currentEnterpriseVault == null)
            {
                return false;
            }

            // Goes to GlobalVars directly instead of the lazy manager, so a missing AFS manager
            // yields false here instead of an exception.
            return GlobalVars.GetDXPAFSManager()?.IsWorkspace(currentEnterpriseVault) == true;
        }

        /// <inheritdoc/>
        public string GetConnectedWorkspaceGuid()
        {
            // Returns null when no enterprise vault is connected.
            var currentVault = this.GetEnterpriseVault();

            return currentVault?.GetVaultGUID();
        }

        /// <inheritdoc/>
        public string GetFocusedProjectVaultHRID()
        {
            return GlobalVars.DXPWorkSpace?.DM_FocusedProject()?.DM_VaultHRID();
        }

        /// <inheritdoc/>
        public bool GetIsWorkspace(string vaultGuid)
        {
            // The vault comes from the installed-vault list held by the EDP helper, not from the
            // current connection.
            var vault = this.edpHelper.GetInstalledVaultByGUID(vaultGuid);
            return GlobalVars.GetDXPAFSManager()?.IsWorkspace(vault) == true;
        }

        /// <inheritdoc/>
        public string GetWorkspaceHRID(string vaultGuid)
        {
            // Null when no installed vault matches the GUID.
            return this.edpHelper.GetInstalledVaultByGUID(vaultGuid)?.GetHRID();
        }

        /// <inheritdoc/>
        public string GetFreeDocumentsProjectID()
        {
            // Null when there is no workspace or no free documents project.
            return GlobalVars.DXPWorkSpace?.DM_FreeDocumentsProject()?.DM_ManagedProjectGUID();
        }

        /// <inheritdoc/>
        public string[] GetLoggedinUserIDs()
        {
            // Always two entries: first the EDMS user GUID, which is null when no user info is
            // available, then the portal operator GUID.
            return new string[]
            {
                this.EDMS_DXPServerManager?.GetUserInfo()?.GetGUID(),
                this.Portal.OperatorGUID()
            };
        }

        /// <inheritdoc/>
        public string GetGlobalSessionID()
        {
            return this.Portal.SessionHandle();
        }

        /// <inheritdoc/>
        public string GetLoggedInUserOrganizationID()
        {
            return this.Portal.CurrentOperator()?.GetAccountGUID();
        }

        /// <inheritdoc/>
        public void LoginWithUI()
        {
            var command = "EDMSInterface:LoginWithUI";
            // This message has no parameters, so the parameter buffer is null and its length 0.
            this.ProcessLauncher.SendMessage(new System.Text.StringBuilder(command), null, 0, null);
        }

        /// <inheritdoc/>
        public bool IsVaultFeatureSupported(string featureName)
        {
            return this.EDMS_DXPServerManager?.GetEnterpriseVault()?.IsFeatureSupported(featureName) == true;
        }

        /// <inheritdoc/>
        public void LoginOnPremServer(string id, string name)
        {
            // Named parameters are serialized to a single string, and its length is passed
            // alongside the builder.
            var msg = new ParameterList();
            msg.AddParameter("VaultGUID", id);
            msg.AddParameter("VaultHRID", name);

            var paramsString = msg.ToString();
            var paramsStringBuilder = new System.Text.StringBuilder(paramsString);

            var command = "EDMSInterface:LoginOnPremServer";
            this.ProcessLauncher.SendMessage(new System.Text.StringBuilder(command), paramsStringBuilder, paramsString.Length, null);
        }

        /// <inheritdoc/>
        public void LoginToWorkspace(IWorkspaceConnectionInfo workspaceInfo)
        {
            // A null workspace is ignored silently and no message is sent.
            if (workspaceInfo == null)
            {
                return;
            }

            var msg = new ParameterList();
            msg.AddParameter("Name", workspaceInfo.Name);
            msg.AddParameter("Url", workspaceInfo.HostingUrl);
            msg.AddParameter("UserName", GlobalVars.Portal.UserName());
            // A fixed prefix is prepended to the portal session handle to form the Session
            // parameter.
            msg.AddParameter("Session", "*IDSGS*" + GlobalVars.Portal.SessionHandle());
            var paramsString = msg.ToString();
            var paramsStringBuilder = new System.Text.StringBuilder(paramsString);

            var command = "EDMSInterface:LoginWorkspace";
            this.ProcessLauncher.SendMessage(new System.Text.StringBuilder(command), paramsStringBuilder, paramsString.Length, null);
        }

        /// <inheritdoc/>
        public void OpenA365LearnMorePage(string path, string tag)
        {
            Utils.OpenA365LearnMorePage(path, tag);
        }

        /// <inheritdoc/>
        public void ShowSignInDialog()
        {
            var command = "EDMSInterface:Signin";
            this.ProcessLauncher.SendMessage(new System.Text.StringBuilder(command), null, 0, null);
        }

        /// <inheritdoc/>
        public void ShowSignUpDialog()
        {
            Utils.OpenA365Register();
        }

        /// <inheritdoc/>
        public void ShowCreateWorkspaceDialog()
        {
            // Does nothing when the AFS manager property yields null.
            this.EDMS_AFSManager?.AddNewWorkspace();
        }

        /// <inheritdoc/>
        public void ShowMakeAvailableOnlineDialog(WorkspaceConnectionType connectionType)
        {
            // Cloud sends MakeAvailableOnline. Every other connection type, including AfsLocal,
            // sends ConvertToManagedObject.
            if (connectionType == WorkspaceConnectionType.Cloud)
            {
                // convert to cloud
                var command = "WorkspaceManager:MakeAvailableOnline";
                this.ProcessLauncher.SendMessage(new System.Text.StringBuilder(command), null, 0, null);
            }
            else
            {
                // convert to local
                var command = "WorkspaceManager:ConvertToManagedObject";
                this.ProcessLauncher.SendMessage(new System.Text.StringBuilder(command), null, 0, null);
            }
        }

        private Rt_EDMS.IEDMS_Vault GetEnterpriseVault()
        {
            return this.EDMS_DXPServerManager?.GetEnterpriseVault();
        }

        private bool SendCommandToView(RT_ClientServerInterface.IServerDocumentView view, string command, string paratemets)
        {
            // The command is qualified with the owning document's module name. For example, module
            // "Module" and command "Refresh" give "Module:Refresh".
            var documentName = view.GetOwnerDocument().GetServerModule().GetModuleName();
            var commandFullName = $"{documentName}:{command}";

            // The router is asked first whether the command is enabled for this view; if not,
            // false is returned and nothing is sent.
            if (!Utils.MessageRouterGetCommandEnabled(commandFullName, paratemets, view))
            {
                return false;
            }

            // Parameters are passed by ref, but any change the router makes stays in this local
            // copy and does not reach the caller.
            Utils.MessageRouterSendCommandToModule(commandFullName, ref paratemets, view);

            return true;
        }

        private Rt_EDMS.IEDMS_AFSManager GetAFSManager()
        {
            // Factory for afsManagerLazy; throwing here leaves the Lazy unset so the next access
            // retries.
            var afsManager = GlobalVars.GetDXPAFSManager();
            if (afsManager == default)
            {
                throw new Exception("EDMS_AFSManager is not available");
            }

            return afsManager;
        }

        private Rt_EDMS.IEDMS_DXPServerManager GetDXPServerManager()
        {
            // Factory for dxpManagerLazy, with the same throw-and-retry behaviour.
            var dxpManager = Edms.GetDxpServerManager();
            if (dxpManager == default)
            {
                throw new Exception("IEDMS_DXPServerManager is not available");
            }

            return dxpManager;
        }

        /// <summary>
        /// Gets the main DXP window handle.
        /// </summary>
        /// <returns>IntPtr.</returns>
        public IntPtr GetMainWindowHandle() => GlobalVars.Client?.GetRealMainWindowHandle() ?? IntPtr.Zero;

        /// <summary>
        /// Opens the share dialog.
        /// </summary>
        /// <returns><c>true</c> if users were shared with, <c>false</c> otherwise.</returns>
        public bool OpenShareDialog(string[] usersToShareWith)
        {
            // The share dialog acts on whichever project is focused in the workspace.
            var focusedProject = GlobalVars.DXPWorkSpace.DM_FocusedProject();
            var projectDialogsFactory = EDP.GlobalVars.EDPWorkspace.DM_GetProjectDialogsFactory();
            // Without a project dialogs factory no dialog is shown and the result is false.
            if (projectDialogsFactory != default)
            {
                var shareDialog = projectDialogsFactory.CreateShareProjectDialog();
                var users = new ADStrings(usersToShareWith);
                // The result comes straight from the dialog, true only when sharing with the given
                // users went through.
                return shareDialog.RunForUsers(focusedProject, users);
            }

            return false;
        }

        public string GetSharingServiceUrl()
        {
            // Resolves the sharing service URL from the portal the same way as the identity
            // service URL.
            return GlobalVars.Portal.GetPRT_GlobalServiceUrl(SharingServiceName);
        }
    }
}
