/*
 * Works out where the project file will go when saving to a new directory. With a flat layout, the
 * path is just the destination plus the name. When the structure is kept, a
 * RootDirectoryCalculatorVisitor computes the root of all referenced files, and
 * BaseCopyDirectoryCalculator turns that root into a base copy directory. The directory part of
 * the project path, relative to that base, is then inserted between the destination and the name.
 */
using System.IO;
using Autofac;
using MELMELIA.IO;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    [LifetimeAttribute(Lifetime.InstancePerDependency)]
    class SavePathCalculator : ISavePathCalculator
    {
        public delegate ISavePathCalculator Factory(IProjectState projectState, IProjectFileEnumerator enumerator);

        private readonly IProjectState m_projectState;
        private readonly RootDirectoryCalculatorVisitor.Factory m_rootDirectoryCalculatorVisitorFactory;
        private readonly IProjectFileEnumerator m_projectFileEnumerator;

        public SavePathCalculator(IProjectState projectState, RootDirectoryCalculatorVisitor.Factory visitorFactory, IProjectFileEnumerator enumerator)
        {
            m_projectState = projectState;
            m_rootDirectoryCalculatorVisitorFactory = visitorFactory;
            m_projectFileEnumerator = enumerator;
        }

        public string GetFullProjectPath(string destinationDir, string destinationProjectName, bool keepStructure, DontCopyFiles dontCopyFiles)
        {
            destinationDir = PathUtils.Canonicalise(destinationDir);
            string filename = GetFilename(destinationProjectName);

            if (!keepStructure)
            {
                return GetPathForFlatStructure(destinationDir, filename);
            }

            return GetPathForTreeStructure(destinationDir, filename, dontCopyFiles);
        }

        public string GetRootDirectory(DontCopyFiles dontCopyFiles)
        {
            // A new visitor is made on each call, so every call walks all project files again;
            // keep-structure path calculation triggers this once per call.
            var visitor = m_rootDirectoryCalculatorVisitorFactory(m_projectState, dontCopyFiles);
            visitor.VisitAll(m_projectFileEnumerator);
            return visitor.ProjectRootDirectory;
        }

        public string GetBaseCopyDir(string destinationDir, DontCopyFiles dontCopyFiles)
        {
            destinationDir = PathUtils.Canonicalise(destinationDir);
            string projectRootDir = GetRootDirectory(dontCopyFiles);

            // The base copy directory depends on three values together: the file root, the
            // project's current base directory and the destination.
            var calc = new BaseCopyDirectoryCalculator(projectRootDir, m_projectState.ProjectIo.BaseDir, destinationDir);
            return calc.GetToCopyDirectory();
        }

        private string GetPathForFlatStructure(string destinationDir, string filename)
        {
            return Path.Combine(destinationDir, filename);
        }

        private string GetPathForTreeStructure(string destinationDir, string filename, DontCopyFiles dontCopyFiles)
        {
            string dirStructure = GetRelativeDestinationDir(destinationDir, dontCopyFiles);
            return Path.Combine(destinationDir, dirStructure, filename);
        }

        private string GetFilename(string destinationProjectName)
        {
            // The extension is forced to xjd: MyProject becomes MyProject.xjd, and MyProject.old
            // also becomes MyProject.xjd.
            return Path.ChangeExtension(destinationProjectName, "xjd");
        }

        private string GetRelativeDestinationDir(string destinationDir, DontCopyFiles dontCopyFiles)
        {
            string projectRootDir = GetBaseCopyDir(destinationDir, dontCopyFiles);

            // For example, if the relative path is sub\main.xjd, the directory part sub is
            // returned and the project goes to destination\sub\name.xjd. An empty directory part
            // puts it directly in the destination.
            string relPath = PathUtils.MakeRelativeToDirectory(projectRootDir, m_projectState.ProjectPath);

            return Path.GetDirectoryName(relPath);
        }
    }
}
