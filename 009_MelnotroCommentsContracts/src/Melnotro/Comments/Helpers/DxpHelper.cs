/*
 * Extension methods that map a server document to its source document through its file path, and
 * from there to its project. They also test whether a project is the workspace's free-documents
 * project.
 */
namespace Melnotro.Comments.Helpers
{
    public static class DxpHelper
    {
        public static RT_ClientServerInterface.IDXPProject GetDxpProject(this RT_ClientServerInterface.IServerDocument serverDocument)
        {
            var sourceDocument = GetSourceDocument(serverDocument);
            // The null-conditional call yields null when no source document matches the path.
            return sourceDocument?.DM_Project();
        }

        public static RT_ClientServerInterface.IDXPDocument GetSourceDocument(this RT_ClientServerInterface.IServerDocument serverDocument)
        {
            var documentPath = serverDocument.GetFileName();
            return DXP.GlobalVars.DXPWorkSpace.DM_GetDocumentFromPath(documentPath);
        }

        public static bool IsFreeDocumentsProject(this RT_ClientServerInterface.IDXPProject project)
        {
            RT_ClientServerInterface.IDXPWorkSpace dxpWorkSpace = DXP.GlobalVars.DXPWorkSpace;
            RT_ClientServerInterface.IDXPProject freeDocumentsProject = dxpWorkSpace.DM_FreeDocumentsProject();
            // Plain reference comparison against the object the workspace returns for its
            // free-documents project.
            return project == freeDocumentsProject;
        }
    }
}
