/*
 * Directory helpers that empty, delete, copy and list directory trees, plus a scoped change of the
 * process's current directory. Clear and Delete run each file or folder step through
 * CatchIoExceptions, so one failure does not stop the rest, and the first IOException is rethrown
 * at the end. CopyDirectory and CopyDirectoryCore call each other to copy a tree level by level.
 * The listing methods are lazy iterators, so the disk is read only as the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace MELMELIA.Common
{
    public static class DirectoryUtils
    {
        /// <summary>
        /// Leaves dir itself in place and removes everything under it; a failing entry is skipped
        /// and the walk goes on.
        /// </summary>
        public static void Clear(this DirectoryInfo dir)
        {
            Guard.AgainstNull(dir, "dir");

            // Remember IO errors, and keep going until we're done

            IOException savedException = null;

            // Read-only flags are cleared on every file at every depth first, so the recursive
            // subdirectory deletes and the file deletes below do not fail on them.
            foreach (FileInfo file in dir.GetFiles("*", SearchOption.AllDirectories))
            {
                CatchIoExceptions(ref savedException,
                                  () =>
                                  {
                                      if (file.IsReadOnly)
                                      {
                                          file.IsReadOnly = false;
                                      }
                                  });
            }

            foreach (DirectoryInfo subdir in dir.GetDirectories())
            {
                CatchIoExceptions(ref savedException,
                                  () =>
                                  {
                                      subdir.Delete(true);
                                  });
            }

            // Only the top-level files are left here, because their subdirectories were already
            // deleted with everything in them.
            foreach (FileInfo file in dir.GetFiles())
            {
                CatchIoExceptions(ref savedException,
                                  () =>
                                  {
                                      file.Delete();
                                  });
            }

            if (savedException != null)
            {
                throw savedException;
            }
        }

        public static void Delete(DirectoryInfo dir)
        {
            Clear(dir);
            // A plain non-recursive delete is enough, since Clear has just emptied dir; if Clear
            // threw, dir is not deleted.
            Utils.WrapIoExceptions(() => dir.Delete());
        }

        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo dest)
        {
            Guard.AgainstNull(source, "source");
            Guard.AgainstNull(dest, "dest");

            // dest is created when missing, so callers may name a folder that does not exist yet.
            if (!Directory.Exists(dest.FullName))
            {
                Directory.CreateDirectory(dest.FullName);
            }

            CopyDirectoryCore(source, dest);
        }

        public static void CopyDirectory(string source, string dest)
        {
            Guard.AgainstNull(source, "source");
            Guard.AgainstNull(dest, "dest");
            if (!PathUtils.IsDirectoryNameValid(source))
            {
                throw new ArgumentException("source");
            }
            if (!PathUtils.IsDirectoryNameValid(dest))
            {
                throw new ArgumentException("dest");
            }

            CopyDirectory(new DirectoryInfo(source), new DirectoryInfo(dest));
        }

        /// <summary>
        /// Arguments that name existing directories are listed recursively with filter applied. Any
        /// other argument is handed to Globber.Glob without the filter. Results are produced
        /// lazily, one argument at a time.
        /// </summary>
        public static IEnumerable<string> GlobFiles(IList<string> args, Regex filter)
        {
            foreach (var arg in args)
            {
                if (Directory.Exists(arg))
                {
                    // Directory, so list the files
                    foreach (var file in EnumerateDirectory(arg, filter))
                    {
                        yield return file;
                    }
                    continue;
                }

                // It's not a directory, so assume a file or a glob expression
                foreach (var file in Globber.Glob(arg))
                {
                    yield return file;
                }
            }
        }

        /// <summary>
        /// Enumerate all files in a directory, down to all subdirectories recursively.
        /// NOTE: Any empty subdirectories are ignored.
        /// </summary>
        /// <param name="dir">The directory to enumerate</param>
        /// <returns></returns>
        public static IEnumerable<string> EnumerateDirectory(string dir)
        {
            return EnumerateDirectory(dir, null);
        }


        /// <summary>
        /// Enumerate all files in a directory (matching a filter), down to all subdirectories recursively.
        /// NOTE: Any empty subdirectories are ignored.
        /// </summary>
        /// <param name="dir">The directory to enumerate</param>
        /// <param name="filter">
        /// A regular expression that defines the files that should be retured
        /// e.g., "\.xendian$" will retrive all files with the ".xendian" extension.
        /// </param>
        /// <returns>The files in the directory</returns>
        public static IEnumerable<string> EnumerateDirectory(string dir, Regex filter)
        {
            IEnumerable<string> filenames = null;
            // DirectoryEnumerator is an iterator, so this call only builds the sequence; the
            // directory is read later, when the caller enumerates it.
            Utils.WrapIoExceptions(() => filenames = DirectoryEnumerator(dir, filter));
            return filenames;
        }

        public static IEnumerable<string> GetSubDirectories(string dir)
        {
            IEnumerable<string> dirNames = null;
            // As above, the sequence is lazy and the folders are read only during enumeration.
            Utils.WrapIoExceptions(() => dirNames = GetSubDirectoriesEnumerator(dir));
            return dirNames;
        }

        public static IEnumerable<string> SearchByExtensions(string path, params string[] extensions)
        {
            return SearchByExtensions(path, SearchOption.TopDirectoryOnly, extensions);
        }

        public static IEnumerable<string> SearchByExtensions(string path, SearchOption searchOption, params string[] extensions)
        {
            if (path == null)
            {
                throw new ArgumentNullException("Path is null");
            }

            // Relative paths are rejected, so results do not depend on the current directory.
            if (!Path.IsPathRooted(path))
            {
                throw new ArgumentException("Path is badly formed");
            }

            return new DirectoryInfo(path).SearchByExtensions(searchOption, extensions).Select(f => f.FullName);
        }

        /// <summary>
        /// Misleadingly named: this changes the current directory while inside a "using" block. Disposing the result restores the original current directory.
        /// </summary>
        public static IDisposable Change(string newCurrentDirectory)
        {
            var save = Environment.CurrentDirectory;
            // The current directory is shared by the whole process, so other threads see the
            // change until the result is disposed.
            Environment.CurrentDirectory = newCurrentDirectory;
            return new ActionDisposable(() => Environment.CurrentDirectory = save);
        }

        private static void CatchIoExceptions(ref IOException savedException, Action action)
        {
            try
            {
                Utils.WrapIoExceptions(() => action());
            }
            catch (IOException ex)
            {
                // Later exceptions are dropped, and the first one is what Clear rethrows.
                if (savedException == null)
                {
                    // This is the first, so save it
                    savedException = ex;
                }
            }
        }

        private static void CopyDirectoryCore(DirectoryInfo source, DirectoryInfo dest)
        {
            foreach (FileInfo fi in source.GetFiles())
            {
                // Files that already exist in dest are overwritten.
                fi.CopyTo(Path.Combine(dest.ToString(), fi.Name), true);
            }

            // Copy each subdirectory using recursion
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory makes the target folder, and the recursive CopyDirectory then
                // finds it already there and goes straight to the copy.
                var nextTargetSubDir = dest.CreateSubdirectory(diSourceSubDir.Name);
                CopyDirectory(diSourceSubDir, nextTargetSubDir);
            }
        }

        /// <summary>
        /// Yields in post-order, deepest folders first and dir itself last. For "a" with a child
        /// "a/b", it yields "a/b" and then "a". An empty string stands for "." both when listing
        /// and in the output.
        /// </summary>
        private static IEnumerable<string> GetSubDirectoriesEnumerator(string dir)
        {
            foreach (var subDir in Directory.GetDirectories(dir == "" ? "." : dir))
            {
                foreach (var subDir2 in GetSubDirectoriesEnumerator(subDir))
                {
                    yield return subDir2;
                }
            }

            yield return dir == "" ? "." : dir;
        }

        private static IEnumerable<string> DirectoryEnumerator(string dir, Regex filter)
        {
            // The filter is tested against the path returned by GetFiles, not the rebuilt path
            // below. For dir "" that is the "."-prefixed form.
            foreach (var file in Directory.GetFiles(dir == "" ? "." : dir)
                                          .Where(f => filter == null || filter.IsMatch(f)))
            {
                // The path is rebuilt from dir and the file name, so results keep the caller's
                // form: relative stays relative, and dir "" gives bare names such as "x.txt".
                yield return Path.Combine(dir, Path.GetFileName(file));
            }

            // Subdirectories are always searched whatever the filter, so matching files are found
            // at any depth. A folder with no files adds nothing.
            foreach (var subDir in Directory.GetDirectories(dir == "" ? "." : dir))
            {
                var subDir2 = Path.Combine(dir, Path.GetFileName(subDir));
                foreach (var file in DirectoryEnumerator(subDir2, filter))
                {
                    yield return file;
                }
            }
        }
    }
}
