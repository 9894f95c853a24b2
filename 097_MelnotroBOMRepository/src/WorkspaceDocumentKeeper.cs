namespace Melnotro.BOM
{
    /// <summary>
    /// Keeps the host projects a repository reads from; a repository holds a handle, not the
    /// project itself.
    /// </summary>
    public sealed class WorkspaceDocumentKeeper
    {
        public static WorkspaceDocumentKeeper SingleInstance { get; } = new WorkspaceDocumentKeeper();

        public DocumentHandle KeepProject(RT_Workspace.IProject project)
        {
            return new DocumentHandle(project);
        }

        public RT_Workspace.IProject GetProject(DocumentHandle handle)
        {
            return handle?.Project;
        }

        public sealed class DocumentHandle
        {
            public DocumentHandle(RT_Workspace.IProject project)
            {
                Project = project;
            }

            public RT_Workspace.IProject Project { get; }
        }
    }
}
