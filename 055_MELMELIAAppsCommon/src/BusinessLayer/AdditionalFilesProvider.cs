/*
 * Builds the ArchiveFileState that lists extra files for one of three outputs of a developer
 * project: save-as, pack or zip. Each instance getter picks that output's pair of additional and
 * rejected lists from the project and passes them to one shared private helper. The helper adds
 * the project's suggested files and the IO context. Scoped instances take the project and IO
 * context from IProjectState. The static overloads build a short-lived instance from explicit
 * arguments for callers that hold no IProjectState.
 */
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// Handle getting and updating the additional files
    /// </summary>
    [Lifetime(Lifetime.Scoped, LifetimeScope.Assembly)]
    public class AdditionalFilesProvider
    {
        private readonly MelmeliaProject m_developerProject;
        private readonly RootIoContext m_projectIo;

        /// <summary>
        /// Reads DeveloperProject and ProjectIo once here, so later getters use the references
        /// captured at construction.
        /// </summary>
        public AdditionalFilesProvider(IProjectState projectState) : this(projectState.DeveloperProject, projectState.ProjectIo)
        { }

        private AdditionalFilesProvider(MelmeliaProject developerProject, RootIoContext projectIo)
        {
            m_developerProject = developerProject;
            m_projectIo = projectIo;
        }

        /// <summary>
        /// Each static helper is equivalent to building an instance from the given project and IO
        /// context and calling the same-named instance method.
        /// </summary>
        public static ArchiveFileState GetSaveAsAdditionalFiles(MelmeliaProject developerProject, RootIoContext projectIo)
        {
            return new AdditionalFilesProvider(developerProject, projectIo).GetSaveAsAdditionalFiles();
        }
        public static ArchiveFileState GetPackAdditionalFiles(MelmeliaProject developerProject, RootIoContext projectIo)
        {
            return new AdditionalFilesProvider(developerProject, projectIo).GetPackAdditionalFiles();
        }
        public static ArchiveFileState GetZipAdditionalFiles(MelmeliaProject developerProject, RootIoContext projectIo)
        {
            return new AdditionalFilesProvider(developerProject, projectIo).GetZipAdditionalFiles();
        }

        public ArchiveFileState GetSaveAsAdditionalFiles()
        {
            return GetAdditionalFiles(m_developerProject.AdditionalSaveAsFiles, m_developerProject.RejectedSaveAsFiles);
        }
        public ArchiveFileState GetPackAdditionalFiles()
        {
            return GetAdditionalFiles(m_developerProject.AdditionalPackFiles, m_developerProject.RejectedPackFiles);
        }
        public ArchiveFileState GetZipAdditionalFiles()
        {
            return GetAdditionalFiles(m_developerProject.AdditionalZipFiles, m_developerProject.RejectedZipFiles);
        }

        private ArchiveFileState GetAdditionalFiles(System.Collections.Generic.List<string> additional, System.Collections.Generic.List<string> rejected)
        {
            // GetSuggestedFiles is called anew on every request, so suggestions reflect the
            // project at call time.
            return new ArchiveFileState(m_projectIo, additional, m_developerProject.GetSuggestedFiles(), rejected);
        }
    }
}
