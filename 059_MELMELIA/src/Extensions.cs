using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace MELMELIA.Common
{
    public static class StringBuilderExtensions
    {
        /// <summary>Returns the text built so far and empties the builder.</summary>
        public static string Take(this StringBuilder builder)
        {
            string text = builder.ToString();
            builder.Clear();
            return text;
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>Everything about the exception for a log: type, message and stack, with the inner exceptions.</summary>
        public static string Dump(this Exception exception) => exception?.ToString() ?? "(null exception)";
    }

    public static class DirectoryInfoExtensions
    {
        /// <summary>The files in the directory with any of the extensions (with the dot, any case).</summary>
        public static IEnumerable<FileInfo> SearchByExtensions(this DirectoryInfo directory, params string[] extensions) =>
            directory.SearchByExtensions(SearchOption.TopDirectoryOnly, extensions);

        public static IEnumerable<FileInfo> SearchByExtensions(this DirectoryInfo directory, SearchOption searchOption, params string[] extensions) =>
            directory.EnumerateFiles("*", searchOption)
                .Where(f => extensions.Any(e => string.Equals(f.Extension, e, StringComparison.OrdinalIgnoreCase)));
    }

    public static class MelmeliaFileTypeExtensions
    {
        /// <summary>
        /// The extensions (with the dot) of files of the type. Types whose extension the code base
        /// does not name (netlists come in many formats) have none, so no file is taken for them.
        /// </summary>
        public static string[] GetFileExtensions(this MelmeliaFileType type)
        {
            switch (type)
            {
                case MelmeliaFileType.Circuit:
                case MelmeliaFileType.Include:
                case MelmeliaFileType.Board:
                case MelmeliaFileType.Device:
                    return new[] { ".xje" };
                case MelmeliaFileType.Module:
                    return new[] { ".xjmodule" };
                case MelmeliaFileType.PDD:
                    return new[] { ".pdd" };
                case MelmeliaFileType.Pinmap:
                    return new[] { ".xjpm" };
                case MelmeliaFileType.Package:
                    return new[] { ".xjp" };
                case MelmeliaFileType.PDF:
                    return new[] { ".pdf" };
                case MelmeliaFileType.ExternalDll:
                    return new[] { ".dll" };
                case MelmeliaFileType.Project:
                    return new[] { ".xjd" };
                case MelmeliaFileType.ImageFile:
                    return new[] { ".bmp", ".emf", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };
                default:
                    return Array.Empty<string>();
            }
        }
    }
}

namespace MELMELIA.Collections
{
    public static class SingleItemExtensions
    {
        /// <summary>A sequence holding just the item.</summary>
        public static IEnumerable<T> Singleton<T>(this T item)
        {
            yield return item;
        }

        /// <summary>Adds each item to the set; items already in it are skipped.</summary>
        public static void AddRange<T>(this ISet<T> set, IEnumerable<T> items)
        {
            foreach (T item in items)
                set.Add(item);
        }
    }
}
