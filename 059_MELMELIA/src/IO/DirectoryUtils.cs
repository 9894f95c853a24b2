using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Common;

namespace MELMELIA.IO
{
    /// <summary>
    /// Clearing, copying, listing and searching helpers for directories.
    /// </summary>
    public static class DirectoryUtils
    {
        /// <summary>
        /// Deletes the contents of the given directory. Each file / folder is considered, so if
        /// an IOException is thrown it will be attributed to a single path. Read-only attributes
        /// on contained files are cleared first.
        /// </summary>
        /// <param name="dir">The directory to empty.</param>
        public static void Clear(this DirectoryInfo dir)
        {
            Guard.AgainstNull(dir, nameof(dir));

            IOException exceptionToThrow = null;
            // Read-only flags are cleared throughout the tree first, because FileSystemInfo.Delete
            // throws on read-only files.
            foreach (var file in dir.GetFiles("*", SearchOption.AllDirectories))
            {
                CatchIoExceptions(ref exceptionToThrow, () =>
                {
                    // Set the files to normal since we're deleting them
                    if (file.IsReadOnly)
                        file.IsReadOnly = false;
                });
            }

            // Every subdirectory and file is still attempted after a failure. Only the first
            // IOException is rethrown, after all attempts.
            foreach (var subdir in dir.GetDirectories())
            {
                CatchIoExceptions(ref exceptionToThrow, () =>
                {
                    subdir.Delete(true);
                });
            }

            foreach (var file in dir.GetFiles())
            {
                CatchIoExceptions(ref exceptionToThrow, () =>
                {
                    file.Delete();
                });
            }

            if (exceptionToThrow != null)
                throw exceptionToThrow;
        }

        /// <summary>
        /// Deletes the contents of the given directory and also the directory itself.
        /// </summary>
        /// <param name="dir">The directory to delete.</param>
        public static void Delete(DirectoryInfo dir)
        {
            // The contents are cleared first; an empty directory is needed for the non-recursive
            // Delete.
            Clear(dir);
            IoHelpers.WrapIoExceptions(() => dir.Delete());
        }

        /// <summary>
        /// Copy everything in the 'source' directory to the 'dest'. Take care not to copy a directory to a subdirectory of
        /// itself, as this will cause stack overflow. 
        /// </summary>
        /// <param name="source">A source directory to take files and subdirectories from.</param>
        /// <param name="dest">A destination for the files and directories contained in the source (not a directory to copy the source into.)
        /// Unless this directory exists, it will be created.</param>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo dest)
        {
            Guard.AgainstNull(source, nameof(source));
            Guard.AgainstNull(dest, nameof(dest));

            // Any missing parent directories are created too.
            if (!Directory.Exists(dest.FullName))
                Directory.CreateDirectory(dest.FullName);

            CopyDirectoryCore(source, dest);
        }

        /// <summary>
        /// Copy everything in the 'source' directory to the 'dest'. Take care not to copy a directory to a subdirectory of
        /// itself, as this will cause stack overflow. The directory names are validated first.
        /// </summary>
        /// <param name="source">A source directory to take files and subdirectories from.</param>
        /// <param name="dest">A destination for the files and directories contained in the source (not a directory to copy the source into.)
        /// Unless this directory exists, it will be created.</param>
        public static void CopyDirectory(string source, string dest)
        {
            Guard.AgainstNull(source, nameof(source));
            Guard.AgainstNull(dest, nameof(dest));

            // Only ArgumentException is thrown here, and the parameter name is passed as the
            // message.
            if (!PathUtils.IsDirectoryNameValid(source))
                throw new ArgumentException(nameof(source));
            if (!PathUtils.IsDirectoryNameValid(dest))
                throw new ArgumentException(nameof(dest));

            CopyDirectory(new DirectoryInfo(source), new DirectoryInfo(dest));
        }

        /// <summary>
        /// Make a list of all the subdirectories underneath a folder. Includes the starting folder as one of them.
        /// </summary>
        /// <param name="dir">Directory to start search.</param>
        public static IEnumerable<string> GetSubDirectories(string dir)
        {
            // Results come in post-order: deepest folders first and the starting folder last.
            return IoHelpers.WrapIoExceptions(() => GetSubDirectoriesEnumerator(dir));
        }

        /// <summary>
        /// Search the top level of a given folder for files with the given extensions.
        /// </summary>
        public static IEnumerable<string> SearchByExtensions(string path, params string[] extensions)
        {
            return SearchByExtensions(path, SearchOption.TopDirectoryOnly, extensions);
        }

        /// <summary>
        /// Search a given folder for files with the given extensions and search options.
        /// </summary>
        /// <param name="path">The folder to search in.</param>
        /// <param name="searchOption">How to perform the search (recursively / one folder).</param>
        /// <param name="extensions">either full strings (e.g. '.exe') or glob strings, e.g. 'b*.exe'</param>
        public static IEnumerable<string> SearchByExtensions(string path, SearchOption searchOption, params string[] extensions)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path), "Path is null");
            if (!PathUtils.IsAbsolute(path))
                throw new ArgumentException("Path is badly formed", nameof(path));

            return new DirectoryInfo(path)
                .SearchByExtensions(searchOption, extensions)
                .Select(f => f.FullName);
        }

        /// <summary>
        /// Returns the absolute paths of all the files contained within the given directory.
        /// </summary>
        public static IEnumerable<string> GetFilesContainedIn(string path)
        {
            // Lazy enumeration, so I/O errors can show up while the caller is iterating.
            return Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories);
        }

        /// <summary>
        /// Returns the path with the common 'root' path removed--i.e. relative to the given path.
        /// </summary>
        public static IEnumerable<string> GetRelativeFilesContainedIn(string path)
        {
            // Paths are relative to path, so two trees can be compared by relative name.
            return GetFilesContainedIn(path).Select(p => PathUtils.MakeRelativeToDirectory(path, p));
        }
    
        /// <summary>
        /// Change the current directory in a scope, then change it back afterwards--by disposing the return value.
        /// Use with a using statement.
        /// </summary>
        /// <param name="newCurrentDirectory">A discoverable path to change the current directory to.</param>
        /// <returns>A disposable object which will change the current directory to its original value.</returns>
        public static IDisposable Change(string newCurrentDirectory)
        {
            // The current directory belongs to the whole process, so this change reaches other
            // threads until it is disposed.
            var save = Environment.CurrentDirectory;
            Environment.CurrentDirectory = newCurrentDirectory;
            return new ActionDisposable(() => Environment.CurrentDirectory = save);
        }

        /// <summary>
        /// Remembers only the first IOException and swallows the later ones, so cleanup can keep
        /// going.
        /// </summary>
        private static void CatchIoExceptions(ref IOException savedException, Action action)
        {
            try
            {
                // IoHelpers.WrapIoExceptions may turn other I/O failures into IOException, and
                // those get caught here.
                IoHelpers.WrapIoExceptions(() => action());
            }
            catch (IOException ex)
            {
                if (savedException == null)
                    savedException = ex;
            }
        }

        private static void CopyDirectoryCore(DirectoryInfo source, DirectoryInfo dest)
        {
            // Copy each file into the new directory.
            foreach (FileInfo file in source.GetFiles())
                file.CopyTo(Path.Combine(dest.ToString(), file.Name), true);

            // Copy each subdirectory recurively by creating a new directory and calling CopyDirectory on it.
            foreach (DirectoryInfo subdir in source.GetDirectories())
                CopyDirectory(
                    subdir,
                    dest.CreateSubdirectory(subdir.Name));
        }

        private static IEnumerable<string> GetSubDirectoriesEnumerator(string dir)
        {
            // An empty dir means the current directory, and is returned as ".".
            string searchDir = (dir.Length == 0) ? "." : dir;
            foreach(var subDir in Directory.GetDirectories(searchDir))
                foreach (string result in GetSubDirectoriesEnumerator(subDir))
                    yield return result;

            yield return searchDir;
        }

        private static IEnumerable<string> DirectoryEnumerator(string dir, Regex filter)
        {
            string searchDir = (dir.Length == 0) ? "." : dir;

            foreach (string fileName in Directory.GetFiles(searchDir))
                if (filter == null || filter.IsMatch(fileName))
                    yield return Path.Combine(dir, Path.GetFileName(fileName));

            foreach(string subDir in Directory.GetDirectories(searchDir))
            {
                // Expand the subdir to a full path
                string currentDir = Path.Combine(dir, Path.GetFileName(subDir));

                foreach(string result in DirectoryEnumerator(currentDir, filter))
                    yield return result;
            }
        }
    }
}
