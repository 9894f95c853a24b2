/*
 * Project variant of WhereUsedData that takes its preview and date from the projects client
 * instead of vault images and the revision release date. The project GUID is the revision's item
 * GUID. The preview returns the WIP preview file bytes, with Url set to that GUID. Any failure
 * becomes an unsuccessful preview or DateTime.MinValue.
 */
using System;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.WhereUsed
{
    public class WhereUsedProjectData : WhereUsedData
    {
        private ProjectsClient projectsClient;
        private string ProjectGuid => EffectiveRevision.ItemGUID;

        public WhereUsedProjectData(VaultClient vaultClient, ProjectsClient projectsClient, VaultItemRevision effectiveRevision, int timesUsed, Interfaces.WhereUsed.WhereUsedContentType contentType) : base(vaultClient, effectiveRevision, timesUsed, contentType)
        {
            this.projectsClient = projectsClient;
        }

        protected override WhereUsedPreview DoGetWhereUsedPreview()
        {
            try
            {
                // Failures, including a null file, are caught below and returned as an
                // unsuccessful preview.
                var file = projectsClient.GetWIPPreviewFile(ProjectGuid, string.Empty);
                return new WhereUsedPreview { Success = true, Url = ProjectGuid, Data = file.Data };
            }
            catch (Exception e)
            {
                return new WhereUsedPreview { Success = false, ErrorMessage = e.Message };
            }
        }

        protected override DateTime DoGetReleaseTime()
        {
            try
            {
                // The project's last-modified time is used as ReleaseDate; any failure returns
                // DateTime.MinValue, which sorts as the earliest time.
                return projectsClient.GetProjectByGuid(ProjectGuid).LastModifiedAt;
            }
            catch (Exception)
            {
                return DateTime.MinValue;
            }
        }
    }
}
