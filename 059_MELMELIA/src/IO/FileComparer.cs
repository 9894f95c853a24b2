using System;
using System.IO;
using MELMELIA.Common;

namespace MELMELIA.IO
{
    public static class FileComparer
    {
        /// <summary>
        /// Determine if the two files have the same content by comparing hashes of their content.
        /// 
        /// false is returned if one or both of the files are missing, or if the files differ in content.
        /// true is returned if the two files match.
        /// null is returned if the files could not be read.
        /// </summary>
        public static bool? DoFilesMatch(string firstFileFullPath, string secondFileFullPath)
        {
            // If either of the files is missing, there's no point proceeding because they are different by definition.
            if (!File.Exists(firstFileFullPath) || !File.Exists(secondFileFullPath))
                return false;

            // A missing file gives false before any hashing; only read failures during hashing
            // give null.
            try
            {
                // If we can compare the hashes, then return whether or not they are identical. If an IOException is thrown, return null.
                return Checksum.Md5.CalculateFromFile(firstFileFullPath).Equals(Checksum.Md5.CalculateFromFile(secondFileFullPath), System.StringComparison.OrdinalIgnoreCase);
            }
            catch (IOException)
            {
                // Only IOException becomes null; other exceptions, such as access denied,
                // propagate.
                return null;
            }
        }
    }
}
