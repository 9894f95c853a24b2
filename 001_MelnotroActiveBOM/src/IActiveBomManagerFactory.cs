namespace Melnotro.ActiveBOM
{
    using RT_Workspace;

    /// <summary>
    /// Each call returns a new manager over its own repository for the given project data.
    /// </summary>
    public interface IActiveBomManagerFactory
    {
        /// <summary>
        /// It provides generic Project Active BOM manager.
        /// </summary>
        IActiveBomManager GetManagerForProject(IProject project);

        /// <summary>
        /// It provides a ProjectPcb Active BOM manager.
        /// </summary>
        IActiveBomManager GetManagerForProjectPcb(IProject project, IDocument pcbDocument);
    }
}
