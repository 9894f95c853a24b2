/*
 * Picks the IWhereUsedData implementation for a revision by mapping its content type GUID to a
 * WhereUsedContentType. Project revisions get WhereUsedProjectData, which reads its preview and
 * date through the projects client. All other revisions get the base WhereUsedData, which uses
 * vault images and the revision's own release date.
 */
using Melnotro.Edp.ComponentSearch.Interfaces.WhereUsed;
using Melnotro.Sdk.DxpAppServer;

namespace Melnotro.Edp.ComponentSearch.ServerWrapper.WhereUsed
{
    public class WhereUsedDataFactory
    {
        public IWhereUsedData CreateWhereUsedData(VaultClient vaultClient, ProjectsClient projectsClient, VaultItemRevision effectiveRevision, int timesUsed)
        {
            WhereUsedContentType contentType = GetContentType(effectiveRevision.ContentTypeGUID);
            if (contentType == WhereUsedContentType.Project)
                return new WhereUsedProjectData(vaultClient, projectsClient, effectiveRevision, timesUsed, contentType);
            return new WhereUsedData(vaultClient, effectiveRevision, timesUsed, contentType);
        }

        private WhereUsedContentType GetContentType(string contentTypeGUID)
        {
            // Any unrecognised GUID, including null, falls through to SchematicComponent.
            switch (contentTypeGUID)
            {
                case "16C6919C-C9B4-49F1-B756-7133C0A6963D":
                    return WhereUsedContentType.Project;
                case "CB55DA5A-E317-11DF-B822-12313F0024A2":
                    return WhereUsedContentType.PcbComponent;
                default:
                    return WhereUsedContentType.SchematicComponent;
            }
        }
    }
}
