using System;
using System.Collections.Generic;
using System.Linq;

namespace LibraryMigrator.Engine.Helpers
{
    /// <summary>
    /// Builds and splits backslash-separated component type paths such as "Passive\Resistors\SMD".
    /// </summary>
    public static class ComponentTypePathHelper
    {
        /// <summary>
        /// Path separator in combined path structure.
        /// </summary>
        public static readonly string Separator = "\\";

        /// <summary>
        /// Path separators in combined path structure as array.
        /// </summary>
        public static readonly string[] SeparatorAsArray = new[] { Separator };

        /// <summary>
        /// Concatenate two parts of combined path using path separator.
        /// </summary>
        /// <param name="path1">First part of combined path</param>
        /// <param name="path2">Second part of combined path</param>
        /// <returns>Combined path</returns>
        public static string Concat(string path1, string path2)
        {
            // A null or empty part is dropped, so no leading, trailing or doubled separator is
            // ever produced.
            if (string.IsNullOrEmpty(path1))
            {
                return path2;
            }

            if (string.IsNullOrEmpty(path2))
            {
                return path1;
            }

            return path1 + Separator + path2;
        }

        /// <summary>
        /// Concatenate many parts of combined path using path separator.
        /// </summary>
        /// <param name="pathes">Many parts of combined path</param>
        /// <returns>Combined path</returns>
        public static string Concat(IEnumerable<string> pathes)
        {
            if (pathes == null)
            {
                throw new ArgumentNullException(nameof(pathes));
            }

            if (!pathes.Any())
            {
                return string.Empty;
            }

            // Aggregate without a seed folds left, so {"A", "", "B"} gives "A\B" because empty
            // middle parts are skipped.
            return pathes.Aggregate((a, c) => Concat(a, c));
        }

        /// <summary>
        /// Split combined path by path separator and return many parts of combined path and their index-based indentation.
        /// </summary>
        /// <param name="path">Combined path</param>
        /// <returns>Many parts of combined path with indentation</returns>
        public static IEnumerable<(string Name, string ParentPath)> Split(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException(nameof(path));
            }

            // Empty entries are removed, so "\A\\B\" splits into the same parts as "A\B".
            var names = path.Split(SeparatorAsArray, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < names.Length; ++i)
            {
                // For "A\B\C" this yields ("A", ""), ("B", "A") and ("C", "A\B").
                yield return (names[i], string.Join(Separator, names.Take(i)));
            }
        }
    }
}
