using System.IO;
using MELMELIA.Collections;

namespace MELMELIA.IO
{
    /// <summary>
    /// Compares directory trees file by file using hashes of the content.
    /// </summary>
    public static class DirectoryComparer
    {
        /// <summary>
        /// Determine if the contents of two directories (and subfolders) are identical by doing a file-level comparison.
        /// Each pair of files is compared by hashing the content.
        /// <para>
        /// false is returned if either directory is missing, the sets of files differ, or a pair of files differ in content.
        /// true is returned if all files match.
        /// null is returned if some files could not be compared and no difference was found.
        /// </para>
        /// </summary>
        public static bool? AreDirectoryContentsIdentical(string firstDirFullPath, string secondDirFullPath)
        {
            // If any of the directories are missing, there's no point proceeding because they are different by definition.
            if (!Directory.Exists(firstDirFullPath) || !Directory.Exists(secondDirFullPath))
                return false;

            // We deliberately look at the contents of the whole folder before doing more extensive checking, as this is a lot quicker than hashing
            // files if there is some trivial difference between the source directories.
            var firstDirFiles = DirectoryUtils.GetRelativeFilesContainedIn(firstDirFullPath);
            // Both listings are relative, so files at the same spot under different roots compare
            // as equal.
            var secondDirFiles = DirectoryUtils.GetRelativeFilesContainedIn(secondDirFullPath);

            // If the sets aren't equal, then we know they must differ.
            if (!firstDirFiles.IsSameSet(PathUtils.PathComparer, secondDirFiles))
                return false;

            // OK, we have the same set of files, do hash comparisons.
            return AreIndividualFilesIdentical(firstDirFullPath, secondDirFullPath, firstDirFiles);
        }

        /// <summary>
        /// Compare each pair of files with the given relative paths in the two directories.
        /// </summary>
        private static bool? AreIndividualFilesIdentical(string firstDirFullPath, string secondDirFullPath, System.Collections.Generic.IEnumerable<string> relativeFilePaths)
        {
            // Combines each relative path with both roots.
            bool? DoesFileMatch(string relativePath)
            {
                var firstPath = Path.Combine(firstDirFullPath, relativePath);
                var secondPath = Path.Combine(secondDirFullPath, relativePath);

                return FileComparer.DoFilesMatch(firstPath, secondPath);
            }           

            // Starts true, so two empty directories count as identical.
            bool? matchAll = true;

            foreach(var relativePath in relativeFilePaths)
            {
                // A definite difference returns at once. An unreadable pair only lowers the result
                // to null and the loop carries on.
                bool? doesFileMatch = DoesFileMatch(relativePath);

                // If a hash could be compared but the hash is different
                if (doesFileMatch.HasValue && doesFileMatch == false)
                    return false;

                else if (!doesFileMatch.HasValue)
                    matchAll = null;
            }

            return matchAll;
        }
    }
}
