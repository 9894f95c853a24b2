/*
 * Wraps version-control revision details for documents and caches them by path. GetRevision checks
 * the cache first. On a miss it goes from the global VCS manager through the repository's project
 * to the document's revision list, and wraps the first entry as a VcsDocumentRevision. Only
 * successful lookups are stored, so a path that returned null is queried again on the next call.
 * Invalidate empties the cache.
 */
using System;
using System.Collections.Generic;
using VCS;
using static Melnotro.BOM.Extensions;

namespace Melnotro.BOM.Repository
{
    internal sealed class VcsDocumentRevision : IVcsDocumentRevision
    {
        public VcsDocumentRevision(RT_VcsInterfaces.IVcsRevisionInfo revisionInfo)
        {
            Revision = revisionInfo.GetRevision().Intern();
            UserName = revisionInfo.GetUserName().Intern();
            Comment = revisionInfo.GetComment().Intern();
            // When the revision date converts to null, the current UTC time is used instead.
            DateTime = revisionInfo.GetDateTime().ToDateTime() ?? System.DateTime.UtcNow;
        }

        public string Revision { get; }
        public string UserName { get; }
        public string Comment { get; }
        public System.DateTime DateTime { get; }
    }

    internal sealed class VcsDocumentRevisions : IVcsDocumentRevisions
    {
        private readonly BomRepository repository;
        /// <summary>
        /// Keys ignore case, so paths that differ only in letter case share one entry.
        /// </summary>
        private readonly Dictionary<string, IVcsDocumentRevision> documentRevisions = new Dictionary<string, IVcsDocumentRevision>(StringComparer.OrdinalIgnoreCase);

        public VcsDocumentRevisions(BomRepository repository)
        {
            this.repository = repository;
        }

        public IVcsDocumentRevision GetRevision(string documentPath)
        {
            if (string.IsNullOrWhiteSpace(documentPath)) { return null; }
            if (documentRevisions.TryGetValue(documentPath, out IVcsDocumentRevision revision)) { return revision; }

            RT_VcsInterfaces.IVcsManager vcsManager = GlobalVars.VcsManager;
            if (vcsManager == null) { return null; }
            if (!vcsManager.IsVCSActive()) { return null; }

            var vcsProject = (RT_VcsInterfaces.IVcsProject)repository.Project?.DM_GetVCSProject();
            if (vcsProject == null) { return null; }

            RT_VcsInterfaces.IVcsRevisions revisions = vcsManager.GetRevisions(vcsProject, documentPath);
            if (revisions == null || revisions.GetCount() < 1) { return null; }

            // The first item in the list is taken as the document's revision.
            RT_VcsInterfaces.IVcsRevisionInfo revisionInfo = revisions.GetItems(0);
            if (revisionInfo == null) { return null; }

            revision = new VcsDocumentRevision(revisionInfo);
            documentRevisions.Add(documentPath, revision);
            return revision;
        }

        public void Invalidate() { documentRevisions.Clear(); }
    }
}
