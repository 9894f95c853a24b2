/*
 * Lookups over the projects open in the global workspace. A project is matched by managed project
 * GUID, a document inside it by unique id, and the commented-document interface is taken from the
 * document's server document. Both matches ignore case. Each step returns null as soon as nothing
 * is found, so a missing project and a missing document look the same to callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RT_Workspace;

namespace Melnotro.Comments.Helpers
{
    public static class EdpHelper
    {
        public static IProject GetProjectByManagedProjectGuid(string managedProjectGuid)
        {
            // Enumeration stops at the first match, so if two open projects share a GUID, the one
            // at the lower index wins.
            return GetOpenedProjects().FirstOrDefault(p =>  managedProjectGuid.SameText(p.DM_ManagedProjectGUID()));
        }

        public static IDocument FindDocument(string managedProjectGuid, string documentUniqueId)
        {
            var project = GetProjectByManagedProjectGuid(managedProjectGuid);
            if (project == null) return null;

            var doc = project.GetDocuments()
                             .FirstOrDefault(d => documentUniqueId.SameText(d.GetDocumentUniqueId()));
            return doc;
        }

        public static Rt_Comments.Interfaces.ICommentedDocument2 FindCommentedDocument(string managedProjectGuid,
                                                                                            string documentUniqueId)
        {
            var doc = FindDocument(managedProjectGuid, documentUniqueId);
            if (doc == null) return null;
            return doc.GetCommentedDocument();
        }

        public static IEnumerable<IDocument> GetDocuments(this IProject project,
                                                                     Func<IDocument, bool> predicate = null)
        {
            // The count is read once before the loop, and documents are yielded lazily, so the
            // host calls happen only as the caller enumerates.
            int documentsCount = project.DM_LogicalDocumentCount();
            for (int i = 0; i < documentsCount; i++)
            {
                var document = project.DM_LogicalDocuments(i);
                if (predicate == null || predicate(document)) yield return document;
            }
        }

        public static string GetDocumentUniqueId(this IDocument document)
        {
            return document.DM_DocumentID();
        }

        public static string GetDocumentUniqueId(this RT_ClientServerInterface.IServerDocument serverDocument)
        {
            // The cast expects the source document to also be an IDocument; a source that is not
            // one throws InvalidCastException.
            var doc = (IDocument)serverDocument.GetSourceDocument();
            return GetDocumentUniqueId(doc);
        }

        public static Rt_Comments.Interfaces.ICommentedDocument2 GetCommentedDocument(this IDocument document)
        {
            // The as-cast returns null when the server document does not implement the
            // commented-document interface, so callers get null rather than an exception.
            return document.DM_ServerDocument() as Rt_Comments.Interfaces.ICommentedDocument2;
        }

        private static IEnumerable<IProject> GetOpenedProjects()
        {
            var ws = EDP.GlobalVars.EDPWorkspace;
            var projectCount = ws.DM_ProjectCount();
            for (int i = 0; i < projectCount; i++)
            {
                yield return ws.DM_Projects(i);
            }
        }
    }
}
