using MELMELIA.AppsCommon.BusinessLayer.SaveAs;
using MELMELIA.AppsCommon.Settings;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// Makes the workers of a save (the project saver), a copy of the project's files into another
    /// folder (the project copier) and a save as (copy, then the new project written there).
    /// </summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    internal class ProjectSaverFactory : IProjectSaverFactory
    {
        private readonly IAppsCommonSettings m_settings;
        private readonly RootDirectoryCalculatorVisitor.Factory m_rootDirectoryVisitorFactory;

        public ProjectSaverFactory(IAppsCommonSettings settings, RootDirectoryCalculatorVisitor.Factory rootDirectoryVisitorFactory)
        {
            m_settings = settings;
            m_rootDirectoryVisitorFactory = rootDirectoryVisitorFactory;
        }

        public SaveAs.ProjectSaver CreateSaver(IProjectState projectState, string projectPath)
        {
            return new SaveAs.ProjectSaver(projectState, projectPath, m_settings.Options);
        }

        public ProjectCopier CreateCopier(IProjectState projectState, CopyProjectConfig config, bool updateFiles)
        {
            var files = new ProjectFileEnumerator(projectState);
            return new ProjectCopier(files, CreateCopyFileVisitor(projectState, files, config), new UpdatePathsVisitorFactory(projectState), updateFiles);
        }

        public SaveAsRunner CreateSaveAsRunner(IProjectState projectState, CopyProjectConfig config)
        {
            var files = new ProjectFileEnumerator(projectState);
            return new SaveAsRunner(projectState, files, CreateCopyFileVisitor(projectState, files, config), new UpdatePathsVisitorFactory(projectState), config.Destination);
        }

        /// <summary>
        /// The files go to the destination at their places under the project's root folder, the
        /// folder that holds all of its files that are to be copied.
        /// </summary>
        private CopyFileVisitor CreateCopyFileVisitor(IProjectState projectState, IProjectFileEnumerator files, CopyProjectConfig config)
        {
            var rootDirectory = m_rootDirectoryVisitorFactory(projectState, config.DontCopyFiles);
            rootDirectory.VisitAll(files);
            var destination = new CopyDestinationHelper(new CopyDestinationConfig(config, rootDirectory.ProjectRootDirectory));
            return new CopyFileVisitor(projectState, new ProjectFileCopier(destination, config.CopyXJEase));
        }
    }
}
