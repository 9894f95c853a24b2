/*
 * Reads connection, license and project state from the host. Initialize resets and recomputes the
 * connection flag, vault GUID, projects service URL and support flag, and IsEnabled requires all
 * three flags to be true. GetFocusedProject then uses the stored vault GUID and service URL to
 * build a project's history URL. The remaining methods list the open project paths and change the
 * focused project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DXP;

namespace ProjectHistory
{
    public class X2Interactor
    {
        /// <summary>
        /// Filled with the service UI URL, the managed project GUID and the semicolon-joined
        /// command list, inserted as-is: base B and GUID G give
        /// B/historyframe?id=G&amp;availableCommands= followed by the two command names.
        /// </summary>
        private const string ProjectHistoryPageUrlFormat01 = "{0}/historyframe?id={1}&availableCommands={2}";
        private readonly ILogger log = LoggerManager.GetLogger();

        /// <summary>
        /// Set by Initialize; empty when the discovery service or its service entry is missing.
        /// </summary>
        private string projectsServiceUiUrl;

        public bool IsEnabled => IsInitialized && IsConnected && IsProjectHistorySupported;

        public string GetSessionId()
        {
            return Utils.GetDXPServerManager()?.GetSessionID();
        }
        
        public string VaultGUID { get; private set; }

        public bool IsProjectHistorySupported { get; private set; }

        public bool IsInitialized { get; private set; }

        public bool IsConnected { get; private set; }

        public void Initialize()
        {
            // The flags are reset first, so a failed or partial run leaves IsEnabled false. An
            // exception after the vault lookup can still leave IsConnected true while
            // IsInitialized stays false.
            IsInitialized = false;
            IsConnected = false;
            IsProjectHistorySupported = false;
            VaultGUID = string.Empty;

            try
            {
                var serverManager = Utils.GetDXPServerManager();
                // A null server manager makes this call throw, and the catch below logs that as an
                // initialization error.
                var vault = serverManager.GetEnterpriseVault();
                IsConnected = vault != null;
                VaultGUID = vault?.GetVaultGUID() ?? string.Empty;
                projectsServiceUiUrl = serverManager.GetDiscoveryService()?.GetServiceURL(Constants.ProjectsServiceUI)
                                       ?? string.Empty;

                if (vault != null)
                {
                    log.Trace($"Workspace is connected. Checking feature and license availability...");
                    IsProjectHistorySupported = IsFeatureAndLicenseAvailable(serverManager, vault);
                }
                else
                {
                    log.Trace("Workspace is not connected - feature disabled.");
                }

                IsInitialized = true;
            }
            catch (Exception ex)
            {
                log.Error($"Unexpected error during initialization: {ex}");

                IsInitialized = false;
            }
        }

        public ProjectInfo GetFocusedProject()
        {
            var workSpace = GlobalVars.Client.GetDXPWorkspace();
            var project = workSpace.DM_FocusedProject();

            if (project == null)
            {
                return null;
            }

            var evdWorkSpace = workSpace as IWorkspace;
            var evdProject = evdWorkSpace?.Internal_DM_FocusedProject() as IProject;
            var managedProjectGuid = project.DM_ManagedProjectGUID();
            string projectHistoryUrl;
            // The history URL is built only for a managed project stored in the connected vault.
            // For example, a project in another vault gets an empty URL, and the menu item stays
            // hidden.
            if (!string.IsNullOrEmpty(managedProjectGuid) && project.DM_VaultGUID() == VaultGUID)
            {
                projectHistoryUrl = string.Format(ProjectHistoryPageUrlFormat01, projectsServiceUiUrl, managedProjectGuid, string.Join(";", Constants.AvailableCommands));
            }
            else
            {
                projectHistoryUrl = string.Empty;
            }

            // Null when the workspace or the project does not expose the internal interfaces.
            var defaultPcbType = evdProject?.DM_GetDefaultPcbType();

            return new ProjectInfo(
                managedProjectGuid, 
                project.DM_ProjectFileName(),
                project.DM_VaultGUID(), 
                project.DM_ProjectFullPath(), 
                projectHistoryUrl,
                defaultPcbType);
        }

        public string[] GetOpenedProjectPaths()
        {
            var workSpace = GlobalVars.Client.GetDXPWorkspace();

            // Full paths are listed in the workspace's index order; an empty workspace yields an
            // empty array.
            var projectCount = workSpace.DM_ProjectCount();
            var result = new List<string>();
            for (var i = 0; i < projectCount; i++)
            {
                var project = workSpace.DM_Projects(i);
                result.Add(project.DM_ProjectFullPath());
            }

            return result.ToArray();
        }

        public void SetFocusedProject(ProjectInfo projectInfo)
        {
            var evdWorkSpace = GlobalVars.Client.GetDXPWorkspace() as IWorkspace;
            // Does nothing when the workspace lacks the interface or no open project matches the
            // path.
            if (evdWorkSpace == null)
            {
                return;
            }
            var project = evdWorkSpace.DM_GetProjectFromPath(projectInfo.Path);
            project?.DM_SetAsCurrentProject();
        }

        private bool IsFeatureAndLicenseAvailable(IEDMS_DXPServerManager serverManager, IEDMS_Vault vault)
        {
            if (!vault.IsFeatureSupported("DomainSpecificProjectHistory"))
            {
                log.Warn($"DomainSpecificProjectHistory is not supported by '{vault.GetHRID()}'");
                return false;
            }

            var userInfo = serverManager.GetUserInfo();
            // A null user info skips the license check: null == false evaluates to false, so only
            // an explicit refusal disables the feature.
            if (userInfo?.FeatureAllowed(Constants.ProjectHistoryLicenseName) == false)
            {
                log.Warn($"{Constants.ProjectHistoryLicenseName} is not allowed by license on '{vault.GetHRID()}'");
                return false;
            }

            return true;
        }
    }
}
