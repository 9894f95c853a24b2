/*
 * Resolves, per project, the service URLs and the session credential that the comment services
 * need. Projects shared with the current user are resolved through the server manager's share
 * manager, keyed by the project's ServerGUID. All other projects use the server manager's
 * discovery service.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Contracts.DataProvider;
using Rt_EDMS;

namespace Melnotro.Comments.ServerModule.Settings
{
    internal class ProjectSettings : IProjectSettings
    {
        /// <summary>
        /// These service names are the keys passed to the URL lookups below.
        /// </summary>
        private const string CommentsServiceName = "COMMENTSBASE";
        private const string NotificationServiceName = "PUSH";
        private const string IDSServiceName = "IDS";

        public string GetCommentServiceUrl(IProjectInfo project)
        {
            if (project.IsSharedWithMe)
            {
                // For a shared project, the URL comes from the server that hosts the project
                // rather than from the user's own discovery service.
                return DXP.Edms.GetDxpServerManager().GetShareManager().GetServiceURL(project.ServerGUID, CommentsServiceName);
            }

            // Both the server manager and the discovery service may be null here, and either one
            // yields a null URL.
            IEDMS_DiscoveryServiceManager discoveryService = DXP.Edms.GetDxpServerManager()?.GetDiscoveryService();
            if (discoveryService == null)
                return null;

            return discoveryService.GetServiceURL(CommentsServiceName);
        }

        public string GetIDSServiceUrl(IProjectInfo projectInfo)
        {
            if (projectInfo.IsSharedWithMe)
            {
                return DXP.Edms.GetDxpServerManager().GetShareManager().GetServiceURL(projectInfo.ServerGUID, IDSServiceName);
            }
            
            var discoveryService = DXP.Edms.GetDxpServerManager().GetDiscoveryService();
            return discoveryService.IDServiceUrl();
        }

        public string GetProjectsServiceUrl(IProjectInfo projectInfo)
        {
            // Shared projects get no projects-service URL, so callers receive null.
            if (projectInfo.IsSharedWithMe)
                return null;

            var discoveryService = DXP.Edms.GetDxpServerManager().GetDiscoveryService();
            return discoveryService.ProjectsServiceUrl();
        }

        public string GetSessionId(IProjectInfo project)
        {
            if (project.IsSharedWithMe)
            {
                var shareManager = DXP.Edms.GetDxpServerManager().GetShareManager();
                var sessionHandle = DXP.GlobalVars.Portal.SessionHandle();
                // Without a portal session handle, no token can be requested, so null is returned.
                if (string.IsNullOrEmpty(sessionHandle))
                    return null;
                // Maps the project's original managed GUID to the subject GUID. That GUID is then
                // used to request a token from the project's server at access level 1.
                var subjectGuid = shareManager.GetSubjectGUIDByOriginalGUIDWithError(sessionHandle, project.ManagedProjectGUID, out var localErrorString, out var remoteErrorString);

                return shareManager.GetTokenByAccessLevel(sessionHandle, project.ServerGUID, subjectGuid, 1);
            }
            // Non-shared projects use the server manager's session id, or null when there is no
            // server manager.
            return DXP.Edms.GetDxpServerManager()?.GetSessionID();
        }
    }
}
