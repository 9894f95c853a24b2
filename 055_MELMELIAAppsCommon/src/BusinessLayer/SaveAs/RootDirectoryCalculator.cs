/*
 * Keeps a running root directory that contains every project file location reported to it. It
 * starts from the project IO base directory and widens to a common parent when a reported location
 * falls outside it. Files contribute their containing directory; null inputs and invalid directory
 * names are ignored.
 */
using System.IO;

using Autofac;

using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{

    /// <summary>
    /// Tracks the root directory that is the common parent of all project-scoped file.
    /// </summary>
    [Lifetime(Lifetime.Scoped)]
    class RootDirectoryCalculator : IRootDirectoryCalculator
    {
        readonly IIoContext m_io;

        public string RootDirectory { get; private set; }

        public RootDirectoryCalculator(IProjectState projectState)
        {
            m_io = projectState.ProjectIo;

            RootDirectory = m_io.BaseDir;
        }

        public void ReEvaluateRootDirFromFile(MelmeliaFile file)
        {
            if (file != null)
            {
                ReEvaluateRootDirFromFile(file.GetAbsolutePath());
            }
        }

        void ReEvaluateRootDirFromFile(string fullFilePath)
        {
            ReEvaluateRootDirFromDirectory(Path.GetDirectoryName(fullFilePath));
        }

        public void ReEvaluateRootDirFromDirectory(MelmeliaFile directory)
        {
            if (directory != null)
            {
                ReEvaluateRootDirFromDirectory(directory.GetAbsolutePath());
            }
        }

        void ReEvaluateRootDirFromDirectory(string directory)
        {
            if (!PathUtils.IsDirectoryNameValid(directory))
            {
                return;
            }

            // A location already inside the root leaves it unchanged, so the root is set only in
            // the constructor and when widening below.
            if (PathUtils.IsContainedWithin(RootDirectory, directory))
            {
                return;
            }

            string commonParent = PathUtils.FindCommonParentDirectory(RootDirectory, directory);
            // An empty or null common parent leaves the root as it was rather than clearing it.
            if (!string.IsNullOrEmpty(commonParent))
            {
                RootDirectory = commonParent;
            }
        }

        public delegate IRootDirectoryCalculator Factory(IProjectState projectState);
    }
}
