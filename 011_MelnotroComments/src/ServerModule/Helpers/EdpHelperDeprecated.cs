/*
 * Finds projects, documents and vaults in the open EDP workspace by walking its projects one at a
 * time. GetOpenedProjects reads the project count once and yields each project by index. Every
 * lookup by managed project GUID or document unique ID builds on that walk, comparing IDs with
 * CommonHelper.SameText. Missing projects or documents give null rather than an exception. Vault
 * lookups go to the EDP vault manager instead.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.Helpers;
using RT_Workspace;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Comments.ServerModule.Helpers
{
    public class EdpHelperDeprecated : IEdpHelper
    {
        public IProject GetProjectByManagedProjectGuid(string managedProjectGuid)
        {
            // Returns the first open project whose managed GUID matches, or null.
            return this.GetOpenedProjects()
                .FirstOrDefault(p => CommonHelper.SameText(managedProjectGuid, p.DM_ManagedProjectGUID()));
        }

        public IDocument FindDocument(string managedProjectGuid, string documentUniqueId)
        {
            var project = this.GetProjectByManagedProjectGuid(managedProjectGuid);
            if (project == null)
            {
                return null;
            }

            // Only documents of the matched project are searched, and the first match wins.
            return project.GetDocuments()
                        .FirstOrDefault(d => CommonHelper.SameText(documentUniqueId, d.GetDocumentUniqueId()));
        }

        public IDocumentInfo GetDocumentInfo(string documentUniqueId)
        {
            if (string.IsNullOrEmpty(documentUniqueId))
            {
                return null;
            }

            // Searches all open projects in workspace order and returns the info of the first
            // matching document.
            foreach (var project in this.GetOpenedProjects())
            {
                // The free documents project is skipped, so a document open only there is not
                // found.
                if (project.IsFreeDocumentsProject())
                {
                    continue;
                }

                var document = project.GetDocuments()
                    .FirstOrDefault(d => CommonHelper.SameText(documentUniqueId, d.GetDocumentUniqueId()));
                if (document != null)
                {
                    return document.GetDocumentInfo();
                }
            }

            return null;
        }

        private IEnumerable<IProject> GetOpenedProjects()
        {
            var ws = EDP.GlobalVars.EDPWorkspace;

            // The count is read once, so projects opened or closed during enumeration are not
            // reflected.
            var count = ws.DM_ProjectCount();
            for (var i = 0; i < count; i++)
            {
                yield return ws.DM_Projects(i);
            }
        }

        public Rt_EDMS.IEDMS_Vault GetInstalledVaultByGUID(string vaultGuid)
        {
            return EDP.Utils.GetVaultManager().GetInstalledVaultByGUID(vaultGuid);
        }

        /// <inheritdoc />
        public IEnumerable<string> GetProjectDocumentsIDs(string managedProjectGuid)
        {
            var project = this.GetProjectByManagedProjectGuid(managedProjectGuid);
            if (project == null)
            {
                return null;
            }

            // Documents without a unique ID are excluded, and the IDs are produced lazily when the
            // caller enumerates.
            return project.GetDocuments(d => !string.IsNullOrEmpty(d.GetDocumentUniqueId())).Select(d => d.GetDocumentUniqueId());
        }

        /// <inheritdoc />
        public IDictionary<string, Tuple<string, int>> GetProjectDocumentsOrdered(string managedProjectGuid)
        {
            var project = this.GetProjectByManagedProjectGuid(managedProjectGuid);
            if (project == null)
            {
                return null;
            }

            // Materialized to a list so IndexOf can give each document its position.
            var documents = project.GetDocuments(d => !string.IsNullOrEmpty(d.GetDocumentUniqueId())).ToList();
            // Maps each ID to its file name and index among documents that have an ID. With IDs A,
            // empty and B, A maps to 0 and B to 1. A duplicate ID makes ToDictionary throw
            // ArgumentException.
            return documents.ToDictionary(d => d.GetDocumentUniqueId(), d => new Tuple<string, int>(d.DM_FileName(), documents.IndexOf(d)));
        }
    }
}
