/*
 * Resolves a script-given path against the project into a dialog's starting directory and
 * filename. An invalid path falls back to the project base directory; an existing directory is
 * used with no filename; otherwise the parent directory and file name are used if the parent
 * exists, else the base directory, so "out/log.txt" with out present gives out's full path and
 * "log.txt".
 */
using System;
using System.IO;
using MELMELIA.Common.XJInteger;
using MELMELIA.IO;

namespace MELMELIA.XJEase.Runtime
{
    [Serializable]
    public class FileDialogInitialPaths
    {
        public string Directory { get; }
        public string Filename  { get; }

        internal static FileDialogInitialPaths CreateAndValidate(StringValue initialPath, IIoContext projectIo)
        {
            FileDialogInitialPaths GetDefaultPaths()
            {
                return new FileDialogInitialPaths(projectIo.BaseDir);
            }

            if( !PathUtils.IsPathValid( initialPath.Value ) )
            {
                return GetDefaultPaths();
            }

            var resolvedPath = projectIo.GetFullPath(initialPath.Value);

            if (DirectoryExists(resolvedPath))
            {
                return new FileDialogInitialPaths(resolvedPath);
            }

            // A path with no parent yields null here, which Directory.Exists treats as missing, so
            // the default paths are used.
            var containingDir = Path.GetDirectoryName(resolvedPath);
            if (!DirectoryExists(containingDir))
            {
                return GetDefaultPaths();
            }

            var filename = Path.GetFileName(resolvedPath);
            return new FileDialogInitialPaths(containingDir, filename);
        }

        private static bool DirectoryExists(string path)
        {
            return System.IO.Directory.Exists(path);
        }

        private FileDialogInitialPaths(string initialDir, string initialFilename = "")
        {
            Directory = initialDir;
            Filename = initialFilename;
        }
    }
}
