/*
 * Static helpers for handling file names and paths as strings. They replace characters not allowed
 * in file names, cut a path at its last dot, and make a directory path end in a separator matching
 * the style it already uses. None of them touch the file system.
 */
using System;
using System.IO;
using System.Linq;

namespace Melnotro.Sch.DataModel.Utils
{
    public static class FileUtils
    {
        public static string RemoveBadCharactersFromFileName(string s)
        {
            char[] array = s.ToCharArray();
            for (int i = 0; i < s.Length; i++)
            {
                // Each of the nine characters : / \ > < | ? " * becomes '_', so the result keeps
                // the input's length; a null input fails at ToCharArray.
                if (":/\\><|?\"*".Contains(array[i]))
                {
                    array[i] = '_';
                }
            }

            return new string(array);
        }

        public static string GetFullFileNameWithoutExtension(string path)
        {
            if (path == null) return null;
            // The last dot in the whole string is used, so C:\dir\name.txt gives C:\dir\name; with
            // no dot at all the path comes back unchanged.
            int length = path.LastIndexOf('.');
            if (length == -1) return path;
            return path.Substring(0, length);
        }

        public static string PathAddBackslash(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            // Trailing whitespace is dropped first so the separator check sees the real last
            // character; an empty result gets a single separator appended.
            path = path.TrimEnd();
            if (PathEndsWithDirectorySeparator())
            {
                return path;
            }

            return path + GetDirectorySeparatorUsedInPath();

            bool PathEndsWithDirectorySeparator()
            {
                if (path.Length == 0)
                    return false;
                char lastChar = path[path.Length - 1];
                return lastChar == Path.DirectorySeparatorChar ||
                       lastChar == Path.AltDirectorySeparatorChar;
            }

            char GetDirectorySeparatorUsedInPath()
            {
                // Keeps a path written with alternate separators consistent: on Windows C:/work
                // becomes C:/work/ while C:\work becomes C:\work\.
                if (path.Contains(Path.AltDirectorySeparatorChar))
                {
                    return Path.AltDirectorySeparatorChar;
                }
                else
                {
                    return Path.DirectorySeparatorChar;
                }
            }
        }
    }
}
