/*
 * Joins and splits log file names and extensions around a single dot.
 */
using System;

namespace MELMELIA.ProjectClasses
{
    public static class LogFiles
    {
        public static string CombineFileNameWithExtension(string fileName, string ext)
        {
            if (ext.Length > 0)
            {
                // Leading dots collapse to one, so ("log", "..txt") and ("log", "txt") both give
                // "log.txt"; an empty extension adds nothing.
                ext = ext.TrimStart('.');
                ext = ext.Insert(0, ".");
            }

            return fileName + ext;
        }

        public static (string name, string extension) SplitPathToNameAndExtension(string path)
        {
            path ??= "";
            if (path.Length == 0)
            {
                return ("", "");
            }
            // Trailing dots are dropped first, so "report." gives ("report", "") and "a.b.txt"
            // gives ("a.b", "txt").
            path = path.TrimEnd('.');

            var splitIndex = path.LastIndexOf('.');
            if (splitIndex < 0)
            {
                return (path, "");
            }

            return (path.Substring(0, splitIndex), path.Substring(splitIndex + 1));
        }
    }
}
