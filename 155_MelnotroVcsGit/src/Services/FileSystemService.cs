/*
 * Wraps System.IO file and directory calls behind IFileSystemService so callers can swap in
 * another implementation. Most members forward straight to File or Directory. A few add handling
 * of their own. File URIs become local paths, GetChildFolders turns lookup and access failures
 * into an empty list, and WriteAllBytes reports failure as false. DeleteFolder is built on
 * GetFiles and DeleteFile, and GetChildFolders is built on the two path helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using System.Security;

namespace Melnotro.Vcs.Git.Services
{
    public class FileSystemService : IFileSystemService
    {
        public string GetPathWithoutScheme(string path)
        {
            Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out var uri);
            if (uri == null || (uri.IsAbsoluteUri && uri.Scheme != Uri.UriSchemeFile))
                return path;

            return uri.IsAbsoluteUri ? uri.LocalPath : uri.OriginalString;
        }

        public string EnsureEndsWithSlash(string path)
        {
            if (path == null)
                throw new ArgumentNullException(nameof(path));

            // Only a backslash counts as a trailing separator: "C:\Repo" becomes "C:\Repo\", while
            // "C:/Repo/" becomes "C:/Repo/\".
            return path.EndsWith(@"\") ? path : path + @"\";
        }

        public void DeleteFolder(string folderPath, bool recursive)
        {
            // Files are deleted one by one before the directory itself, so one file that cannot be
            // deleted throws and leaves the folder in place.
            foreach (var file in GetFiles(folderPath, recursive))
            {
                DeleteFile(file);
            }

            Directory.Delete(folderPath, recursive);
        }

        public IQueryable<string> GetFiles(string folderPath, bool allDirectories = false)
        {
            if (allDirectories)
            {
                return Directory.EnumerateFiles(folderPath, @"*.*", SearchOption.AllDirectories).AsQueryable();
            }

            return Directory.GetFiles(folderPath).AsQueryable();
        }

        public void DeleteFile(string fileName)
        {
            File.Delete(fileName);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public bool DirectoryEmpty(string directory, string except = null)
        {
            // Entries come back as full paths, so except must be given in that same full form; the
            // match ignores case. With except null, any entry makes the folder non-empty.
            return !Directory.EnumerateFileSystemEntries(directory).Any(d => !string.Equals(d, except, StringComparison.OrdinalIgnoreCase));
        }

        public bool FileIsReadOnly(string fileName)
        {
            return (File.GetAttributes(fileName) & FileAttributes.ReadOnly) != 0;
        }

        public bool IsDirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        public bool WriteAllBytes(string fileName, byte[] data)
        {
            try
            {
                // Any exception becomes false, so callers must check the result.
                File.WriteAllBytes(fileName, data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsFileExists(string fileName)
        {
            return File.Exists(fileName);
        }

        public void Copy(string oldName, string newName)
        {
            File.Copy(oldName, newName);
        }

        public void Remove(string fileName)
        {
            File.Delete(fileName);
        }

        public void CreateEmptyFile(string fileName)
        {
            // The stream is closed at once so the zero-length file is not left locked; an existing
            // file is truncated.
            File.Create(fileName).Dispose();
        }

        public IEnumerable<string> GetChildFolders(string path, bool recursive)
        {
            try
            {
                var curPath = GetPathWithoutScheme(path);
                var searchOption = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

                // GetDirectories reads everything inside the try, so the four caught exceptions
                // surface here; others still propagate.
                return Directory.GetDirectories(EnsureEndsWithSlash(curPath), "*", searchOption);
            }
            catch (DirectoryNotFoundException)
            {
                return Enumerable.Empty<string>();
            }
            catch (PathTooLongException)
            {
                return Enumerable.Empty<string>();
            }
            catch (SecurityException)
            {
                return Enumerable.Empty<string>();
            }
            catch (UnauthorizedAccessException)
            {
                return Enumerable.Empty<string>();
            }
        }
    }
}
