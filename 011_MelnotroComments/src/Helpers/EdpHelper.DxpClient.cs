/*
 * Extension helpers that connect host server documents and workspace projects to the comment
 * contracts. They find a document's project, the focused document or project, and whether a
 * project is the free-documents project. They also build the ProjectInfo and DocumentInfo values
 * that the comment services use as identities. CommentsServerModule relies on GetDocumentInfo
 * returning null when a server document has no source document.
 */
using Melnotro.Comments.Contracts;
using Melnotro.Comments.ServerModule.Adapters;
using Rt_Comments.Interfaces;
using RT_ClientServerInterface;
using RT_Workspace;

namespace Melnotro.Comments.Helpers
{
    internal static class EdpExtensionsInternal
    {
        /// <summary>
        /// A null result from GetDxpProject passes through the cast as null, so callers still have
        /// to check for null.
        /// </summary>
        internal static IProject GetProject(this IServerDocument serverDocument) => (IProject)DxpHelper.GetDxpProject(serverDocument);

        internal static IProject GetProjectFromPath(string fullPath) => Edp.Classes.EdpExtenstions.GetProjectFromPath(fullPath);

        public static IDocument GetFocusedDocument() => EDP.GlobalVars.EDPWorkspace.DM_FocusedDocument();

        public static IProject GetFocusedProject() => EDP.GlobalVars.EDPWorkspace.DM_FocusedProject();

        internal static bool IsFreeDocumentsProject(this IProject project) => DxpHelper.IsFreeDocumentsProject((IDXPProject)project);

        /// <summary>
        /// Builds the project's identity from its managed GUID, vault GUID and shared flag.
        /// ProjectInfo equality uses only the managed GUID.
        /// </summary>
        internal static IProjectInfo GetProjectInfo(this IProject project) => new Melnotro.Comments.ServerModule.ProjectInfo(project.DM_ManagedProjectGUID(), project.DM_VaultGUID(), project.DM_IsSharedWithMe());

        internal static void AddCommentThread(this ICommentedDocument2 commentedDocument, Melnotro.Comments.Contracts.Model.CommentThread thread)
        {
            var newThread = CommentThreadListAdapter.CommentThreadAdapterFactory(thread);
            commentedDocument.AddCommentThread(newThread);
        }

        /// <summary>
        /// The null-conditional makes a document that has no project produce a DocumentInfo whose
        /// Project is null, rather than throwing.
        /// </summary>
        internal static IDocumentInfo GetDocumentInfo(this IDocument document) => new Melnotro.Comments.ServerModule.DocumentInfo(EdpHelper.GetDocumentUniqueId(document), document.DM_Project()?.GetProjectInfo());

        internal static IDocumentInfo GetDocumentInfo(this IServerDocument serverDocument)
        {
            var edpDocument = (IDocument)DxpHelper.GetSourceDocument(serverDocument);
            // No source document means no DocumentInfo. The activation and close handlers skip the
            // event in that case.
            if (edpDocument == null) return null;
            return edpDocument.GetDocumentInfo();
        }
    }
}
