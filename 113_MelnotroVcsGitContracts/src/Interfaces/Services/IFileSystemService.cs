/*
 * Wraps file and folder existence checks, creation, deletion, copying and listing behind one
 * interface.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Services
{
    public interface IFileSystemService
    {
        bool IsDirectoryExists(string path);
        void CreateDirectory(string path);
        bool DirectoryEmpty(string directory, string except = null);
        bool FileIsReadOnly(string fileName);
        /// <summary>
        /// Reports success as a bool, whereas CreateEmptyFile and Copy return nothing.
        /// </summary>
        bool WriteAllBytes(string fileName, byte[] data);
        void DeleteFolder(string folderPath, bool recursive);
        /// <summary>
        /// Returns IQueryable rather than IEnumerable, so callers can chain LINQ operators;
        /// allDirectories defaults to false.
        /// </summary>
        IQueryable<string> GetFiles(string folderPath, bool allDirectories = false);
        void DeleteFile(string fileName);
        bool IsFileExists(string fileName);
        void Copy(string oldName, string newName);
        void Remove(string fileName);
        void CreateEmptyFile(string fileName);
        IEnumerable<string> GetChildFolders(string path, bool recursive);
        string EnsureEndsWithSlash(string path);
    }
}
